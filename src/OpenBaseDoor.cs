/*
 * Opens and closes a base door animation depending on whether a hurt box from the base's own side
 * is inside its trigger. The trigger callbacks set unitTouching when the tags match. Update, which
 * is skipped while the game is paused, turns a change of that flag into the Open or Close
 * animation and sound, and records the result in opened so each fires once per change.
 */
using UnityEngine;

public class OpenBaseDoor : MonoBehaviour
{

    private tk2dSpriteAnimator animator;
    private bool unitTouching;
    private bool opened;
    // Use this for initialization
    void Start()
    {

        animator = GetComponent<tk2dSpriteAnimator>();

    }

    // Update is called once per frame
    void Update()
    {

        if (!GameBehaviour.instance.isPaused)
        {

            if (unitTouching && !opened)
            {
                if (!animator.IsPlaying("Open"))
                {
                    animator.Play("Open");
                    SoundFunctions.PlayDoorOpen();
                }
                // opened changes even when the animation was already playing, so the sound is not
                // repeated.
                opened = true;
            }
            else if (!unitTouching && opened)
            {

                if (!animator.IsPlaying("Close"))
                {
                    animator.Play("Close");
                    SoundFunctions.PlayDoorClose();
                }
                
                opened = false;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {


        if (other.CompareTag(Constants.player1HurtBoxTag) && gameObject.CompareTag(Constants.player1BaseTag))
        {
            unitTouching = true;
        }
        else if (other.CompareTag(Constants.player2HurtBoxTag) && gameObject.CompareTag(Constants.player2BaseTag))
        {

            unitTouching = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Constants.player1HurtBoxTag) && gameObject.CompareTag(Constants.player1BaseTag))
        {
            unitTouching = false;
        }
        else if (other.CompareTag(Constants.player2HurtBoxTag) && gameObject.CompareTag(Constants.player2BaseTag))
        {
            unitTouching = false;
        }
    }



}
