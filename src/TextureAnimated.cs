/*
 * Swaps a renderer's main texture through an array at a fixed interval, starting from a random
 * index each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class TextureAnimated : MonoBehaviour
{
    public Texture[] textures;
    public float speed;

    int currentIndex;

	void OnEnable()
    {
        currentIndex = Random.Range(0, textures.Length);
        StartCoroutine(CycleTextures());
    }

    IEnumerator CycleTextures()
    {
        while (true)
        {
            // Because this is sharedMaterial, every renderer using the material shows the change.
            GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", textures[currentIndex]);
            currentIndex++;
            // Wraps to the first texture, so with three textures the order runs 0, 1, 2, 0.
            if (currentIndex >= textures.Length)
            {
                currentIndex = 0;
            }
            yield return new WaitForSeconds(speed);
        }

    }
}
