/*
 * Instantiates a copy of a particle prefab at this object's position and rotation and plays it.
 * Optionally the copy goes under this object's parent, and optionally ParticleDeleter is added to
 * it.
 */
using UnityEngine;

public class ParticlesSpawner : MonoBehaviour {

    [SerializeField] ParticleSystem ParticlePrefab;
    [SerializeField] bool PreserveParent;

    public void DeploySystem(bool deleteAfterPlaying = true) {
        if (ParticlePrefab == null) {
            Debug.LogError("No particle system set!", this);
            return;
        }

        var explosion = Instantiate(ParticlePrefab, transform.position, transform.rotation);
        if (PreserveParent) {
            // The copy is never parented to this object, so it keeps playing after this object is
            // destroyed.
            explosion.transform.parent = transform.parent;
        }

        if (deleteAfterPlaying) {
            explosion.gameObject.AddComponent<ParticleDeleter>();
        }
        explosion.Play();
    }
}
