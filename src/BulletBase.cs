using UnityEngine;

public class BulletBase : MonoBehaviour {

    [SerializeField, Range(0f, 10f)] float LifetimeInSeconds = 2f;

    void Start() {
        // Removes bullets that never hit anything.
        Destroy(gameObject, LifetimeInSeconds);
    }

    void OnTriggerEnter2D(Collider2D collider) {
        // If bullet has an explosion, deploy it
        var explosion = GetComponent<ParticlesSpawner>();
        if (explosion != null) {
            // The explosion is spawned before this object is destroyed, at its current position.
            explosion.DeploySystem(true);
        }
        // after collisions destroy object.
        Destroy(gameObject);
    }
}
