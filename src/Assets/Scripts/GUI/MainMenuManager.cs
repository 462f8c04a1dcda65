/*
 * Switches the main menu between panels by name, and starts the game by loading the scene at build
 * index 1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.GUI
{
    public class MainMenuManager : MonoBehaviour
    {

        public List<GameObject> Panels;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowPanelButtonClick(string panelToEnable)
        {
            ShowPanel(panelToEnable);
        }

        private void ShowPanel(string panelToEnable)
        {
            foreach (var panel in Panels)
            {
                // Activates each panel whose GameObject name equals the argument and deactivates
                // the rest. An unknown name therefore hides every panel, and panels sharing the
                // name show together.
                panel.SetActive(panel.name == panelToEnable);
            }
        }

        public void StartGame()
        {      
            Application.LoadLevel(1);
        }
    }
}
