/*
 * Unity component whose Start builds a JSON text and a LevelPack holding levels 1 to 3.
 */
using UnityEngine;

public class ZALDATOJson : MonoBehaviour
{
    private string gameTitle = "WORD-O-MAZE";
    private string shareMessage = "PLAY THIS AWESOME. GET IT ON THE PLAYSTORE";

	void Start ()
	{
		string opJSON = "{\"adIds\":[1]}";
		LevelPack levelPack = new LevelPack();
		levelPack.Levels = new int[] { 1, 2, 3 };
	}

    // Update is called once per frame
    private void Update()
    {
    }

	/// <summary>
	/// Plain nested holder for an array of level numbers.
	/// </summary>
	public class LevelPack
	{
		public int[] Levels;

	}
}
