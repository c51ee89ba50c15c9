using UnityEngine;

public class dontdestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void Awake(){
		// This keeps the object alive across SceneManager.LoadScene calls.
		DontDestroyOnLoad (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
