/*
 * Spawns listed prefabs one by one as children of this object, with SpawnClone and WaitForNext
 * alternating through the shared loopId field until the list ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PPFXChainReaction : MonoBehaviour {

	public List<GameObject> objects = new List<GameObject>();
	public bool destroyLastPrefab;
	public List<float> cloneTime = new List<float>();
	public List<Vector3> clonePosition = new List<Vector3>();
	GameObject currentClone;
	float durationTime;
	bool isLoop;
	
	int loopId=0;

	void Start(){ StartCoroutine (SpawnClone(loopId));}

	/// <summary>
	/// Index i waits cloneTime[i] here and again in WaitForNext, so delays [1,2] spawn clones at 1s
	/// and 4s.
	/// </summary>
	IEnumerator SpawnClone(int loopId){ yield return new WaitForSeconds (cloneTime[loopId]);
		if (destroyLastPrefab) { Destroy (currentClone); }
		currentClone = Instantiate (objects[loopId],transform.position + clonePosition[loopId],objects[loopId].transform.rotation)as GameObject;
		currentClone.transform.parent = transform;
		ParticleSystem ps = currentClone.GetComponent<ParticleSystem>();
		// A clone without a ParticleSystem ends the chain.
		if(ps!=null){
			durationTime = ps.duration;
			isLoop = ps.loop;
			StartCoroutine (WaitForNext(cloneTime[loopId]));
		}
	}

	IEnumerator WaitForNext(float waitTime){
		yield return new WaitForSeconds (waitTime);
					
			loopId++;
			if(loopId < objects.Count){
				StartCoroutine (SpawnClone(loopId));
			}else{yield return new WaitForSeconds (durationTime);
				if (!isLoop) {
					Destroy (gameObject);
				}
			}
	}
}
