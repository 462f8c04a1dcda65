/*
 * Moves an enemy toward the world origin until it reaches a randomized stand-off distance. It
 * keeps facing the origin and adds a small constant sideways drift from a random heading error.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

    [SerializeField] float Speed;
    [SerializeField] float MaxDirectionErrorInDegrees = 10f;
    [SerializeField] float MinDistanceFromPlayer = 6f;

    public float SpeedMultiplier = 1f;

    private float directionError;
    private bool atMinDistance = false;

    void Start() {
        // Speed and stand-off distance are each scaled by a random 0.8 to 1.2, so enemies from one
        // prefab differ.
        Speed = (UnityEngine.Random.value * 0.4f + 0.8f) * Speed;
        MinDistanceFromPlayer = (UnityEngine.Random.value * 0.4f + 0.8f) * MinDistanceFromPlayer;
        float angle = (UnityEngine.Random.value * 2f - 1f) * MaxDirectionErrorInDegrees;
        // Stored as the sine of a random angle within plus or minus MaxDirectionErrorInDegrees. At
        // 10 degrees the sideways drift is at most about 0.17 of speed.
        this.directionError = Mathf.Sin(Mathf.Deg2Rad * angle);
    }

    void Update() {
        float distance = Vector3.Distance(this.transform.position, Vector3.zero);
        if (distance > MinDistanceFromPlayer) {
            // Caps the step so the enemy never passes the stand-off distance.
            var toMove = Mathf.Min(distance - MinDistanceFromPlayer, Speed * SpeedMultiplier * Time.deltaTime);
            this.transform.position = Vector3.MoveTowards(this.transform.position, Vector3.zero, Mathf.Max(toMove, 0f));
        }

        // The angle toward the origin plus 90 degrees makes the local up axis point at it.
        float angle = Mathf.Atan2(-this.transform.position.y, -this.transform.position.x) * Mathf.Rad2Deg + 90;
        this.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // The drift ignores SpeedMultiplier and continues even at the stand-off distance.
        this.transform.Translate(Vector3.right * this.directionError * Time.deltaTime * Speed);
    }
}
