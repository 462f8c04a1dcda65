using UnityEngine;

public class StopScore : MonoBehaviour {

    /// <summary>
    /// Freezes the score as soon as this object starts, so it should only come into play at game
    /// over.
    /// </summary>
    public Score Score;

	// Use this for initialization
	void Start () {
        Score.IsPlaying = false;
	}
}
