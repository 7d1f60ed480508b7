using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main menu on the menu's camera: picks the town and the language, and starts a level.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Every LangString of the menu registers its object here.
	public List<GameObject> ListTraduction = new List<GameObject>();
	public int towncpt;
	// Set while the car icon drives to a town; IconMove clears it on arrival.
	public bool carIsMovingCantClickOnTown;

	[SerializeField] IconMove CarIcon;
	[SerializeField] Transform[] TownMarkers;

	public void SelectTown(int town)
	{
		if (carIsMovingCantClickOnTown)
			return;
		towncpt = town;
		carIsMovingCantClickOnTown = true;
		CarIcon.MoveTo(TownMarkers[town]);
		Translate();
	}

	/// <summary>
	/// 0 English, 1 French.
	/// </summary>
	public void SetLanguage(int id)
	{
		Language.LanguageID = id;
		Translate();
	}

	public void PlayLevel(int level)
	{
		Application.LoadLevel("Town" + (towncpt + 1) + "_Level" + level);
	}

	void Translate()
	{
		foreach (GameObject text in ListTraduction)
			text.GetComponent<LangString>().Activate();
	}
}
