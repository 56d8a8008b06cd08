using UnityEngine;


public class PPFXAutodestruct : MonoBehaviour {
    ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem>();
        // Looping systems are never scheduled; a one-shot system with duration 2 and start
        // lifetime 1.5 is destroyed after 3.5 seconds, once its last particle expires.
        if (ps && !ps.loop)
            Destroy (gameObject, ps.duration + ps.startLifetime);   
	}

    public void DestroyPSystem (GameObject go) {
        ParticleSystem system = go.GetComponent<ParticleSystem>();
        Destroy (go, system.duration + system.startLifetime);  
    }
}
