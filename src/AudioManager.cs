/*
 * Keeps one background track playing at a time by toggling game objects that carry AudioSources.
 * Start activates a random track. Each frame, while the player master is alive and the current
 * track has stopped, a different random track is picked, which avoids an immediate repeat when
 * more than one track exists. GetInstance finds the scene's manager on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    [SerializeField] List<GameObject> BackgroundSounds = new List<GameObject>();
    System.Random r = new System.Random();
    int currentBgMusic;
    public bool IsPlayerMasterAlive = true;

    public static AudioManager GetInstance()
    {
        // The scene is searched only while nothing is cached; after that the found manager is
        // returned.
        instance = instance == null ? (AudioManager)FindObjectOfType(typeof(AudioManager)) : instance;
        return instance;
    }

    void Start()
    {
        InitNewBgMusic(BackgroundSounds);
    }

    // Update is called once per frame
    void Update()
    {
        // Setting IsPlayerMasterAlive to false stops new tracks from being chosen once the current
        // one ends.
        if (!BackgroundSounds[currentBgMusic].GetComponent<AudioSource>().isPlaying && IsPlayerMasterAlive)
        {
            Debug.Log("Give me new bg music");
            PlayNewBgMusic();
        }
    }

    public void TurnOffBgMusic()
    {
        foreach (var BgMusic in BackgroundSounds)
        {
            BgMusic.SetActive(false);
        }
    }

    private void PlayNewBgMusic()
    {
        if (BackgroundSounds.Count > 1)
        {
            List<GameObject> tempList = new List<GameObject>();
            foreach (var BgMusic in BackgroundSounds)
            {
                // Leaves out the track that just played, so with tracks A, B and C, after A the
                // choice is between B and C.
                if (BgMusic != BackgroundSounds[currentBgMusic])
                {
                    tempList.Add(BgMusic);
                }
            }
            InitNewBgMusic(tempList);
        }
        else
        {
            InitNewBgMusic(BackgroundSounds);
        }
    }

    private void InitNewBgMusic(List<GameObject> data)
    {
        // data may be a subset, so the index stored below is looked up in the full list, which is
        // the list Update checks.
        var chosenBgMusic = data[r.Next(data.Count)];
        foreach (var BgMusic in BackgroundSounds)
        {
            // Deactivating every track first leaves only the chosen one active.
            BgMusic.SetActive(false);
        }
        chosenBgMusic.SetActive(true);
        currentBgMusic = BackgroundSounds.IndexOf(chosenBgMusic);
    }
}
