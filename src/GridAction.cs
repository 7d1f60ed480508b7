/*
 * Grid-placed interactive object. On Start it may spawn a blue particle on itself. It then looks
 * up its cell by ObjectGrid through GameplayManager and marks that cell Blocked when its action is
 * OpenClose. ReturnName gives ActionNameFalse while open and ActionNameTrue while closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GridAction : MonoBehaviour {
	public string ActionNameTrue;
	public string ActionNameFalse;
	public EnumAction Action;
	public GameObject ObjectAction;
	public enum EnumAction
	{
		OpenClose,
		Nothing
	};
	[SerializeField]
	private bool SpawnHalo = true;
	public Vector2 ObjectGrid;
	public bool isOpen;

	void Start () 
	{


		if(SpawnHalo)
		{
			Camera.main.GetComponent<GameplayManager>().SpawnParticle(gameObject,"ParticleSpawn2",Color.blue,new Vector3(0,0,0));
		}
		GameObject cell = Camera.main.GetComponent<GameplayManager>().GridTest(ObjectGrid.x,ObjectGrid.y);
		if(Action == EnumAction.OpenClose)
		{
			cell.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Blocked;
		}
	}

	public string ReturnName()
	{
		if(isOpen)
			return ActionNameFalse;
		else
			return ActionNameTrue;

	}

}
