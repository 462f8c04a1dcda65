using UnityEngine;

public class ParticleDeleter : MonoBehaviour {

    ParticleSystem system;
	// Use this for initialization
	void Start () {
        system = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	    // Removes the object once all its particles are finished.
	    if(!system.IsAlive())
        {

            Destroy(gameObject);
        }
	}
}
