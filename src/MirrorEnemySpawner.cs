/*
 * Extends EnemySpawner, adding a public FlipMode setting and a private current FlipMode.
 */
using UnityEngine;
using DG.Tweening;

public class MirrorEnemySpawner : EnemySpawner {
	public FlipMode mirrorType;
	FlipMode currentFlipMode;
}
