/*
 * Scene-wide parent for spawned bullets, drops and enemies. The newest instance replaces the
 * previous one in Awake.
 */
using UnityEngine;

public class EnemiesContainer : MonoBehaviour {

    public static EnemiesContainer Instance { get; private set; }

    private void Awake() {
        if (Instance != null) {
            // DestroyImmediate removes the old component, not its game object.
            DestroyImmediate(Instance);
        }
        Instance = this;
    }
}
