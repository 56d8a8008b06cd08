/*
 * Spawns pooled meteorites at random intervals and sends each along a copy of a DOTweenPath's
 * waypoints, shifted by a random offset and height. Spawner starts the loop. Each meteorite's
 * maximum health grows with the selected level and difficulty, and the meteorite returns to its
 * pool when its tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class MeteoriteSpawner : MonoBehaviour
{
    public float minDeltaTime = 0.5f;

    public float maxDeltaTime = 1f;

    public float minY = 3f;

    public float maxY = 4f;

    public DOTweenPath tweenPath;

    public Airplane[] meteorites;

    public Vector3[] positionOffsets;

    public event AirplaneAction Spawned;

    private System.Collections.IEnumerator SpawnLoop() {
        // The loop keeps spawning while this game object exists, waiting a random delay between
        // spawns.
        while (this.gameObject) {
            int index = UnityEngine.Random.Range(0, this.meteorites.Length);
            Airplane meteorite = this.meteorites[index].GetPooledInstance<Airplane>();
            int level = PlayerProgress.SelectedLevel;
            int difficultyBonus = PlayerProgress.SelectedLevelDifficulty * 5;
            // Health compounds from the prefab's base value. For example, base 10, delta 0.1,
            // level 2 and difficulty 1 give an exponent of 7, so 10 * 1.1^7 ≈ 19.5.
            meteorite.maxHealthPoint = this
                .meteorites[index]
                .maxHealthPoint * Mathf.Pow(1 + meteorite.healthPointDelta, level + difficultyBonus);
            // The integer overload excludes its upper bound, so the scale is 1 or 2.
            float scale = UnityEngine.Random.Range(1, 3);
            meteorite.transform.localScale = new Vector3(scale, scale, scale);
            float delay = UnityEngine.Random.Range(this.minDeltaTime, this.maxDeltaTime);
            float height = UnityEngine.Random.Range(this.minY, this.maxY);
            index = UnityEngine.Random.Range(0, this.positionOffsets.Length);
            Vector3 startOffset = this.positionOffsets[index];
            startOffset += new Vector3(0, height, 0);
            // Working on a copy keeps the offset from being added to the shared waypoints.
            Vector3[] pathPoints = (Vector3[])this.tweenPath.wps.ToArray().Clone();
            this.LaunchMeteorite(meteorite, pathPoints, startOffset);
            yield return new WaitForSeconds(delay);
        }
    }

    public virtual void OnEnemyDied(Airplane airplane) {
        // This detaches the handler, since each launch subscribes again on a reused pooled
        // instance.
        airplane.Died -= this.OnEnemyDied;
    }

    public void Spawner() {
        this.StartCoroutine(this.SpawnLoop());
    }

    public void OnCompleteTween(Airplane airplane) {
        airplane.ReturnToPool();
    }

    private void LaunchMeteorite(Airplane airplane, Vector3[] path, Vector3 offset) {
        airplane.tag = "Enemy";
        airplane.Died += this.OnEnemyDied;
        for (int k = 0; k < path.Length; k++) {
            path[k] += offset;
        }

        // The meteorite is placed on the first shifted point so the tween does not start from
        // where a pooled instance was left.
        airplane.transform.position = path[0];
        airplane.transform.DOPath(
            path,
            this.tweenPath.duration,
            this.tweenPath.pathType,
            DG.Tweening.PathMode.TopDown2D
            ,
            this.tweenPath.pathResolution)
            .SetSpeedBased(this.tweenPath.isSpeedBased)
            .SetOptions(this.tweenPath.isClosedPath, DG.Tweening.AxisConstraint.None, DG.Tweening.AxisConstraint.None)
            .SetAutoKill(this.tweenPath.autoKill)
            .SetEase(this.tweenPath.easeType)
            .SetLoops(this.tweenPath.loops, this.tweenPath.loopType)
            .OnComplete(() => this.OnCompleteTween(airplane))
            .Play();
    }
}
