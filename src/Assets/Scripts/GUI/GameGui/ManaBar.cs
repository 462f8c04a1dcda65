/*
 * Shows the master player's current and maximum mana in a slider. It refreshes once on start and
 * again whenever the currency event fires, and that event also fires on money changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{

    public class ManaBar : MonoBehaviour
    {
        public Slider ManaSlider;

        private GameGUIManager guiManager;

        // Use this for initialization
        void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            if (guiManager == null)
            {
                return;
            }

            var playerCurrency = guiManager.GetPlayerGUIInterface<IGUIPlayerCurrency>();
            playerCurrency.OnCurrencyChanged += playerGuiManager_OnCurrencyChanged;

            UpdateMana(playerCurrency);
        }

        void playerGuiManager_OnCurrencyChanged(IGUIPlayerCurrency guiPlayerCurrency)
        {
            UpdateMana(guiPlayerCurrency);
        }

        void UpdateMana(IGUIPlayerCurrency obj)
        {
            // The maximum is assigned first so the new mana value is not clamped to a stale
            // maximum.
            ManaSlider.maxValue = obj.MaxMana;
            ManaSlider.value = obj.CurrentMana;
        }
    }
}
