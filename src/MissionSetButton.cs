/*
 * Drives a button that swaps between two mission sets and regularly nudges itself sideways. Update
 * counts 15 frames and then starts Move, which shifts the button right by its x scale each frame
 * for 5 frames, holds for 5 frames, and shifts it back over 5 frames before resetting the counter.
 * ChangeSet hides the current set, shows the target set and puts the button back at the position
 * it had at start.
 */
using UnityEngine;
using System.Collections;

public class MissionSetButton : MonoBehaviour
{

    public int setNumber;
    public RectTransform ownSet;
    public RectTransform setToGoTo;

    private int currentFrame;
    private bool coroutineRunning;
    private Vector3 initialPos;
    // Use this for initialization
    void Start()
    {
        currentFrame = 0;
        initialPos = GetComponent<RectTransform>().localPosition;
        // When the current mission is above 10, the button whose setNumber is 1 switches sets as
        // soon as it starts.
        if (GameSceneLoader.Instance.CurrentMission > 10 && setNumber == 1)
        {
            ChangeSet();
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (currentFrame < 15)
        {
            currentFrame++;
        }
        else
        {
            if (!coroutineRunning)
            {
                StartCoroutine(Move());
            }

        }


    }

    public void ChangeSet()
    {
        SoundFunctions.PlaySelect();

        ownSet.gameObject.SetActive(false);
        setToGoTo.gameObject.SetActive(true);
        coroutineRunning = false;
        GetComponent<RectTransform>().localPosition = initialPos;
    }

    IEnumerator Move()
    {
        coroutineRunning = true;
        RectTransform buttonRectTransform = GetComponent<RectTransform>();
        int moveCurrentFrame = 0;
        while (moveCurrentFrame < 5)
        {
            buttonRectTransform.localPosition = buttonRectTransform.localPosition + new Vector3(buttonRectTransform.localScale.x, 0, 0);
            yield return null;
            moveCurrentFrame++;
        }

        moveCurrentFrame = 0;
        while (moveCurrentFrame < 5)
        {
            yield return null;
            moveCurrentFrame++;
        }

        moveCurrentFrame = 0;
        while (moveCurrentFrame < 5)
        {
            buttonRectTransform.localPosition = buttonRectTransform.localPosition + new Vector3(buttonRectTransform.localScale.x * -1, 0, 0);
            yield return null;
            moveCurrentFrame++;
        }

        // Resetting the counter makes the next nudge wait another 15 frames.
        currentFrame = 0;
        coroutineRunning = false;

    }
}
