/*
 * Body type for enemies, which homing bullets search for. Its Update does nothing.
 */
using UnityEngine;

public class EnemyBody : BodyComponent {

    void Update() {
    }
}
