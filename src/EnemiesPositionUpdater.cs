/*
 * Copies the master player's tracked position onto this transform every frame.
 */
using UnityEngine;

public class EnemiesPositionUpdater : MonoBehaviour
{
	[SerializeField]
    MasterPlayerMovement player;

    void Update()
    {
		transform.position = player.Position;
    }
}
