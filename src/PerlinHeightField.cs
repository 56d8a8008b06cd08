/*
 * Samples Unity's Perlin noise on a grid; the constructor picks a random offset, and the indexer
 * maps each cell into noise space.
 */
using UnityEngine;

public class PerlinHeightField
{
	public int Width;
	// Array dimensions
	public int Height;

	public Vector2 Offset;
	public Vector2 Scale;

	public PerlinHeightField(int width, int height, float scale)
	{
		this.Width = width;
		this.Height = height;
		Offset = new Vector2(UnityEngine.Random.value * 100000, UnityEngine.Random.value * 100000);
		// Stretching x by width/height keeps noise features square, e.g. 200x100 with scale 10
		// gives Scale (20,10).
		float scaleRatio = (float)width / (float)height;
		Scale = new Vector2(scale * scaleRatio, scale);
	}

	public float this[int x, int y]
	{
		get
		{
			float calcX = Offset.x + (float)x / (float)Width * Scale.x;
			float calcY = Offset.y + (float)y / (float)Height * Scale.y;
			return Mathf.PerlinNoise(calcX, calcY);
		}
	}
}
