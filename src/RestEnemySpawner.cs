/*
 * Makes spawned enemies pause at chosen waypoints. After the base tween is built, restPoints marks
 * flagged waypoints, and each waypoint change starts a coroutine that stops the enemy for restTime
 * seconds before it moves on.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

public class RestEnemySpawner : EnemySpawner {
    public int[] restPoints;
    public float restTime;

    bool[] doRest;

    protected override TweenerCore<UnityEngine.Vector3, Path, PathOptions> CreateRestTweenI(Airplane enemy, int pointIndex) {
        var t = base.CreateRestTweenI(enemy, pointIndex);
        if (t != null) {
            // Rebuilt for every tween and sized to the waypoint count. With 5 waypoints and
            // restPoints {1, 7}, only index 1 is flagged and 7 is skipped.
            doRest = new bool[tweenPath.wps.Count];
            for (int j = 0; j < restPoints.Length; j++) {
                var p = restPoints [j];
                if (p >= doRest.Length) {
                    continue;
                }
                doRest [p] = true;
            }
            // The lambda captures this enemy, so the coroutine acts on that airplane.
            t.OnWaypointChange ((point) => RestOnCurrentWaypoint (point, enemy, pointIndex));
        }
        return t;
        
    }

    protected override  void OnBossSpawnedStep16(Airplane enemy, int pointIndex) {
        enemy.Died += OnEnemyDied;
        enemy.Killed += OnEnemyKilled;
    }

    void RestOnCurrentWaypoint(int point, Airplane mainReference, int pointIndex) {
        if(restPoints.Length <= 0) return;
        if(point >= doRest.Length) return;
        if (this.doRest [point]) {
            StartCoroutine(Rest(mainReference));
        }
    }

    IEnumerator Rest(Airplane airplane) {
        // Pausing the transform's tweens halts path movement until DOPlay resumes it.
        airplane.transform.DOPause ();
        airplane.Fire (false);
        yield return new WaitForSeconds (restTime);
        airplane.CeaseFire ();
        airplane.transform.DOPlay ();
    }
}
