/*
 * Scrolls the background material's main texture with the player's position, so the backdrop
 * shifts as the player moves.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    [SerializeField] MasterPlayerMovement player;

    Material material;

    void Start() {
        material = GetComponent<MeshRenderer>().material;
    }

    void Update() {
        // Dividing by scale makes a larger quad scroll proportionally less. The vertical offset
        // uses the z scale.
        var x = player.Position.x * 0.1f / transform.localScale.x;
        var y = player.Position.y * 0.1f / transform.localScale.z;
        material.SetTextureOffset("_MainTex", new Vector2(x, y));
    }
}
