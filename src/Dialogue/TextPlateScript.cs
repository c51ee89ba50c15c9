using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TextPlateScript : MonoBehaviour {

	public MasterScript master;

	public Text nameText;
	public Text dialogueText;

	public Button button1;
	public Button button2;

	public GameObject content;

	private CanHover currentCharacter;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// This takes the first MasterScript found. If there is none, master stays null and Update
	/// retries every frame.
	/// </summary>
	void FindMaster(){
		if (master != null) {
			return;
		}
		Object[] ms = FindObjectsOfType(typeof(MasterScript));
		foreach (Object o in ms) {
			master = (MasterScript)o;
			break;
		}
	}

	public void ShowTextPlate(CanHover ch) {
		currentCharacter = ch;								//sets the current Character to the one that triggered this

		// The index is the player's state, not this character's dialogueState, so dialogueList
		// needs an entry for every state the player can reach.
		int state = master.player.GetComponent<PlayerScript> ().state;			//gets the current state from the Player
		
		nameText.text = ch.characterName + ":";				//input the speaking character's name
		dialogueText.text = ch.dialogueList [state].text;	//then what they have to say
		
		// Only the label is set here; button 1's ButtonScript keeps its Inspector values.
		button1.GetComponentInChildren<Text>().text = ch.dialogueList [state].replies [0].text;			//puts the text of the
		//first reply. (since you can always close)
		
		if (ch.dialogueList [state].replies.Length > 1) {									//if there's an optional second
			button2.gameObject.SetActive (true);											//turn on button 2
			
			button2.GetComponentInChildren<Text>().text = ch.dialogueList[state].replies[1].text;		//add it's text
			button2.GetComponent<ButtonScript>().goToState = ch.dialogueList[state].replies[1].goToId;//and the potential goToState
			
			button2.GetComponent<ButtonScript>().changeScene = ch.dialogueList[state].replies[1].changeScene;
			button2.GetComponent<ButtonScript>().changeToScene = ch.dialogueList[state].replies[1].changeSceneTo;
			button2.GetComponent<ButtonScript>().hideChar = ch.dialogueList[state].replies[1].hideChar;
			button2.GetComponent<ButtonScript>().pos = ch.dialogueList[state].replies[1].pos;
			
		} else {
			button2.gameObject.SetActive(false);											//if not, just turn it off
		}
		
		content.SetActive (true);															//turn on the content
		master.PauseGame ();																//pause the game so the player doesn't keep moving to something seen in dialogue
	}
	
	public void CloseTextPlate(int goToState, bool changeScene, string changeToScene, bool hideChar, Transform pos) {	//all this stuff is passed from a button
		// goToState 0 just closes: no state changes, and currentCharacter stays set.
		if (goToState != 0) {																//then, unless it's the one that just closes
			currentCharacter.dialogueState = goToState;										//it changes the dialogue state
			master.player.GetComponent<PlayerScript> ().state = goToState;					//on both the player and the "speaker" character
			currentCharacter = null;														//then deselects
		}

		content.SetActive (false);															//next, it turns the content off

		master.UnpauseGame ();																//unpauses the game

		if (changeScene) {
			// pos must be set whenever changeScene is true. The player survives the load through
			// DontDestroyOnLoad, so the new position carries into the next scene.
			master.player.position = pos.position;											//if character is moved anywhere, it happens here
			if(hideChar){																	//if he should disappear
				master.player.gameObject.SetActive(false);									//that happens here
			}
			SceneManager.LoadScene(changeToScene);											//lastly, the scene transition happens if it should
		}
	}

	// Update is called once per frame
	void Update () {
		if (master == null) {
			FindMaster();
		}
	}
}
