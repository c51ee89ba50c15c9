/*
 * Inspector-editable dialogue data, where each Dialogue holds one spoken line and its Reply
 * options.
 */
using UnityEngine;
using System;

[Serializable]
public class Reply {
	public string text = "Close";
	/// <summary>
	/// A nonzero value becomes the new dialogue state when this reply closes the plate, and zero
	/// just closes it.
	/// </summary>
	public int goToId;

	public bool changeScene;
	public string changeSceneTo;
	public bool hideChar;
	public Transform pos;
	public bool openNext;
}

[Serializable]
public class Dialogue {
	public string text;
	public Reply[] replies = new Reply[1];
}
