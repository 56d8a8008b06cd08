// Stand-in for HyperCasualTemplate.FX_SpawnDirection_Manager, a component type the game only names (BulletSpawner.extraPrefabs); it does nothing.
using UnityEngine;

namespace HyperCasualTemplate
{
    public class FX_SpawnDirection_Manager : MonoBehaviour { }
}
