/*
 * Level look asset made from the editor menu: a background texture and a cloud flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Custom/Level Enviroment")]
public class LevelEnviroment : ScriptableObject {
	public Texture background;

	public bool hasCloud;
}
