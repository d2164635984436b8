/*
 * Sets a 30 fps frame target, a screen sleep timeout and landscape-only auto-rotation when the
 * object wakes.
 */
using UnityEngine;
public class GameConfig : MonoBehaviour {
	void Awake()
	{
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = 600;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

	}
}
