/*
 * Fits a mesh to the orthographic main camera's view and scrolls its material's main texture
 * offset each frame. Start scales the mesh to the view width, scales it up if it then falls short
 * of the view height, and records the starting offset. OnDisable puts that offset back, since
 * sharedMaterial changes reach every renderer using the material.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullWidthScroller : MonoBehaviour
{
	Texture texture;
	public Vector3 scrollSpeed;
	Vector2 originalOffset;

	public Texture MainTexture
	{
		set
		{
			texture = value;
			GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture);
		}
	}

	void OnDisable()
	{
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", originalOffset);
	}

	void Start()
	{
		MeshRenderer renderer = GetComponent<MeshRenderer>();
		if (renderer != null)
		{
			var height = Camera.main.orthographicSize * 2.0f;
			var width = height / Screen.height * Screen.width;
			float renderHeight = renderer.bounds.size.y;
			float renderWidth = renderer.bounds.size.x;
			float renderRatio = renderHeight / renderWidth;
			float newScaleX = width;
			float newScaleY = newScaleX * renderRatio;

			// Below 1, the mesh would fall short of the view height. Example: a view height of 10
			// and newScaleY of 8 give 0.8, so both axes grow by 1.25 and the height becomes 10.
			float ratioScale = newScaleY / (Camera.main.orthographicSize * 2);
			if (ratioScale < 1)
			{
				newScaleX /= ratioScale;
				newScaleY /= ratioScale;
			}
			transform.localScale = new Vector3(newScaleX, newScaleY, 0);
		}

		originalOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
	}

	void Update()
	{
		// Repeat wraps the offset into [0,1), so at 12 seconds a speed of 0.1 gives 0.2 rather
		// than 1.2.
		float offsetX = Mathf.Repeat(Time.time * scrollSpeed.x, 1.0f);
		float offsetY = Mathf.Repeat(Time.time * scrollSpeed.y, 1.0f);
		Vector2 offset = new Vector2(offsetX, offsetY);
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
