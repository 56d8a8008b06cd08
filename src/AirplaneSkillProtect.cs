using UnityEngine;

/// <summary>
/// Skill class that revives the player at the spot and activates a shield
/// </summary>
public class AirplaneSkillProtect : AirplaneSkillRevive
{
	/// <summary>
	/// Each override runs a base revive step and then opens a shield; the number is the value
	/// passed to the shield spawner.
	/// </summary>
	public override void ShieldAfterCharge()
	{
		// The shield is activated after the base call, so it is applied to the player state that
		// call leaves behind.
		base.BeginRevive45();
		this.player.shieldSpawner.Activate(1160f);
	}

	public override void ShieldAfterNudge()
	{
		base.BeginRevive51();
		this.player.shieldSpawner.Activate(462f);
	}

	public override void BeginRevive26()
	{
		base.BeginRevive39();
		this.player.shieldSpawner.Activate(1347f);
	}

	public override void ShieldAfterRepair()
	{
		base.BeginRevive45();
		this.player.shieldSpawner.Activate(1403f);
	}

	public override void ShieldAfterSplit()
	{
		base.BeginRevive21();
		this.player.shieldSpawner.Activate(1473f);
	}

	public override void ShieldAfterEvade()
	{
		base.BeginRevive15();
		this.player.shieldSpawner.Activate(163f);
	}

	public override void ShieldAfterVolley()
	{
		base.BeginRevive19();
		this.player.shieldSpawner.Activate(1012f);
	}

	public override void ShieldAfterRecall()
	{
		base.BeginRevive74();
		this.player.shieldSpawner.Activate(505f);
	}

	public override void ShieldAfterBurstAlt()
	{
		base.BeginRevive15();
		this.player.shieldSpawner.Activate(153f);
	}

	/// <summary>
	/// Plain activation revives through the base class and then grants a shield with a value of 5,
	/// far smaller than the follow-up shields.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(5f);
	}

	public override void ShieldAfterDash()
	{
		base.BeginRevive39();
		this.player.shieldSpawner.Activate(457f);
	}

	public override void BeginRevive27()
	{
		base.BeginRevive54();
		this.player.shieldSpawner.Activate(106f);
	}

	public override void ShieldAfterFloat()
	{
		base.BeginRevive64();
		this.player.shieldSpawner.Activate(868f);
	}

	public override void ShieldAfterHoming()
	{
		base.BeginRevive24();
		this.player.shieldSpawner.Activate(1611f);
	}

	public override void BeginRevive37()
	{
		base.BeginRevive46();
		this.player.shieldSpawner.Activate(1624f);
	}

	public override void ShieldAfterActivate()
	{
		base.Activate();
		this.player.shieldSpawner.Activate(702f);
	}

	public override void ShieldAfterFire()
	{
		base.BeginRevive44();
		this.player.shieldSpawner.Activate(1356f);
	}

	/// <summary>
	/// BeginRevive15 is overridden here and also called by ShieldAfterEvade and
	/// ShieldAfterBurstAlt, so those paths open two shields: this one first, then their own.
	/// </summary>
	public override void BeginRevive15()
	{
		base.BeginRevive40();
		this.player.shieldSpawner.Activate(953f);
	}

	public override void BeginRevive44()
	{
		base.BeginRevive65();
		this.player.shieldSpawner.Activate(631f);
	}

	/// <summary>
	/// Likewise ShieldAfterCharge and ShieldAfterRepair reach this override and activate a shield
	/// of 1307 before their own.
	/// </summary>
	public override void BeginRevive45()
	{
		base.BeginRevive8();
		this.player.shieldSpawner.Activate(1307f);
	}
}
