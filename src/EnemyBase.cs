/*
 * Behaviour with no fields or methods.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour {

}
