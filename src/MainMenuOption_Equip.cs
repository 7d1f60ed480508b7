using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Outfit options of the main menu: the free colours every save owns.
/// </summary>
public class MainMenuOption_Equip : MonoBehaviour {

	[SerializeField] Player_Script accesPlayer;

	/// <summary>
	/// Adds the first colour of each palette to the owned lists and the save, once each.
	/// </summary>
	public void FreeSkins()
	{
		AddOnce(accesPlayer.Skin, "Skin", MathE.Skin_Color[0]);
		AddOnce(accesPlayer.Hair, "Hair", MathE.Hair_Color[0]);
		AddOnce(accesPlayer.Shirt, "Shirt", MathE.Shirt_Color[0]);
		AddOnce(accesPlayer.Pant, "Pant", MathE.Pant_Color[0]);
	}

	/// <summary>
	/// Makes the free colours the current look and saves it.
	/// </summary>
	public void EquipFreeSkins()
	{
		PlayerPrefs.SetString("Equip_Skin_Current", MathE.ColorToCode(MathE.Skin_Color[0]));
		PlayerPrefs.SetString("Equip_Hair_Current", MathE.ColorToCode(MathE.Hair_Color[0]));
		PlayerPrefs.SetString("Equip_Shirt_Current", MathE.ColorToCode(MathE.Shirt_Color[0]));
		PlayerPrefs.SetString("Equip_Pant_Current", MathE.ColorToCode(MathE.Pant_Color[0]));
		PlayerPrefs.Save();
	}

	static void AddOnce(List<string> owned, string kind, Color32 color)
	{
		string item = kind + "_" + MathE.ColorToCode(color);
		if (owned.Contains(item))
			return;
		owned.Add(item);
		PlayerPrefs.SetString("Equip_" + kind + "_" + (owned.Count - 1), item);
		PlayerPrefs.SetInt("Equip_" + kind + "_Count", owned.Count);
	}
}
