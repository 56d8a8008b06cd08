/// <summary>
/// A spawner that LevelData lists in order; it spawns as the base spawner does.
/// </summary>
public class OrderedEnemySpawner : EnemySpawner {
}
