using UnityEngine;

public class MasterScript : MonoBehaviour {
	public Camera cam;
	public Transform player;
	private PlayerScript playerScript;

	public bool isPaused;

	// Use this for initialization
	void Start () {
		playerScript = player.GetComponent<PlayerScript>();
		FindCam ();
	}

	void FindCam(){
		if (cam != null) {
			return;
		}
		Object[] cams = FindObjectsOfType(typeof(Camera));
		foreach (Object c in cams) {
			cam = (Camera)c;
			break;
		}
	}

	void Awake(){
		// MasterScript and the player both persist across scenes, so the player reference stays
		// valid after LoadScene.
		DontDestroyOnLoad(gameObject);					//makes sure this HUD object isn't destroyed if Scene is switched
	}

	public void PauseGame(){
		isPaused = true;
	}

	public void UnpauseGame(){
		isPaused = false;
	}

	void Update () {
		if (cam == null) {
			FindCam ();
		}

		// While a text plate is open, hovering and clicking never reach the world.
		if (isPaused == false) {
			// Only the x of the hit point is used, as the walk target.
			Plane floor = new Plane (Vector3.forward, new Vector3 (0, 0, 4));			//Plane used for 3D depth with 2D objects. 
																						//Change Y axis position to move along Z axis, otherwise just click the level.
			Ray directRay = cam.ScreenPointToRay (Input.mousePosition);					//draws a line through Screen to World space

			float rayDistance;															//finds the coordinate of the line with the plane
			if (floor.Raycast (directRay, out rayDistance)) {
				Vector3 whereToGo = directRay.GetPoint (rayDistance);					//saves that coordinate

				Debug.DrawLine (cam.transform.position, whereToGo, Color.cyan, 0.5f);	//draws an in-editor line, to be removed if not debugging

				RaycastHit hit;

				// The same ray is cast twice, once here for hover and once on click; both need
				// colliders on hoverable objects.
				if (Physics.Raycast (directRay, out hit)) {
					if(hit.collider != null){
						if(hit.collider.gameObject.GetComponent<CanHover>()){
							hit.collider.gameObject.GetComponent<CanHover>().MouseOver();
						}
					}
				}

				// A click on a CanHover interacts, a click on any other collider does nothing, and
				// only a click that hits no collider walks.
				if (Input.GetMouseButtonDown (0)) {											//if the left mouse button is clicked, move the player
					if (Physics.Raycast (directRay, out hit)) {
						if (hit.collider.gameObject.GetComponent<CanHover> ()) {
							playerScript.InteractOrder (hit.collider.transform);
						}
					} else {
						playerScript.MoveOrder (whereToGo.x);
					}
				}

			}
		}
	}
}
