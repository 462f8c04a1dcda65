/*
 * Moves a bullet along its local up axis each frame at base speed times multiplier, scaled by
 * frame time.
 */
using UnityEngine;

public class BulletMovement : MonoBehaviour
{    
    [SerializeField] protected float BulletBaseSpeed;
    [HideInInspector] public float BulletSpeedMultiplier = 1f;

    protected virtual void Update() {
        this.transform.Translate(new Vector3(0f, Time.deltaTime * BulletBaseSpeed * BulletSpeedMultiplier, 0));
    }
}
