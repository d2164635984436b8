/*
 * Shows a splash image once per application run. The static flag keeps its value across scene
 * loads, so later Start calls only deactivate the object. The coroutine fades the image from black
 * to white over about 20 frames, holds for about 40, fades back to black over about 20, then to
 * transparent black over about 10, and finally deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ZenlaLinSplash : MonoBehaviour
{

    private Image theImage;
    private static bool splashTriggered = false;
    // Use this for initialization
    void Start()
    {
        theImage = GetComponent<Image>();

        if (!splashTriggered)
        {
            splashTriggered = true;
            StartCoroutine(ActivateSplash());
        }
        else
        {
            gameObject.SetActive(false);
        }



    }

    private IEnumerator ActivateSplash()
    {
        float lerp = 0;
        while (lerp < 1)
        {
            yield return null;
            theImage.color = Color.Lerp(Color.black, Constants.white, lerp);
            lerp += 0.05f;

        }
        

        lerp = 0;
        while (lerp < 1)
        {

            yield return null;
            lerp += 0.025f;

        }
        lerp = 0;

        while (lerp < 1)
        {
            yield return null;
            theImage.color = Color.Lerp(Constants.white, Color.black, lerp);
            lerp += 0.05f;
        }

        lerp = 0;
        while (lerp < 1)
        {

            yield return null;
            theImage.color = Color.Lerp(Color.black, Constants.transparentBlack, lerp);
            lerp += 0.1f;

        }

        gameObject.SetActive(false);
      
    }
}
