/*
 * Adds nothing of its own and inherits everything from PooledObject.
 */
using UnityEngine;

public class ObstacleSpawner : PooledObject
{

}
