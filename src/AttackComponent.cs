/*
 * Holds attack-wide multipliers and, on Start, finds the first BulletFormation among its children,
 * logging an error if there is none.
 */
using UnityEngine;

public class AttackComponent : MonoBehaviour {

    protected BulletFormation currentFormation;
    /// <summary>
    /// BulletSpawner multiplies these by its formation's values before each shot.
    /// </summary>
    public float DamageMultiplier = 1f;
    public float BulletSpeedMultiplier = 1f;
    public float ReloadSpeedMultiplier = 1f;

    void Start() {
        currentFormation = GetComponentInChildren<BulletFormation>();

        if (currentFormation == null) {
            Debug.LogError("No formation in children of AttackComponent", this);
        }
    }
}
