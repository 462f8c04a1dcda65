/*
 * Enables the heal, class-change and upgrade buttons for one mini player only while the manager
 * reports each action as allowed. All three are recomputed every frame from the operations
 * interface reached through the GUI manager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class UpgradePanel : MonoBehaviour
    {
        public PlayerNumber PlayerNumber;
        public Button HealButton;
        public Button ClassChangeButton;
        public Button UpgradeButton;

        private GameGUIManager guiManager;


        // Use this for initialization
        void Start()
        {
            guiManager = FindObjectOfType<GameGUIManager>();
            Refresh();
        }

        // Update is called once per frame
        void Update()
        {
            Refresh();
        }

        private void Refresh()
        {
            // The interface is fetched again on every refresh rather than cached.
            var playersOperations = guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();
            RefreshState(playersOperations);
        }

        public void RefreshState(IGUIPlayersOperations op)
        {
            Debug.Log("Refresh state");
            // Every Can check also requires that no operation is running, so all three buttons
            // grey out during any upgrade, heal or class change on any slot.
            HealButton.interactable = op.CanHealPlayer(PlayerNumber);
            ClassChangeButton.interactable = op.CanChangePlayerClass(PlayerNumber);
            UpgradeButton.interactable = op.CanUpgradePlayer(PlayerNumber);
        }
    }
}
