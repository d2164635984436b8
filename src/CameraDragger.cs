using UnityEngine;

/// <summary>
/// Player 2 starts at the right edge of the map; a drag moves the real camera only through the
/// phantom camera's position.
/// </summary>
public class CameraDragger : MonoBehaviour {

	public Transform theCamera;
	public Transform thePhantomCamera;
	private Camera cameraComponent;
	
	private Vector3 initialMousePosition;
	private Vector3 currentMousePosition;
	private Vector3 initialCameraPosition;
	private Vector3 currentCameraPosition;
	private float currentCameraPositionX;
	
	void Start () {
		cameraComponent = theCamera.GetComponent<Camera>();
		initialCameraPosition = theCamera.position;
		currentCameraPosition = theCamera.position;
		
		// Only player 2 starts at maxCameraX; player 1 keeps the camera where the scene placed it.
		if(!GameBehaviour.instance.player1){
			currentCameraPosition = new Vector3(Constants.maxCameraX, theCamera.position.y, theCamera.position.z);
			thePhantomCamera.position = new Vector3(Mathf.RoundToInt(currentCameraPosition.x), currentCameraPosition.y, currentCameraPosition.z);
			theCamera.position = thePhantomCamera.position;
		}
	}
	
	void Update () {
		// if we go directly to a GameBehaviour, camerapositions aren't set at any point, resulting in a non-moving camera
		// setting the pos here to the correct one fixes that problem
		if(!GameSceneLoader.Instance.getGameInProgress() && !GameBehaviour.instance.player1){
			// Map constants must be set before maxCameraX is read, or player 2 would use the
			// previous or default map width.
			Constants.SetMapConstants(GameSceneLoader.Instance.FieldSize);
			currentCameraPosition = new Vector3(Constants.maxCameraX, theCamera.position.y, theCamera.position.z);
			thePhantomCamera.position = new Vector3(Mathf.RoundToInt(currentCameraPosition.x), currentCameraPosition.y, currentCameraPosition.z);
		}
		// The real camera eases toward the phantom's x: DragCamera reads the mouse through the real camera, so
		// a camera that jumped there would swing a held drag back and forth; a tenth of the way a frame settles.
		theCamera.position = new Vector3(Mathf.Lerp(theCamera.position.x, thePhantomCamera.position.x, 0.1f), theCamera.position.y, theCamera.position.z);
	}
	
	void OnGUI() {
		// No write happens until a drag has moved the camera away from where the last touch began.
		if (initialCameraPosition != currentCameraPosition) {
			// X is rounded to whole units to keep pixel-perfect rendering, since one unit is one
			// pixel.
			thePhantomCamera.position = new Vector3(Mathf.RoundToInt(currentCameraPosition.x), currentCameraPosition.y, currentCameraPosition.z);
		}
	}
	
	// Input.mousePosition ist die Mausposition im Pixel koordinaten, cameraComponent.ScreenToWorldPoint(Input.mousePosition) changiert die Pixel Koordinaten in die der Kamera(Vektor3 mit x,y und z)
	public void SetInitialTouch () {
		initialMousePosition = cameraComponent.ScreenToWorldPoint(Input.mousePosition);
		initialCameraPosition = theCamera.position;
	}
	
	public void DragCamera () {
		currentMousePosition = cameraComponent.ScreenToWorldPoint(Input.mousePosition);
		// The finger's world delta is doubled, so a 10-unit swipe left moves the camera 20 units
		// right, clamped to the map's camera range.
		currentCameraPositionX = Mathf.Clamp(initialCameraPosition.x + (initialMousePosition.x - currentMousePosition.x)*2, Constants.minCameraX, Constants.maxCameraX);
		currentCameraPosition = new Vector3(currentCameraPositionX, initialCameraPosition.y, initialCameraPosition.z);
	}
	
}
