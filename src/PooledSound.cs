/*
 * Plays this object's audio source once and returns the object to the sound pool on the first
 * frame it stops playing; this check does not skip paused frames.
 */
using UnityEngine;

public class PooledSound : MonoBehaviour {

    private AudioSource theSound;
    private bool unPooled;

    // Update is called once per frame
    void Update()
    {
        if (unPooled )
        {
            if (!theSound.isPlaying)
            {
                SoundObjectPool.instance.PoolObject(theSound.gameObject);
                unPooled = false;
            }
        }
    }

    public void PlayOnce()
    {

        theSound = GetComponent<AudioSource>();
        theSound.Play();

        unPooled = true;
    }

   
}
