/*
 * Drives the example through Example.Run with the same text commands Main reads, then checks
 * Show's string, the scene name and the scripts reached through Example's static fields. The
 * constructor calls Example.Start, so every fact begins on the menu in a fresh world. The first
 * "click" in most facts leaves the menu for Town.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {
	public JobTests () {
		Example.Start ();
	}

	static string Go (params string[] commands) {		//the example's commands; what the last one shows
		string shown = "";
		foreach (string c in commands)
			shown = Example.Run (c);
		return shown;
	}

	static float X () {
		return Example.player.transform.position.x;
	}

	[Fact]
	public void ClickOnTheLevelWalksThePlayerThere () {
		// Mouse x 474 meets the floor near x=2 ((2*474/800-1)*tan30°*4/3*14 ≈ 1.99), right of the
		// player at 0, so it faces +z.
		Go ("click", "mouse 474 300", "click", "wait 0.1");
		Assert.Equal ("Walk", Example.player.GetComponentInChildren<Animator> ().playing);
		Assert.Equal (1, Example.player.transform.forward.z);
		Go ("wait 1");
		Assert.InRange (X (), 1.9f, 2.1f);
		Assert.Equal ("Idle", Example.player.GetComponentInChildren<Animator> ().playing);
		Go ("mouse 400 300", "click", "wait 0.1");
		Assert.Equal (-1, Example.player.transform.forward.z);
	}

	[Fact]
	public void HoverLightsTheLampUntilTheMouseLeaves () {
		Assert.EndsWith ("lit: Mara", Go ("click", "mouse 585 300"));
		Assert.EndsWith ("lit: Mara", Go ("mouse 300 300"));
		// The lamp is still listed right after the mouse leaves and is gone within five more
		// frames.
		Assert.EndsWith ("lit:", Go ("wait 0.1"));
	}

	[Fact]
	public void TalkOpensThePlateAndPausesTheGame () {
		Assert.EndsWith ("| Mara: \"Hello, stranger.\" [Bye] [Who are you?]", Go ("click", "mouse 585 300", "click", "wait 1.5"));
		Go ("mouse 300 300", "click", "wait 0.5");
		// The floor click while the plate is open leaves the player at Mara's x=5, to three
		// places.
		Assert.Equal (5, X (), 3);
		Assert.True (Example.master.isPaused);
	}

	[Fact]
	public void ReplySetsTheStateAndCloseOnlyCloses () {
		Go ("click", "mouse 585 300", "click", "wait 1.5", "button 2");
		Assert.Equal (1, Example.player.state);
		// Index 0 is Mara because FindObjectsOfType keeps creation order and Town makes her before
		// the door.
		Assert.Equal (1, ((CanHover)Object.FindObjectsOfType (typeof (CanHover)) [0]).dialogueState);		//Mara
		Assert.EndsWith ("| Mara: \"I'm Mara. The yard is through the door.\" [Thanks]", Go ("click", "wait 0.1"));
		Go ("button 1");
		Assert.Equal (1, Example.player.state);
		Assert.False (Example.plate.content.activeSelf);
		Assert.False (Example.master.isPaused);
	}

	[Fact]
	public void ReplyWithChangeSceneMovesHidesAndLoads () {
		// Mouse x 177 hits the door at -6 and 548 hits Carter at 4. Button 2 is the shared leave
		// reply.
		Go ("click", "mouse 177 300", "click", "wait 2", "mouse 548 300", "click", "wait 3", "button 2");
		Assert.Equal ("Ending", SceneManager.sceneName);
		Assert.Equal (0, X ());
		Assert.False (Example.player.gameObject.activeSelf);
	}

	[Fact]
	public void PortalLoadsItsSceneWithThePlayerAtItsPos () {
		Go ("click", "mouse 177 300", "click", "wait 2");
		Assert.Equal ("Yard", SceneManager.sceneName);
		Assert.Equal (-8, X ());
	}

	[Fact]
	public void TimedScreensLoadShowThePlayerAndQuit () {
		Go ("wait 1");
		Assert.Equal ("Menu", SceneManager.sceneName);
		Go ("click");
		Assert.Equal ("Town", SceneManager.sceneName);
		Example.player.gameObject.SetActive (false);
		// This loads Ending directly from Town, and the Frame of the next command performs the
		// load.
		SceneManager.LoadScene ("Ending");
		Go ("click", "wait 2");
		Assert.False (Example.player.gameObject.activeSelf);
		Go ("wait 1.1");
		Assert.True (Example.player.gameObject.activeSelf);
		Assert.True (Application.quitting);
	}

	[Fact]
	public void MasterPlayerAndPlateLastThroughLoadsAndFindTheirParts () {
		Go ("click", "wait 0.1");
		Camera town = Example.master.cam;
		Assert.True (town);
		Assert.Same (Example.plate, Example.player.textPlate);
		Assert.Same (Example.master, Example.plate.master);
		Go ("mouse 177 300", "click", "wait 2");
		// The load destroyed Town's camera, so it now compares false, as Unity's null does.
		Assert.False (town);
		Assert.True (Example.master.cam);
		Assert.Same (Example.plate, Example.player.textPlate);
		Assert.True (Example.plate);
	}
}
