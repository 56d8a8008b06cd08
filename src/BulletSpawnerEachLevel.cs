/*
 * Serializable holder that groups the bullet spawners used at one level.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletSpawnerEachLevel
{
	// Inspector assigned
	public BulletSpawner[] bulletSpawners = null;
}
