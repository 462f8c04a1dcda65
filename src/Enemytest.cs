/*
 * Moves the object along its local y axis at one unit per second, up or down depending on val.
 */
using UnityEngine;

public class Enemytest : MonoBehaviour
{

    public bool val;

    void Update()
    {
        this.transform.Translate(new Vector3(0, val ? Time.deltaTime : -Time.deltaTime, 0));
    }
}
