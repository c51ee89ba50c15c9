// The Unity editor's and player's part: builds the game's scenes in code, as a designer would in the editor,
// and runs them frame by frame on the stand-in engine, with the mouse fed from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example {
	public static MasterScript master;
	public static PlayerScript player;
	public static TextPlateScript plate;

	static void Main () {
		Start ();
		string line;
		// Quitting is checked before each read, so once a frame calls Application.Quit the loop
		// ends without waiting for another command.
		while (!Application.quitting && (line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
	}

	public static void Start () {						//a fresh world at the menu
		// The invariant culture makes float.Parse and the "0.00" format use a dot as the decimal
		// separator on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset ();
		master = null; player = null; plate = null;
		SceneManager.scenes ["Menu"] = Menu;
		SceneManager.scenes ["Town"] = Town;
		SceneManager.scenes ["Yard"] = Yard;
		SceneManager.scenes ["Ending"] = Ending;
		// LoadScene only records the name. This Frame finds no scripts to run, and at its end it
		// calls Menu. Menu's scripts get Awake, Start and Update on the next Frame.
		SceneManager.LoadScene ("Menu");
		Engine.Frame ();
	}

	public static string Run (string command) {		//one command, then what the game shows
		// The appended empty entry means w[0] exists even for a blank command, which then matches
		// nothing and just runs one frame.
		string[] w = command.Split (' ', StringSplitOptions.RemoveEmptyEntries).Append ("").ToArray ();
		if (w [0] == "mouse")
			Input.mousePosition = new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0);
		// Engine.Frame clears pressed after the Update pass, so a click is seen only by the single
		// frame run at the end of Run.
		if (w [0] == "click")
			Input.pressed = true;
		// A w[1] of "1" picks button1, and anything else picks button2. Visibility is read before
		// a frame runs, and the click goes through only if the button was shown, so a button
		// command takes two frames.
		if (w [0] == "button" && plate != null) {
			Button b = w [1] == "1" ? plate.button1 : plate.button2;
			bool shown = b.gameObject.activeInHierarchy;	//on the screen when it was clicked
			Engine.Frame ();
			if (shown)
				b.GetComponent<ButtonScript> ().click (0);	//the button's onClick
		}
		// A wait runs seconds / deltaTime frames, rounded: with deltaTime 0.02, "wait 1.5" runs 75
		// frames and "wait 0.1" runs 5. Every other command runs one frame, and the loop stops
		// once the game quits.
		for (int i = w [0] == "wait" ? (int)Math.Round (float.Parse (w [1]) / Time.deltaTime) : 1; i > 0 && !Application.quitting; i--)
			Engine.Frame ();
		return Show ();
	}

	static string Show () {
		string s = SceneManager.sceneName;
		if (player != null)
			s += " | player x=" + player.transform.position.x.ToString ("0.00") + " " + player.GetComponentInChildren<Animator> ().playing
				+ (player.transform.forward.z > 0 ? " right " : " left ") + (player.gameObject.activeSelf ? "shown" : "hidden") + " state " + player.state;
		// FindObjectsOfType skips inactive objects and every lamp starts inactive, so this lists
		// the parent names of only the lamps switched on, as in " lit: Mara".
		s += " | lit:" + string.Concat (UnityEngine.Object.FindObjectsOfType (typeof (Light)).Select (l => " " + ((Light)l).transform.parent.gameObject.name));
		if (plate != null && plate.content.activeSelf)
			s += " | " + plate.nameText.text + " \"" + plate.dialogueText.text + "\" [" + plate.button1.GetComponentInChildren<Text> ().text + "]"
				+ (plate.button2.gameObject.activeSelf ? " [" + plate.button2.GetComponentInChildren<Text> ().text + "]" : "");
		if (Application.quitting)
			s += " | quit";
		return s;
	}

	static void Menu () {
		SceneCamera ();
		Timer (5, "Town").clickToAdvance = true;
	}

	static void Town () {
		SceneCamera ();
		GameObject p = Make ("Player", 0);
		player = p.AddComponent<PlayerScript> ();
		player.movementSpeed = 5;
		Make ("Sprite", 0, p.transform).AddComponent<Animator> ();
		master = Make ("Master", 0).AddComponent<MasterScript> ();
		master.player = p.transform;
		GameObject t = Make ("TextPlate", 0);
		t.AddComponent<dontdestroy> ();
		plate = t.AddComponent<TextPlateScript> ();
		plate.content = Make ("Content", 0, t.transform);
		plate.content.SetActive (false);
		plate.nameText = Make ("Name", 0, plate.content.transform).AddComponent<Text> ();
		plate.dialogueText = Make ("Line", 0, plate.content.transform).AddComponent<Text> ();
		// ReplyButton reads plate.content, so these calls must follow its creation. As children of
		// content, the buttons are hidden whenever it is.
		plate.button1 = ReplyButton ("Button1");
		plate.button2 = ReplyButton ("Button2");
		CanHover mara = Interactable ("Mara", 5);
		mara.canTalk = true;
		mara.dialogueList = new[] {
			Line ("Hello, stranger.", Option ("Bye", 0), Option ("Who are you?", 1)),
			Line ("I'm Mara. The yard is through the door.", Option ("Thanks", 0))
		};
		// The portal's pos is a separate object at x=-8, and the tests find the player there after
		// Yard loads.
		CanHover door = Interactable ("Door", -6);
		door.isPortal = true;
		door.leadsTo = "Yard";
		door.pos = Make ("YardGate", -8).transform;
	}

	static void Yard () {
		SceneCamera ();
		// One reply object is shared by both of Carter's lines, so its scene change, hiding and
		// Cart position at x=0 apply whichever line is showing.
		Reply leave = Option ("Take me away", 2);
		leave.changeScene = true;
		leave.changeSceneTo = "Ending";
		leave.hideChar = true;
		leave.pos = Make ("Cart", 0).transform;
		CanHover carter = Interactable ("Carter", 4);
		carter.canTalk = true;
		carter.dialogueList = new[] {
			Line ("Who let you in?", Option ("Nobody", 0), leave),
			Line ("Mara sent you? Then come along.", Option ("Not yet", 0), leave)
		};
	}

	static void Ending () {
		SceneCamera ();
		CountdownTimer t = Timer (3, "Menu");
		t.enablePlayerAgain = true;
		t.exitOnEnd = true;
	}

	/// <summary>
	/// Every object sits at y=0, z=4, 14 units ahead of the camera at z=-10. Transform has no local
	/// offset, so a child's x is the one passed here.
	/// </summary>
	static GameObject Make (string name, float x, Transform parent = null) {	//an object on the floor plane
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, 0, 4);
		g.transform.parent = parent;
		return g;
	}

	static void SceneCamera () {
		Make ("Camera", 0).AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
	}

	static CountdownTimer Timer (float time, string next) {
		CountdownTimer t = Make ("Timer", 0).AddComponent<CountdownTimer> ();
		t.countdownTime = time;
		t.nextScene = next;
		return t;
	}

	static Button ReplyButton (string name) {
		GameObject b = Make (name, 0, plate.content.transform);
		b.AddComponent<ButtonScript> ();
		Make ("Text", 0, b.transform).AddComponent<Text> ();
		return b.AddComponent<Button> ();
	}

	/// <summary>
	/// A mouse x maps to the floor as the ray's x about 14 units ahead: x=585 gives
	/// (2*585/800-1)*tan30°*800/600*14 ≈ 4.98, inside Mara's box from 4.5 to 5.5.
	/// </summary>
	static CanHover Interactable (string name, float x) {	//a box collider, a lamp on a child
		GameObject g = Make (name, x);
		g.AddComponent<BoxCollider> ().size = new Vector3 (1, 2, 1);
		Make ("Lamp", x, g.transform).AddComponent<Light> ().gameObject.SetActive (false);
		CanHover c = g.AddComponent<CanHover> ();
		c.characterName = name;
		return c;
	}

	static Dialogue Line (string text, params Reply[] replies) {
		return new Dialogue { text = text, replies = replies };
	}

	static Reply Option (string text, int goToId) {
		return new Reply { text = text, goToId = goToId };
	}
}
