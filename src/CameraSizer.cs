using UnityEngine;

/// <summary>
/// This class resizes the cameras attached to this object so that you will never see more or less of the cameras joint rect than you
/// specify. The "zoom" field allows you to ratio the size as you please (a zoom of 2 will show twice as much on-screen, a zoom of 1
/// eaquals a normal cameras view). It can handle both portrait and landscape sizing as well.
/// </summary>
public class CameraSizer : MonoBehaviour 
{
	public static CameraSizer instance;					// Singleton
	public Camera[] cameras;							// Cameras of which the FieldOfView will be changed
	public Vector2 minSizeLandscape;					// Minimum size allowed when in landscape mode
	public Vector2 maxSizeLandscape;					// Maximum size allowed when in landscape mode
	public Vector2 minSizePortrait;						// Minimum size allowed when in portrait mode
	public Vector2 maxSizePortrait;						// Maximum size allowed when in portrait mode
	public Vector2 testSize = new Vector2(640, 960);	// Screen size used in the editor
	public float scale = 1f;							// Scales the result of the resizing. 0.5 is half the size, 2 is double, etc
	
	private float _zoom = 1f;                           // Zoom to make objects bigger (1.12=already as large, because of sidebar)
	
	private int prevScreenHeight;						// Internally used variable to compare screen heights
	private int prevScreenWidth;						// Internal variable to compare screen widths
	private float orthoSize;							// The orthoSize calculated based on the current resolution
	
	
	/// <summary>
	/// Zoom applied to the ortho size; setting it resizes all cameras right away
	/// </summary>
	public float zoom
	{
		get { return _zoom; }
		set
		{
			_zoom = value;
			// Uses the orthoSize cached by the last SizeCameras call, so changing zoom does not
			// recompute the fit for the screen.
			for (int i = 0; i < cameras.Length; i++) cameras[i].orthographicSize = orthoSize * zoom;
		}
	}
	
	
	/// <summary>
	/// Draw the min and max rects in scene view and the resulting rect in red
	/// </summary>
	void OnDrawGizmos ()
	{
		// A green channel of 8 is clamped to 1 on display, so both portrait rects draw in the same
		// green.
		DrawRect(minSizePortrait, new Color(0f, 8f, 0f, 1f));
		DrawRect(maxSizePortrait, new Color(0f, 1f, 0f, 1f));
		DrawRect(FindSize(), Color.red);
	}
	
	
	/// <summary>
	/// Convenience function for drawing a rect in the Gizmos
	/// </summary>
	void DrawRect (Vector2 size, Color c)
	{
		Gizmos.color = c;
		size /= 2f;
		
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, -size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(-size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
	}
	
	
	/// <summary>
	/// Pick which min and max sets to adjust from.
	/// </summary>
	Vector2 FindSize ()
	{
		Vector2 screenSize = (Application.isPlaying) ? new Vector2(Screen.width, Screen.height) : testSize;
		// A square screen counts as landscape.
		return (screenSize.x < screenSize.y) ? FindSize(minSizePortrait, maxSizePortrait) : FindSize(minSizeLandscape, maxSizeLandscape);
	}

	
	/// <summary>
	/// Do the math for getting the screen dimensions based on the min, max and current screen sizes.
	/// Can technically be used to resize objects based on their min and max sizes.
	/// </summary>
	Vector2 FindSize (Vector2 min, Vector2 max)
	{
		Vector2 screenSize = (Application.isPlaying) ? new Vector2(Screen.width, Screen.height) : testSize;

		// Start at min height with the screen's aspect, e.g. 640x960 screen with min 320x480 gives
		// 320x480; widen to min.x if that is too narrow.
		Vector2 minScreenSize = new Vector2(screenSize.x * (min.y / screenSize.y), min.y);
		if (minScreenSize.x < min.x) minScreenSize = new Vector2(min.x, screenSize.y * (min.x / screenSize.x));
		
		Vector2 match = minScreenSize;
		// When the screen is taller than the minimum, halve the scale factor until the screen fits
		// inside max, keeping power-of-two pixel ratios.
		if (match.y < screenSize.y)
		{
			float factor = 1;
			while(true)
			{
				match.x = screenSize.x * factor;
				match.y = screenSize.y * factor;
				
				// Never terminates if max has a zero or negative component, since halving never
				// reaches it.
				if (match.x > max.x || match.y > max.y)
				{
					factor /= 2;
				}
				else
				{
					// If halving overshoots below min, fall back to the aspect-correct minimum
					// size.
					if (match.x < min.x || match.y < min.y)
					{
						match = minScreenSize;
						break;
					}
					break;
				}
			}
		}
		else if (match.y > screenSize.y)
		{
			float factor = 1;
			while(true)
			{
				match.x = screenSize.x * factor;
				match.y = screenSize.y * factor;
				
				if (match.x < min.x || match.y < min.y)
				{
					// Never terminates if the screen size is zero, since doubling zero never
					// reaches min.
					factor *= 2;
				}
				else
				{
					if (match.x > max.x || match.y > max.y)
					{
						match = minScreenSize;
						break;
					}
					break;
				}
			}
		}
		return match;
	}

	
	/// <summary>
	/// On Awake load the screen dimensions and resize all the cameras
	/// </summary>
	void Awake ()
	{ 
		// The last CameraSizer to wake becomes the instance.
		instance = this;
		SizeCameras();
		prevScreenWidth = Screen.width;
		prevScreenHeight = Screen.height;
	}

	/// <summary>
	/// Set the camera's ortho size to the proper screen height ratio.
	/// </summary>
	void SizeCameras ()
	{
		Vector2 match = FindSize();
		// Ortho size is half the visible height, so a 480-tall match gives 240 before scale and
		// zoom.
		orthoSize = (match.y/2) * scale;
		for (int i = 0; i < cameras.Length; i++) cameras[i].orthographicSize = orthoSize * zoom; // orthoSize to get pixel perfect scaling
	}


	/// <summary>
	/// Update the ortho size if the screen dimensions change and update prevScreenHeight
	/// </summary>
	void Update ()
	{
		// Check to see if the screen height changed
		if (prevScreenWidth != Screen.width || prevScreenHeight != Screen.height)
		{
			SizeCameras();
			prevScreenWidth = Screen.width;
			prevScreenHeight = Screen.height;
		}
	}
}
