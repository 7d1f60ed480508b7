/*
 * Per-cell grid data: the cell's position, tile type, end-goal and stop flags, pathfinding scores
 * and parents, and a GridLight cached on Start.
 */
using UnityEngine;

public class GridInfo : MonoBehaviour {

	public Vector2 GridPosition;
	public bool EndGoal;
	public EnumTileset TileSet;
	public GridLight accesLight;
	//PathFinding
	public GameObject OnTheGrid;

	public enum EnumTileset
	{
		Grass,
		Road,
		CrossLine,
		Blocked,
		SideWalk,
	}

	//Gestion des stops
	public bool isAStop = false;

	//PathFinding
	public int G;
	public int H;
	public int F;
	public GameObject parent;

	//PathFinding Test
	public GameObject parentMove;

	void Start () 
	{
		accesLight = GetComponent<GridLight>();
	}
}
