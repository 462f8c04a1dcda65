/*
 * Gives the game's UI scripts one entry point to the master player. The generic getters return a
 * component that implements a requested GUI interface, taken either from the master player object
 * or from one mini player found through its manager. The action methods pass upgrade, heal and
 * class-change requests straight to that manager. It also holds the pause and game-over canvases,
 * hides the pause canvas at start, and reloads the main scene when the player plays again.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.GUI.GameGui;

namespace Assets.Scripts.GUI.GameGui
{
    public class GameGUIManager : MonoBehaviour
    {
        public Canvas BeerPauseCanvas;
        public Canvas GameOver;
        public Slider HpBar;
        public Slider ManaBar;
        [SerializeField]
        private MasterPlayerBase MasterPlayer;

        /// <summary>
        /// Finds the mini player in the manager's array. The `as` cast returns null instead of
        /// throwing when that object has no component of type T.
        /// </summary>
        public T GetMiniPlayerGUIInterface<T>(PlayerNumber number) where T : class, IGUIPlayerInterface
        {
            var miniPlayer = MasterPlayer.Manager.GetPlayer(number);
            return miniPlayer.GetComponent(typeof(T)) as T;
        }

        public T GetPlayerGUIInterface<T>() where T : class, IGUIPlayerInterface
        {
            // Health, currency and operations are on separate components of the master player's
            // object, so the choice of T decides which component comes back.
            return MasterPlayer.GetComponent(typeof(T)) as T;
        }

        // Use this for initialization
        void Start()
        {
            ClearPanels();
        }



        public void UpgradePlayer(PlayerNumber playerNumber)
        {
            // The manager checks its own preconditions and silently ignores the request if they
            // fail.
            MasterPlayer.Manager.UpgradePlayer(playerNumber);
        }

        public void ChangeClass(PlayerNumber playerNumber, MiniPlayerType miniPlayerType)
        {
            MasterPlayer.Manager.ChangePlayerClass(playerNumber, miniPlayerType);
        }

        public void HealPlayer(PlayerNumber playerNumber)
        {
            MasterPlayer.Manager.HealPlayer(playerNumber);
        }



        private void ClearPanels()
        {
            BeerPauseCanvas.gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowBeerPauseCanvas()
        {
            BeerPauseCanvas.gameObject.SetActive(true);
        }

        public void HideBeerPauseCanvas()
        {
            BeerPauseCanvas.gameObject.SetActive(false);
        }

        public void PlayAgain()
        {
            Application.LoadLevel("MainScene");
        }
    }
}
