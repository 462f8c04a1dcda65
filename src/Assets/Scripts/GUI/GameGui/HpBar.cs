/*
 * Keeps a slider in step with the master player's health. It subscribes to the body's
 * health-change event and fills the slider once at start, so correct values show before the first
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{

    public class HpBar : MonoBehaviour
    {
        public Slider HpSlider;

        private GameGUIManager guiManager;

        // Use this for initialization
        void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            // With no GUI manager in the scene, the bar stays unsubscribed and never updates.
            if (guiManager == null)
            {
                return;
            }

            var playerGuiManager = guiManager.GetPlayerGUIInterface<IGUIPlayerHealth>();
            playerGuiManager.OnHealthChanged += playerGuiManager_OnHealthChanged;

            UpdateHealth(playerGuiManager);
        }

        void playerGuiManager_OnHealthChanged(IGUIPlayerHealth obj)
        {
            UpdateHealth(obj);
        }

        void UpdateHealth(IGUIPlayerHealth obj)
        {
            // The maximum is set before the value so the slider does not clamp new hit points to
            // an older, smaller maximum.
            HpSlider.maxValue = obj.MaxHitPoints;
            HpSlider.value = obj.HitPoints;
        }
    }
}
