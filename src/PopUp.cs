/*
 * Serializable holder pairing a UI animation object with a text and a name.
 */
using UnityEngine;

[System.Serializable]
public class PopUp {
	public GameObject UI_Animation;
	public string Text;
	public string name;

	public PopUp()
	{}
}
