// The game's data files: the DataManager asset and the stages, enemies, paths and planes it names.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class DataTests : GameTest
{
    /// <summary>Stage 1 (then every other stage) as the scene controllers read it from DataManager, and each plane of its waves as
    /// EnemySpawner and GameController resolve it: the enemy row and prefab, the path (Resources "Paths/"+name), the dropped power-up.</summary>
    [Fact]
    public void EveryStageFindsItsWavesEnemiesAndPaths()
    {
        var dm = DataManager.Instance;
        var stages = dm.gameLevels.Concat(dm.endlessData.beginLevels).Concat(dm.endlessData.middleLevels).Concat(dm.endlessData.bossLevels).ToList();
        Assert.Equal("Campaign1", stages[0].name);
        Assert.Equal(5, dm.gameLevels.Length);
        foreach (var stage in stages)
            foreach (var diff in stage.diffs)
            {
                Assert.NotEmpty(diff.waves);
                Assert.NotNull(dm.enviroments[diff.background].background);
                foreach (var plane in diff.waves.SelectMany(w => w.planes))
                {
                    Airplane enemy = dm.enemies[diff.enemies[plane.info].id];
                    Assert.True(enemy.CompareTag("Enemy") && enemy.GetComponent<Collider2D>().isTrigger, enemy.name);
                    var path = Resources.Load<StagePath>("Paths/" + plane.path);
                    Assert.True(path != null && path.Path().wps.Count > 0, stage.name + ": path " + plane.path);
                    Assert.True(plane.item == PowerUpType.None || dm.powerUps.ContainsKey(plane.item), stage.name + ": item " + plane.item);
                }
            }
        var bossStage = dm.gameLevels[4].diffs[0];
        Assert.Contains(bossStage.waves.Where(w => w.warn).SelectMany(w => w.planes), p => dm.enemies[bossStage.enemies[p.info].id] is Boss);
        // the planes: every level's gun count has its gun set (Player.SetUpPlayer indexes mainGunEachLevels[bulletCount - 1])
        Assert.Equal(4, dm.playerPlanes.Length);                                    // the shop packs unlock planes 3 and 4 (Planes[2], Planes[3])
        foreach (var plane in dm.playerPlanes)
            Assert.True(plane.levels.Max(l => l.bulletCount) <= plane.planePrefab.mainGunEachLevels.Length, plane.name);
        Assert.Empty(Engine.Exceptions);
    }
}
