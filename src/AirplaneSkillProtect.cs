/*
 * Extends the base on-the-spot revive with a shield. Activate first runs
 * AirplaneSkillRevive.Activate and then calls the player's shieldSpawner with 5. The other public
 * methods follow the same two steps and differ only in the value they pass. The player field comes
 * from the base class, and it must hold a shieldSpawner when any of these methods runs.
 */
using UnityEngine;

/// <summary>
/// Skill class that revives the player at the spot and activates a shield
/// </summary>
public class AirplaneSkillProtect : AirplaneSkillRevive
{
	/// <summary>
	/// Each of these runs the base revive (Activate) and then opens a shield; the number is the
	/// value passed to the shield spawner. Nothing calls them.
	/// </summary>
	public void ShieldAfterCharge()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1160f);
	}

	public void ShieldAfterNudge()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(462f);
	}

	public void BeginRevive26()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1347f);
	}

	public void ShieldAfterRepair()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1403f);
	}

	public void ShieldAfterSplit()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1473f);
	}

	public void ShieldAfterEvade()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(163f);
	}

	public void ShieldAfterVolley()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1012f);
	}

	public void ShieldAfterRecall()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(505f);
	}

	public void ShieldAfterBurstAlt()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(153f);
	}

	/// <summary>
	/// The base revive runs first so that the shield is opened on the player after revival.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		// This is the only override. Any code that calls the skill through AirplaneSkill gets this
		// value of 5, not one of the larger ones above.
		this.player.shieldSpawner.Activate(5f);
	}

	public void ShieldAfterDash()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(457f);
	}

	public void BeginRevive27()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(106f);
	}

	public void ShieldAfterFloat()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(868f);
	}

	public void ShieldAfterHoming()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1611f);
	}

	public void BeginRevive37()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1624f);
	}

	public void ShieldAfterActivate()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(702f);
	}

	public void ShieldAfterFire()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1356f);
	}

	public void BeginRevive15()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(953f);
	}

	public void BeginRevive44()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(631f);
	}

	public void BeginRevive45()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(1307f);
	}
}
