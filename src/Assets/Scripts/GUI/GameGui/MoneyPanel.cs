/*
 * Shows the master player's money as text. It subscribes to the same currency event as the mana
 * bar, so it also redraws when mana changes. With no GUI manager in the scene, the text is left
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class MoneyPanel : MonoBehaviour
    {
        public Text MoneyText;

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

            UpdateMoney(playerCurrency);
        }

        void UpdateMoney(IGUIPlayerCurrency playerCurrency)
        {
            // Written as a plain integer with no formatting.
            MoneyText.text = playerCurrency.CurrentMoney.ToString();
        }

        void playerGuiManager_OnCurrencyChanged(IGUIPlayerCurrency guiPlayerCurrency)
        {
            UpdateMoney(guiPlayerCurrency);
        }
    }
}
