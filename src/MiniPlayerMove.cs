/*
 * Turns move input into rotation of the pivot around its z axis and publishes the pivot's new
 * rotation to Rotation listeners after every step.
 */
using UnityEngine;

public class MiniPlayerMove : MonoBehaviour, IMoveInputReceiver
{
    public delegate void RotationEventHandler(Quaternion currentRotation);

    [SerializeField]
    private GameObject Pivot;

    [SerializeField]
    private float RotationMaxSpeed = 300f;

    public float RotationMaxSpeedMultiplier = 1f;

    public event RotationEventHandler Rotation;

    void Start()
    {
        Pivot.CheckIfNull("pivot", this);
    }

    #region MoveReceiver

    public void OnMove(float speed)
    {
        // Negated, so positive input gives a negative z turn; e.g. speed 1 at 60 fps with default
        // values gives 1/60 * 300 = 5, a -5 degree turn this frame.
        var nextRotation = -speed * Time.deltaTime * RotationMaxSpeedMultiplier * RotationMaxSpeed;

        Pivot.transform.Rotate(new Vector3(0f, 0f, nextRotation));

        if (Rotation != null)
        {
            Rotation(Pivot.transform.rotation);
        }
    }

    #endregion
}
