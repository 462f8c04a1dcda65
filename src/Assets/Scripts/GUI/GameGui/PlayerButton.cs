/*
 * Drives one mini player's slot button in the HUD. Every frame it reads that slot's data from the
 * manager's operations interface, copies the health into a small slider, picks the button sprite
 * and number label, and enables the button only for regular or destroyed players. A click toggles
 * an upgrades panel, which leads to the class panel or to the upgrade and heal actions. Each
 * action closes the panels and forwards to the GUI manager. The operations event also refreshes
 * the enabled state between frames.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class PlayerButton : MonoBehaviour
    {
        public PlayerNumber PlayerNumber;
        public GameObject UpgradesPanel;
        public GameObject ClassesPanel;

        /// <summary>
        /// Indexed by the PlayerState value cast to int, so its order has to follow that enum.
        /// RegularPlayerImages is likewise indexed by MiniPlayerType.
        /// </summary>
        public Sprite[] StateImages;
        public Sprite[] RegularPlayerImages;
        public Image ActiveImage;

        public Slider HpBar;

        /// <summary>
        /// Starts at the default PlayerState value, so a first call with a player already in that
        /// state leaves the button's editor setting unchanged.
        /// </summary>
        private PlayerState lastState;

        private GameGUIManager guiManager;

        // Use this for initialization
        void Start()
        {
            UpgradesPanel.SetActive(false);
            ClassesPanel.SetActive(false);

            guiManager = FindObjectOfType<GameGUIManager>();
            // A GUI manager must exist in the scene before this runs; guiManager is used without a
            // null check here and in Update.
            var playersOperations = guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();
            playersOperations.OperationConditionChanged += playersOperations_OperationConditionChanged;
        }

        void playersOperations_OperationConditionChanged(IGUIPlayersOperations obj)
        {
            RefreshState(obj.GetPlayerData(PlayerNumber));
        }

        // Update is called once per frame
        void Update()
        {
            var playersOperations = guiManager.GetPlayerGUIInterface<IGUIPlayersOperations>();
            var playerData = playersOperations.GetPlayerData(PlayerNumber);
            HpBar.value = playerData.Health;
            HpBar.maxValue = playerData.MaxHealth;
            SetImage(playerData);
            RefreshState(playersOperations.GetPlayerData(this.PlayerNumber));
        }

        public void RefreshState(PlayerData playerData)
        {
            // Returns early when the state is unchanged, so the interactable flag is written only
            // on transitions.
            if (lastState == playerData.State)
            {
                return;
            }
            // Only Regular and Destroyed enable the button. Every other state, including NotInGame
            // and the three operation states, disables it.
            gameObject.GetComponent<Button>().interactable = playerData.State == PlayerState.Regular || playerData.State == PlayerState.Destroyed;
            lastState = playerData.State;
        }

        public void SetImage(PlayerData playerData)
        {
            Debug.Log("SetImage " + playerData.State);
            var image = gameObject.GetComponentInChildren<Text>();
            // The slot number (PlayerNumber plus one, so slot 0 shows 1) appears only while the
            // player is out of the game. It matches the number key the manager listens for.
            image.text = playerData.State == PlayerState.NotInGame ? ((int) PlayerNumber + 1).ToString() : string.Empty;
            // Regular players get a sprite for their class; every other state gets a sprite for
            // that state.
            gameObject.GetComponent<Button>().image.sprite = playerData.State == PlayerState.Regular ? RegularPlayerImages[(int)playerData.Type] : StateImages[(int)playerData.State];
        }

        public void OnClick()
        {
            // Toggles the upgrades panel and always closes the class panel, so at most one of the
            // two is open.
            UpgradesPanel.SetActive(!UpgradesPanel.activeSelf);
            ClassesPanel.SetActive(false);
        }

        public void ChangeClassClick()
        {
            ShowClassPanel();
        }

        public void ClassClick(string className)
        {
            // className must exactly match a MiniPlayerType member name, because this Enum.Parse
            // overload is case-sensitive and throws on an unknown name.
            guiManager.ChangeClass(PlayerNumber, (MiniPlayerType)System.Enum.Parse(typeof(MiniPlayerType), className));
            ClassesPanel.SetActive(false);
        }

        public void UpgradeClick()
        {
            // The panel closes before the request is sent, so it closes even if the manager
            // rejects the upgrade.
            UpgradesPanel.SetActive(false);
            guiManager.UpgradePlayer(PlayerNumber);
        }

        public void HealClick()
        {
            UpgradesPanel.SetActive(false);
            guiManager.HealPlayer(PlayerNumber);
        }

        private void ShowClassPanel()
        {
            UpgradesPanel.SetActive(false);
            ClassesPanel.SetActive(true);
        }
    }
}
