/*
 * Runs the game-over sequence once: fires the Animator's GameOver trigger and clears the score's
 * IsPlaying flag, then shows the game-over GUI once more than three seconds have passed.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Animator anim;
    int hash = Animator.StringToHash("GameOver");
    bool isGameOver = false;
    public GameObject GameOverGUI;
    public Score Sco;

    float timer;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void GameOver()
    {
        // Guard so repeated calls fire the trigger only once and do not reset the timer.
        if (!isGameOver)
        {
            isGameOver = true;
            anim.SetTrigger(hash);
            Sco.IsPlaying = false;
        }
    }

    void Update()
    {
        if (isGameOver)
        {
            timer += Time.deltaTime;

            if (timer > 3f)
            {
                GameOverGUI.SetActive(true);
            }
        }
    }
}
