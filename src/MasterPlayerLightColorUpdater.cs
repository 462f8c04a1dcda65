/*
 * Tints a sprite from red to green according to the master player's health fraction whenever the
 * body's health changes.
 */
using UnityEngine;
using Assets.Scripts.GUI.GameGui;

public class MasterPlayerLightColorUpdater : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer renderer;

    void Start()
    {
        var player = GetComponentInParent<MasterPlayerBase>();
        player.Body.OnHealthChanged += BodyOnOnHealthChanged;
    }

    private void BodyOnOnHealthChanged(IGUIPlayerHealth stat)
    {
        // For example, 30 of 120 hit points gives progress 0.25 and the color (0.75, 0.25, 0).
        // Multiplying by 1.0f avoids integer division.
        var progress = stat.HitPoints * 1.0f / stat.MaxHitPoints;
        renderer.color = new Color(1 - progress, progress, 0);
    }
}
