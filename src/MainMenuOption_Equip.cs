using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Outfit options of the main menu: the free colours every save owns.
/// </summary>
public class MainMenuOption_Equip : MonoBehaviour {

	[SerializeField] Player_Script accesPlayer;

	/// <summary>
	/// Adds the first colour of each palette to the owned lists, once each.
	/// </summary>
	public void FreeSkins()
	{
		AddOnce(accesPlayer.Skin, "Skin_" + MathE.ColorToCode(MathE.Skin_Color[0]));
		AddOnce(accesPlayer.Hair, "Hair_" + MathE.ColorToCode(MathE.Hair_Color[0]));
		AddOnce(accesPlayer.Shirt, "Shirt_" + MathE.ColorToCode(MathE.Shirt_Color[0]));
		AddOnce(accesPlayer.Pant, "Pant_" + MathE.ColorToCode(MathE.Pant_Color[0]));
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

	static void AddOnce(List<string> owned, string item)
	{
		if (!owned.Contains(item))
			owned.Add(item);
	}
}
