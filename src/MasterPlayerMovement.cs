/*
 * Turns axis input into an accumulated velocity and moves a tracked Position rather than the
 * transform, so other scripts decide what follows it. Each frame, input adds to the speed and each
 * axis is clamped to MaxSpeed. Deactivation blocks both new input and motion but keeps the stored
 * speed.
 */
using UnityEngine;

public class MasterPlayerMovement : MonoBehaviour, IDeactivateable
{
    [SerializeField]
    private float MaxSpeed = 0f;
    private Vector3 currentSpeed;
    [SerializeField]
    private float SpeedMultiplier = 1f;
    [SerializeField]
    private float Sensitivity = 1f;

    public Vector3 Position { get; private set; }

    public bool IsDeactivated { private get; set; }

	void Start () 
    {
		this.Position = this.transform.position;
        currentSpeed = new Vector3(0f,0f,0f);
    }

	void Update () 
    {
        UpdateSpeed();
        if (!IsDeactivated)
		{
            // Subtracted, so the position moves opposite to the accumulated input direction.
            this.Position -= currentSpeed * Time.deltaTime;
		}
	}

    void UpdateSpeed()
    {
        var horDeltaSpeed = Input.GetAxis("Horizontal") * SpeedMultiplier * Time.deltaTime * Sensitivity;
        var verDeltaSpeed = Input.GetAxis("Vertical") * SpeedMultiplier * Time.deltaTime * Sensitivity;
		var deltaSpeed = new Vector3(horDeltaSpeed, verDeltaSpeed);
        if (!IsDeactivated)
        {
            // No damping is applied: when there is no input, the speed keeps its current value.
            currentSpeed += deltaSpeed;
        }

        // Each axis is clamped separately, so diagonal speed can reach MaxSpeed times the square
        // root of two. With MaxSpeed at 0, every component is forced back to 0.
        if(Mathf.Abs(currentSpeed.x) > MaxSpeed)
        {
            currentSpeed.Set(Mathf.Sign(currentSpeed.x) * MaxSpeed, currentSpeed.y, currentSpeed.z);
        }

        if (Mathf.Abs(currentSpeed.y) > MaxSpeed)
        {
            currentSpeed.Set(currentSpeed.x, Mathf.Sign(currentSpeed.y) * MaxSpeed, currentSpeed.z);
        }
    }
}
