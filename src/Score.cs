using UnityEngine;

public class Score : MonoBehaviour {

    public bool IsPlaying;
    public float ScoreValue;
	// Use this for initialization
	void Start () {
        
        IsPlaying = true;
	}
	
	// Update is called once per frame
	void Update () {
        // StopScore clears IsPlaying to freeze the count; nothing shown sets it back.
        if(IsPlaying)
        ScoreValue += Time.deltaTime;
        
	}

    public int GetScore()
    {
        return (int)ScoreValue;
    }
}
