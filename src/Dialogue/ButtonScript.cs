using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour {
	public int goToState;

	public bool changeScene;
	public string changeToScene;
	public bool hideChar;
	public Transform pos;

	private TextPlateScript tps;

	// Use this for initialization
	void Start () {
		tps = GetComponentInParent<TextPlateScript> ();
	}
	
	/// <summary>
	/// The gts argument is not used; the state sent is the goToState field that TextPlateScript
	/// copies in.
	/// </summary>
	public void click(int gts) {
		tps.CloseTextPlate (goToState, changeScene, changeToScene, hideChar, pos);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
