/*
 * On a click or new touch, casts a ray from the main camera and, when it hits a collider tagged
 * tagName while no IMGUI control is active and inst is set, spawns inst at the hit point under a
 * shared container, recreating that container if it is gone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PPFXSpawnOnClick : MonoBehaviour {
	private GameObject container;
	void Start () {
	    container = new GameObject();
	    container.name = "_Container";
	}
	public PPFXSpawnOnClick(){}
	void Update () {
		if ((UnityEngine.Input.GetMouseButtonDown(0)) || (UnityEngine.Input.touchCount > 0 && UnityEngine.Input.GetTouch(0).phase == TouchPhase.Began))
			{
				UnityEngine.Ray ray;
				// Android reads the first touch; other platforms read the mouse position, even for
				// touches.
				if (UnityEngine.Application.platform == RuntimePlatform.Android) 
				{ray = Camera.main.ScreenPointToRay (UnityEngine.Input.GetTouch (0).position); }
				else {ray = Camera.main.ScreenPointToRay (UnityEngine.Input.mousePosition); }
				var hit = new UnityEngine.RaycastHit();
				if (UnityEngine.Physics.Raycast(ray, out hit) 
				    && (UnityEngine.GUIUtility.hotControl == 0) 
				    && (hit.collider.tag == tagName) 
				    && (inst != null)) 
				{
					// Height is dropped: a hit at (3, 2, 5) spawns at (3, 0, 5).
					var pos = new Vector3(hit.point.x, 0, hit.point.z);
					var instPPFX = UnityEngine.Object.Instantiate(inst, pos, inst.transform.rotation) as GameObject;
					if (container != null) {instPPFX.transform.parent = container.transform;}
					else { 
						container = new GameObject();
						container.name = "_Container";
						instPPFX.transform.parent = container.transform;
					}
				}
			}
	}
	public GameObject inst;
	public string tagName;
}
