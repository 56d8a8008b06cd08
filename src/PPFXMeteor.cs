using UnityEngine;
using System.Collections;

/// <summary>
/// Flies from the placed position plus spawnPosOffset back to the placed position, scaling child
/// trail emission by speed/10; speed 10 leaves rates unchanged.
/// </summary>
public class PPFXMeteor : MonoBehaviour {
    Vector3 target = new Vector3(0f, 0f, 0f);
    public Vector3 spawnPosOffset = new Vector3(0f, 0f, 0f);
    public GameObject detonationPrefab;
    public float speed = 10f; //speed value
    float targetDistance = 2f; //distance from meteor origin to target
    public bool destroyOnHit;   //if true, the meteor will be destroyed if it has reached target
    public bool setRateToNull;   //if false, the meteor trail emission rate will be divided by (speed/10) when the target is reached
    ParticleSystem[] children; //child particle systems from meteor
    float awakeDistance; //distance-value set in Start() after initial target-transform
    void Start(){
        target = gameObject.transform.position; 
		gameObject.transform.position = gameObject.transform.position + spawnPosOffset; //initial meteor transform moves meteor origin (without this, meteor flies to 0,0,0)
        awakeDistance = Vector3.Distance(gameObject.transform.position, target); //distance from meteor origin to target, this value will be set in Start() after meteor origin and target were set

        StartCoroutine(MainPSystemDestruction()); //start the coroutine
    }

    IEnumerator MainPSystemDestruction(){
        //Get the child particle systems as array from meteor
        children = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem child in children){
            // Speed 20 doubles each rate; the non-destroy arrival branch divides by the same
            // factor, so speed must not be zero.
            child.emissionRate *= speed / 10f;
        }

        // Stops within targetDistance (2) of the target, not on it; an offset shorter than that
        // skips the flight entirely.
        while(awakeDistance > targetDistance){
            //Move Meteor until target
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target, step);
            awakeDistance = Vector3.Distance(transform.position, target);

            yield return null;
        }

        // Detonation below still runs after Destroy, because Destroy takes effect at the end of
        // the frame.
        if(destroyOnHit)    {
            Destroy(gameObject); //destroy meteor, if targetDistance is reached
        } else if(setRateToNull) {
            //set emission rate directly to null
            foreach(ParticleSystem child in children) {
                child.emissionRate = 0f;
            }
            //start another coroutine from meteor-trail itself which destroys this gameobject
            PPFXAutodestruct autoD = GetComponent<PPFXAutodestruct>();
            // Needs a PPFXAutodestruct on the same object; otherwise GetComponent returns null and
            // this call throws.
            autoD.DestroyPSystem(gameObject);
        } else {
            //set emission rate depending on speed
            foreach(ParticleSystem child in children) {
                child.emissionRate = child.emissionRate /(speed / 10f);
            }                   
        }
        //instantiate detonation, if detonationPrefab set in inspector
        if(detonationPrefab != null){
            Instantiate(detonationPrefab, transform.position, detonationPrefab.transform.rotation);
        }
    }
}
