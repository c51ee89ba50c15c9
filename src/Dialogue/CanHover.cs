using UnityEngine;

public class CanHover : MonoBehaviour {
	private Light hoverLamp;
	public string characterName;

	public Transform pos;

	public bool canTalk;
	public bool isPortal;
	public string leadsTo = string.Empty;

	public Dialogue[] dialogueList = new Dialogue[2];		//dialogues are held here
	public int dialogueState;								//state determines which dialogue set is used, can change
				
	private float hoverCountdown;

	//Developer's job to make sure the size of the dialogueList array and the replies array don't exceed 
	//the number of states and their dialogues

	// Use this for initialization
	void Start () {
		// This needs a Light on a child object; MouseOver assumes it was found.
		hoverLamp = GetComponentInChildren<Light> ();		//find the lamp glowing around him
	}
	
	public void MouseOver() {
		hoverLamp.gameObject.SetActive(true);							//if the lamp is off, this makes it on when the mouse hovers over him
		// This stays above zero only while MouseOver keeps being called every frame, so the lamp
		// goes off about 0.1 s after the cursor leaves.
		hoverCountdown = 0.1f;											//countdown for deactivating the light works
	}

	// Update is called once per frame
	void Update () {
		if (hoverCountdown > 0) {
			hoverCountdown -= Time.deltaTime;							//and here
		} else {
			if(hoverLamp != null)
				hoverLamp.gameObject.SetActive(false);					//if it reaches 0, the light is turned off
		}
	}
}
