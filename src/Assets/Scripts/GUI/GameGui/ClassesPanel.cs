/*
 * Cycles through a list of buttons so that only the button at one shared index is shown, wrapping
 * around at both ends. Awake shows the first button. The next and previous methods move that index
 * and then refresh which button objects are active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GUI.GameGui
{
    public class ClassesPanel : MonoBehaviour
    {
        public List<Button> ClassButtons;

        private int activeButton = 0;

        private void Awake()
        {
            ShowButton(activeButton);
        }

        public void SetNextButton()
        {
            Debug.Log("Lol");
            // Wraps forward: with three buttons, index 2 becomes 3, and 3 % 3 gives 0.
            activeButton = (activeButton += 1) % ClassButtons.Count;
            ShowButton(activeButton);
        }

        public void SetPreviousButton()
        {
            // Wraps backward: from index 0 the decrement gives -1, so the index jumps to Count -
            // 1, which is 2 for three buttons.
            activeButton = (activeButton -= 1) < 0 ? ClassButtons.Count - 1 : activeButton;
            ShowButton(activeButton);
        }

        private void ShowButton(int number)
        {
            Debug.Log("Show button " + number);
            for (int i = 0; i < ClassButtons.Count; i++)
            {
                ClassButtons[i].gameObject.SetActive(i == activeButton);
            }
        }
    }
}
