/*
 * Spins the hangar around its forward axis at RotationSpeed degrees per second, but only while the
 * parent manager reports an upgrade, heal or class change in progress.
 */
using UnityEngine;

public class MasterPlayerHangarRotator : MonoBehaviour {
	private MiniPlayersManager manager;
    [SerializeField]
    private float RotationSpeed = 5;

    void Start()
    {
        manager = GetComponentInParent<MiniPlayersManager>();
    }

	void Update () {
		if(manager.IsOperationOngoing)
        {
            this.transform.Rotate(Vector3.forward, RotationSpeed*Time.deltaTime);
        }
	}
}
