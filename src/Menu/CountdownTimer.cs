using UnityEngine;
using UnityEngine.SceneManagement;

public class CountdownTimer : MonoBehaviour {

	public float countdownTime;							//counts down to 0
	public string nextScene;							//name of Scene to move on to
	public bool clickToAdvance;
	public bool enablePlayerAgain;
	public bool exitOnEnd;

	public MasterScript m;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Zeroing the time makes the end branch below run in this same frame.
		if(clickToAdvance && Input.GetMouseButtonDown(0)){
			countdownTime = 0;
		}
		if (countdownTime > 0) {
			countdownTime -= Time.deltaTime;
		}
		if (countdownTime <= 0) {
			if(enablePlayerAgain){
				// This re-enables the player hidden by a reply's hideChar, through the first
				// MasterScript found.
				Object[] ms = FindObjectsOfType(typeof(MasterScript));
				foreach (Object o in ms) {
					m = (MasterScript)o;
					m.player.gameObject.SetActive(true);
					break;
				}
			}
			// In the editor Quit does nothing, so nextScene still loads.
			if(exitOnEnd){
				Application.Quit();
			}
			SceneManager.LoadScene(nextScene);				//moves on to next level
		}
	}
}
