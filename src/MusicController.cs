/*
 * Checks the music on every 61st frame and adjusts it to the game state. Gameplay music plays only
 * while a game is in progress and fades from 0.5 to 0.1 once the level has ended. Menu music fades
 * to silence while an interstitial video plays and back up to 0.5 afterwards. In both modes a
 * source that has stopped is started again.
 */
using UnityEngine;
using System.Collections;

public class MusicController : MonoBehaviour {

    private AudioSource theSound;
    private int currentFrame;
    public bool gameplayMusic;
	// Use this for initialization
	void Start () {
        theSound = GetComponent<AudioSource>();
        theSound.volume = 0.5f;
        currentFrame = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (currentFrame < 60)
        {
            currentFrame++;
        }
        else
        {
            currentFrame = 0;
            if (gameplayMusic)
            {
                if (GameSceneLoader.Instance.getGameInProgress())
                {
                    // The volume test keeps later checks from starting the fade again; the fade
                    // always begins at 0.5 whatever the current volume is.
                    if (GameSceneLoader.Instance.LevelEnded && theSound.volume > 0.2f)
                    {
                        StartCoroutine(FadeMusic(0.5f, 0.1f));

                    }

                    if (!theSound.isPlaying)
                    {
                        theSound.Play();
                    }

                   
                }        
            }
            else
            {
               
                if (InterstitialManagerChartBoost.Instance.PlayingVideo && theSound.volume > 0.0f)
                {
                    StartCoroutine(FadeMusic(0.5f, 0.0f));

                }
                else if (!InterstitialManagerChartBoost.Instance.PlayingVideo && theSound.volume < 0.5f)
                {
                    StartCoroutine(FadeMusic(0.0f,0.5f));

                }

                if (!theSound.isPlaying)
                {
                    theSound.Play();
                }
            }
        
        }

	}

    /// <summary>
    /// A fade takes 25 frames (1 / 0.04), which is shorter than the 61-frame check interval.
    /// </summary>
    private IEnumerator FadeMusic(float initialVolume, float finalVolume)
    {
        float lerp = 0;

        while (lerp < 1)
        {
            lerp += 0.04f;
            yield return null;
            theSound.volume = Mathf.Lerp(initialVolume, finalVolume, lerp);
        }
      
    }
}
