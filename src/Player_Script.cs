/*
 * Holds the player's owned and worn cosmetics, stored in PlayerPrefs. Awake loads each owned list
 * from a count key plus indexed keys, grants free skins in the main menu, and reads the worn
 * colours and accessory names. It then rebuilds the hat and glasses and recolours the avatar.
 * UpdateStyle and EquipCurrent both end by writing the worn gear back through SaveGear.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player_Script : MonoBehaviour {

	public List<GameObject> ListCollectable = new List<GameObject>();
	public int Mood; //percentage

	//Equip List

	[SerializeField] GameObject Avatar;
	public Transform NullHat, NullGlass;

	//current style :
	public Color32 currentSkin;
	public Color32 currentHair;
	public Color32 currenShirt;
	public Color32 currentPant;
	public string currentHat = string.Empty, currentGlasses = string.Empty;

	[SerializeField] MainMenuOption_Equip accesEquip;


	public List<string> Skin = new List<string>();
	public List<string> Hair = new List<string>();
	public List<string> Shirt = new List<string>();
	public List<string> Pant = new List<string>();
	public List<string> Hat = new List<string>();
	public List<string> Glass = new List<string>();


	static Dictionary<string, int> me;

	

	void Awake () { 
		//Load All Equip
		int Equip_Skin_Count = PlayerPrefs.GetInt("Equip_Skin_Count");
		int Equip_Hair_Count = PlayerPrefs.GetInt("Equip_Hair_Count");
		int Equip_Shirt_Count = PlayerPrefs.GetInt("Equip_Shirt_Count");
		int Equip_Pant_Count = PlayerPrefs.GetInt("Equip_Pant_Count");
		int Equip_Hat_Count = PlayerPrefs.GetInt("Equip_Hat_Count");
		int Equip_Glass_Count = PlayerPrefs.GetInt("Equip_Glass_Count");

		// Each list is read from Equip_<part>_0 up to count-1; Equip_Hat_Count 2 reads Equip_Hat_0
		// and Equip_Hat_1. A missing count key reads as 0 and leaves the list empty.
		for (int i = 0; i < Equip_Skin_Count; i++) {
			Skin.Add (PlayerPrefs.GetString ("Equip_Skin_" + i.ToString ()));
		}
		for (int i = 0; i < Equip_Hair_Count; i++) {
			Hair.Add (PlayerPrefs.GetString ("Equip_Hair_" + i.ToString ()));
		}
		for (int i = 0; i < Equip_Shirt_Count; i++) {
			Shirt.Add (PlayerPrefs.GetString ("Equip_Shirt_" + i.ToString ()));
		}
		for (int i = 0; i < Equip_Pant_Count; i++) {
			Pant.Add (PlayerPrefs.GetString ("Equip_Pant_" + i.ToString ()));
		}
		for (int i = 0; i < Equip_Hat_Count; i++) {
			Hat.Add (PlayerPrefs.GetString ("Equip_Hat_" + i.ToString ()));
		}
		for (int i = 0; i < Equip_Glass_Count; i++) {
			Glass.Add (PlayerPrefs.GetString ("Equip_Glass_" + i.ToString ()));
		}

		// Runs only when the main camera carries a MainMenu. Free skins are also equipped when no
		// skin or hair is owned yet.
		if (Camera.main.GetComponent<MainMenu>() != null) {
			accesEquip.FreeSkins();
			if (Equip_Skin_Count == 0 && Equip_Hair_Count == 0) {
				accesEquip.EquipFreeSkins();
			}
		}

		//Equip Current :

	
		currentSkin = MathE.CodeToColor(PlayerPrefs.GetString("Equip_Skin_Current"));
		currentHair = MathE.CodeToColor(PlayerPrefs.GetString("Equip_Hair_Current"));
		currenShirt = MathE.CodeToColor(PlayerPrefs.GetString("Equip_Shirt_Current"));
		currentPant = MathE.CodeToColor(PlayerPrefs.GetString("Equip_Pant_Current"));

		currentHat = PlayerPrefs.GetString("Equip_Hat_Current");
		currentGlasses = PlayerPrefs.GetString("Equip_Glass_Current");

		// Accessories are rebuilt before UpdateStyle, which saves all six current values.
		EquipCurrent ("Hat");
		EquipCurrent ("Glass");
		UpdateStyle();



	}

	public void SaveGear () {
		PlayerPrefs.SetString("Equip_Skin_Current", MathE.ColorToCode(currentSkin));
		PlayerPrefs.SetString("Equip_Hair_Current", MathE.ColorToCode(currentHair));
		PlayerPrefs.SetString("Equip_Shirt_Current", MathE.ColorToCode(currenShirt));
		PlayerPrefs.SetString("Equip_Pant_Current", MathE.ColorToCode(currentPant));
		PlayerPrefs.SetString("Equip_Hat_Current", currentHat);
		PlayerPrefs.SetString("Equip_Glass_Current", currentGlasses);
	}

	public void UpdateStyle () {
		// Material slots are 1 skin, 0 hair, 3 shirt and 4 pant, and slot 2 is left unchanged. The
		// renderer therefore needs at least five materials.
		Material[] materials = Avatar.GetComponent<SkinnedMeshRenderer>().materials;

		materials[1].color = currentSkin;
		materials[0].color = currentHair;
		materials[3].color = currenShirt;
		materials[4].color = currentPant;

		SaveGear();
	}

	/// <summary>
	/// piece must be "Hat" or "Glass"; any other value, or an empty saved name, returns without
	/// touching the avatar. "None" only removes the current accessory. Other names load the prefab
	/// Equip/&lt;piece&gt;/&lt;name&gt; from Resources and attach it at the anchor's origin with
	/// zero local rotation.
	/// </summary>
	public void EquipCurrent (string piece) {
		string currentEquip = string.Empty;
		Transform TransformParent = null;

		switch (piece) {
			
		case "Hat":	
			currentEquip = this.currentHat;
			TransformParent = NullHat;
			break;
		case "Glass":
			currentEquip = this.currentGlasses;
			TransformParent = NullGlass;
			break;
		default:
			break;
		}

		if (currentEquip == string.Empty) {
			return;
		}

		// The anchor's first child is taken as the worn accessory and destroyed before any
		// replacement.
		if (TransformParent.childCount != 0) {
			Destroy (TransformParent.GetChild (0).gameObject);
		}

		if (currentEquip == "None") {

			currentEquip = string.Empty;
			return;
		}
		GameObject equiped = Instantiate (Resources.Load<GameObject> ("Equip/" + piece + "/" + currentEquip), TransformParent.transform.position, Quaternion.identity);

		equiped.transform.SetParent (TransformParent.transform, true);
		equiped.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		equiped.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

		SaveGear ();

	}


}
