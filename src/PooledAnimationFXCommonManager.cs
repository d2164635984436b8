/*
 * Plays a pooled sprite animation effect once and returns its object to the shared pool as soon as
 * the animator stops playing, except while the game is paused. The PlayOnce variants place it
 * under a parent, at a world position, or at a position with a new scale, then play it and mark it
 * as in use. The looping variant resets the tint to white and starts a coroutine that waits a set
 * number of unpaused frames, fades the sprite to transparent and then stops the animator so that
 * Update pools it.
 */
using UnityEngine;
using System.Collections;

public class PooledAnimationFXCommonManager : MonoBehaviour
{

    private tk2dSpriteAnimator spriteAnimator;
    private bool unPooled;

    void Update()
    {

        if (!GameBehaviour.instance.isPaused)
        {
            if (unPooled && !spriteAnimator.Playing)
            {
                EtcObjectPool.instance.PoolObject(spriteAnimator.gameObject);
                unPooled = false;
            }
        }
    }
    public void PlayOnce(Transform parent, Vector3 localPos)
    {
            spriteAnimator = transform.GetComponent<tk2dSpriteAnimator>();

            spriteAnimator.transform.parent = parent;


            spriteAnimator.transform.localPosition = localPos;

            spriteAnimator.Play();       
       
        unPooled = true;
    }

    public void PlayOnceNoParent(Vector3 newPosition)
    {

            spriteAnimator = transform.GetComponent<tk2dSpriteAnimator>();
            spriteAnimator.transform.position = newPosition;
            spriteAnimator.Play();
        
       
        unPooled = true;
    }

    public void PlayOnceNoParent(Vector3 newPosition, Vector3 newScale)
    {

            transform.localScale = newScale;

            spriteAnimator = transform.GetComponent<tk2dSpriteAnimator>();
            spriteAnimator.transform.position = newPosition;
            spriteAnimator.Play();
        
       
        unPooled = true;
    }

    public void PlayOnceNoParentLooping(Vector3 newPosition, int duration)
    {

        spriteAnimator = transform.GetComponent<tk2dSpriteAnimator>();
        tk2dBaseSprite sprite = transform.GetComponent<tk2dBaseSprite>();
        sprite.color = Constants.white;
        spriteAnimator.transform.position = newPosition;

        spriteAnimator.Play();

        unPooled = true;
        StartCoroutine(PlayForFrames( duration));
    }

    /// <summary>
    /// Pausing freezes both phases, because the frame count and the fade advance only on unpaused
    /// frames. The fade takes 50 unpaused frames (1 / 0.02), so a duration of 100 keeps the effect
    /// visible for about 150 unpaused frames.
    /// </summary>
    private IEnumerator PlayForFrames(int maxFrames)
    {
        tk2dBaseSprite theSprite = GetComponent<tk2dBaseSprite>();
        int currentFrame = 0;
		while (currentFrame < maxFrames)
		{
			yield return null;
			if (!GameBehaviour.instance.isPaused)
			{
				if (currentFrame < maxFrames)
				{
					currentFrame++;
				}
			}
		}

		float lerp = 0;
		while (lerp < 1)
		{
			yield return null;
			if(!GameBehaviour.instance.isPaused)
			{
				lerp += 0.02f;
				theSprite.color = Color.Lerp(Constants.white, Constants.transparentWhite, lerp);
			}

		}





        spriteAnimator.Stop();
    }

}
