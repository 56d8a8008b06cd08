using System;

/// <summary>
/// One difficulty of a stage: its mission, background, waves, enemy stats and the reward of the first win.
/// </summary>
[Serializable]
public class StageDiff {
	public StageMission mission;
	public StageBackground background;
	public StageWave[] waves;
	public StageEnemyInfo[] enemies;
	public GameCurrency firstReward;
}

/// <summary>
/// One wave: waits time seconds after the previous one starts; a warn wave first waits for the earlier
/// waves to end and shows the boss warning. lasers holds "A-B" pairs of plane indexes linked by a laser.
/// </summary>
[Serializable]
public class StageWave {
	public StageEnemy[] planes;
	public string[] lasers;
	public float time;
	public bool warn;
}

/// <summary>
/// One plane of a wave: when it spawns (seconds from the wave start), its row in the stage's enemy
/// table, the item it drops and the path it flies (Resources/Paths/&lt;path&gt;).
/// </summary>
[Serializable]
public class StageEnemy {
	public float time;
	public int info;
	public PowerUpType item;
	public string path;
}

/// <summary>
/// An enemy stats row: the prefab index in DataManager.enemies, health, damage and path speed.
/// </summary>
[Serializable]
public class StageEnemyInfo {
	public int id;
	public float hp;
	public float dam;
	public float speed;
}
