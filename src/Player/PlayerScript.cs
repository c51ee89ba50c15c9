using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// The unit is world units per second, since the step is multiplied by Time.deltaTime.
	/// </summary>
	public float movementSpeed;								//controls movement

	public TextPlateScript textPlate;

	private float target;									//holds the X value the guy is supposed to move to
	private Transform interactTarget;						//hold the "interactable" object information if applicable

	private bool isMoving;									//triggers the movement alg
	private bool isInteracting;								//triggers interaction with target (if applicable)

	private Transform myTransform;

	private Animator animator;

	public int state;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		animator = GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// This takes the first TextPlateScript found; Update retries every frame while it is still
	/// null.
	/// </summary>
	void FindTextPlate(){
		if (textPlate != null) {
			return;
		}
		Object[] tps = FindObjectsOfType(typeof(TextPlateScript));
		foreach (Object o in tps) {
			textPlate = (TextPlateScript)o;
			break;
		}
	}

	void Awake(){
		DontDestroyOnLoad(gameObject);					//makes sure this HUD object isn't destroyed if Scene is switched
	}

	public void MoveOrder(float x){						//function used to call the movement algorithm externally -I get north/south orders for walking from it
		target = x;
		isMoving = true;
		// A plain walk clears the target, so any pending interaction is skipped even if
		// isInteracting is still set.
		interactTarget = null;
	}

	public void InteractOrder(Transform it){			//function used to call movement + interaction externally -I get the interactable object from it too
		MoveOrder (it.position.x);
		// This must come after MoveOrder, because MoveOrder clears interactTarget.
		interactTarget = it;
		isInteracting = true;
	}

	// Update is called once per frame
	void Update () {
		if (textPlate == null) {
			FindTextPlate ();
		}

		if (isMoving) {
			animator.Play ("Walk");
		} else {
			animator.Play ("Idle");
		}

		if (isInteracting && interactTarget != null) {
			// Arrival is a window of 0.10 either side of the target x. Because this check runs
			// before the movement block with the same window, the interaction fires before that
			// block clears isInteracting.
			if (target + 0.10f > myTransform.position.x) {			//if the target.X < player.X < target.X, interact [not very precise, could be exploited for interaction]
				if (target - 0.10f < myTransform.position.x) {
					// Every interact target needs a CanHover, since GetComponent is not
					// null-checked.
					if (interactTarget.GetComponent<CanHover>().canTalk) {
						textPlate.ShowTextPlate(interactTarget.GetComponent<CanHover>());
					}
					else if(interactTarget.GetComponent<CanHover>().isPortal){
						SceneManager.LoadScene (interactTarget.GetComponent<CanHover> ().leadsTo);
						// pos is read right after the load is requested, and this object persists,
						// so the position carries into the new scene.
						myTransform.position = interactTarget.GetComponent<CanHover>().pos.position;
					}
					isMoving = false;
					isInteracting = false;
				}
			}
		} 

		if (isMoving) {								//movement algorithm. may be overwritten if interacting, since player won't move then
			if (target + 0.10f < myTransform.position.x) {
				// Turning forward to -Z or +Z turns the model to face the walk direction.
				myTransform.forward = new Vector3 (0, 0, -1);
				myTransform.position -= new Vector3 (movementSpeed * Time.deltaTime, 0, 0);
			} else if (target - 0.10f > myTransform.position.x) {
				myTransform.forward = new Vector3 (0, 0, 1);
				myTransform.position += new Vector3 (movementSpeed * Time.deltaTime, 0, 0);
			}
			else {									//if it's close enough to the target, go back to idle
				isMoving = false;
				isInteracting = false;
			}
		}
	}
}
