/*
 * Tags an object with a mood-affecting type, gas or fire.
 */
using UnityEngine;

public class GridAffectMood : MonoBehaviour {

	public EnumGridAffectMood Type;
	public enum EnumGridAffectMood
	{
		Gaz,
		Fire
	};

}
