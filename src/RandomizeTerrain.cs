/*
 * Fills the attached Terrain's heightmap with Perlin noise rescaled into the minHeight–maxHeight
 * range; each call builds a new noise field with a fresh random offset.
 */
using UnityEngine;

public class RandomizeTerrain : MonoBehaviour
{
	public float perlinScale = 10;
	public float maxHeight = 10;
	public float minHeight;

	public void randomize()
	{
		generateHeights(GetComponent<Terrain>(), perlinScale);
	}

	public void generateHeights(Terrain terrain, float perlinScale)
	{
		// Dividing by heightmapScale.y converts world heights into SetHeights' normalized units,
		// e.g. maxHeight 10 on a 600-high terrain gives about 0.0167.
		float adjMinHeight = minHeight / terrain.terrainData.heightmapScale.y;
		float adjMaxHeight = maxHeight / terrain.terrainData.heightmapScale.y;
		PerlinHeightField p01 = new PerlinHeightField(terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight, perlinScale);

		float[,] heightMap = new float[terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight];
		for (int x = 0; x < terrain.terrainData.heightmapWidth; x++)
			for (int z = 0; z < terrain.terrainData.heightmapHeight; z++)
			{
				heightMap[x, z] = adjMinHeight + p01[x, z] * (adjMaxHeight - adjMinHeight);
			}
		terrain.terrainData.SetHeights(0, 0, heightMap);
	}

}
