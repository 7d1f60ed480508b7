/*
 * Builds a level grid from a bitmap. ButtonGenerate adds MapGrid and CirculationManager to the map
 * root and samples one pixel per cell. It creates a cell prefab wherever the colour is not an
 * obstacle and sets its tile type from the Road, Sidewalk and CrossLine colours. Cells go into
 * both MapGrid.Grid and GameplayManager.Grid. Spawn objects are then placed on named markers.
 * Finally the size, start, goal and cell holder are copied onto MapGrid and the generate button is
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridManager : MonoBehaviour {

	[SerializeField] private Vector2 GridSize;
	[SerializeField] private Vector2 StartPosPlayer;
	[SerializeField] private Vector2 EndGoal;
	GameplayManager accesGameplayManager;
	[SerializeField] private GameObject GridCasePrefab;
	[SerializeField] private Transform PLACE_MAP_HERE;
	public List<SpawnObject> ListToSpawn = new List<SpawnObject>();
	//Generation of the map with bitmap texture
	[SerializeField] private GameObject ButtonCreateGrid;
	[SerializeField] private Sprite textureBase;
	[SerializeField] private Color32 Road;
	[SerializeField] private Color32 Sidewalk;
	[SerializeField] private Color32 CrossLine;
	[SerializeField] private Color32[] Obstacles; //noir etc

	public void ButtonGenerate()
	{
		//initialize script on the manager dude!
		GameObject StocktheMap = PLACE_MAP_HERE.gameObject;
		StocktheMap.AddComponent<MapGrid>();

		accesGameplayManager = Camera.main.GetComponent<GameplayManager>();
		// Start positions past the grid are clamped to its last row or column.
		if(StartPosPlayer.x > GridSize.x - 1)
			StartPosPlayer.x = GridSize.x - 1;
		
		if(StartPosPlayer.y > GridSize.y - 1)
			StartPosPlayer.y = GridSize.y - 1;

		StocktheMap.AddComponent<CirculationManager> ();

		// Both arrays have one slot per cell, and slots for obstacle cells stay null.
		StocktheMap.GetComponent<MapGrid>().Grid = new GameObject[(int)GridSize.x,(int)GridSize.y];
		accesGameplayManager.Grid = new GameObject[(int)GridSize.x,(int)GridSize.y];

		//Stock directory AKA void gameObject that will hold the empty map
		GameObject empty = new GameObject ();
		// The empty object is copied and then destroyed, so only the copy remains, parented under
		// PLACE_MAP_HERE at local z 0.01.
		GameObject NullGrid = Instantiate (empty,PLACE_MAP_HERE.transform.position,Quaternion.identity);
		DestroyImmediate (empty);
		NullGrid.transform.SetParent (PLACE_MAP_HERE,false);
		NullGrid.transform.localScale = new Vector3 (1, 1, 1);
		NullGrid.name = "GridNull";
		NullGrid.transform.localPosition = new Vector3 (0, 0, .01f);
		Debug.Log (NullGrid);

		#region CasePrefab
		//Spawn de la grille en snappant sur les endroits neccesaires
		float stepX = textureBase.texture.width / GridSize.x;
		float stepY = textureBase.texture.height / GridSize.y;
		for(int i=0;i<(int)GridSize.x;i++)
		{
			for(int c=0;c<(int)GridSize.y;c++)
			{
				// X is mirrored, so cell 0 reads the right-most column. Each cell is sampled at its
				// centre.
				Color pixel = textureBase.texture.GetPixel((int)(((int)GridSize.x-i-1) * stepX + stepX / 2), (int)(c* stepY + stepY / 2));

				// Converts the 0–1 float channels to bytes for comparison with the Color32
				// settings. ApproxColor ignores alpha.
				Color32 transformed = new Color32((byte)(pixel.r * 255), (byte)(pixel.g * 255), (byte)(pixel.b * 255),255);
				bool blocked = false;
				// If any obstacle colour lies within ApproxColor's tolerance of 10 per channel,
				// the cell gets no object and both grid slots stay null.
				foreach(Color32 o in Obstacles)
				{
					if(MapReader.ApproxColor(transformed,o))
					{
						blocked = true;
						break;
					}
				}
				if(!blocked)
				{
					// With worldPositionStays false, each cell sits at local (i, c) under the
					// holder, one unit apart.
					Vector3 pos = new Vector3(i,c,0);
					//Instanciate et mis en place de la grille
					GameObject GridCase = Instantiate(GridCasePrefab,pos,Quaternion.identity);
					GridCase.transform.SetParent(NullGrid.transform,false);
					GridCase.name = "x:"+i+"/y:"+c;
					// The first child shows the coordinates as "i-c". MapGrid.Awake later destroys
					// that child.
					GridCase.transform.GetChild(0).GetComponent<TextMesh>().text = i+"-"+c;
					accesGameplayManager.Grid[i,c] = GridCase;
					StocktheMap.GetComponent<MapGrid>().Grid[i,c] = GridCase;
					GridCase.GetComponent<GridInfo>().GridPosition = new Vector2(i,c);
					// GridLight disables itself in Awake, so it is switched back on here for each
					// new cell.
					if(!GridCase.GetComponent<GridLight>().enabled)
						GridCase.GetComponent<GridLight>().enabled = true;
					//Color Tileset
					if(MapReader.ApproxColor(transformed,Road))
						GridCase.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Road;
					
					else if(MapReader.ApproxColor(transformed,Sidewalk))
						GridCase.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.SideWalk;
					else if(MapReader.ApproxColor(transformed,CrossLine))
						GridCase.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.CrossLine;

					
				}
			}
		}
		#endregion
	
		//Spawn Object
		foreach(SpawnObject spawnObject in ListToSpawn)
		{
			// Each DragParent child whose name contains ID_name gets its own copy of ObjectInst at
			// the child's position and rotation. The copy is parented to that child and named
			// after the prefab.
			foreach(Transform marker in spawnObject.DragParent.transform)
			{
				if(marker.name.Contains(spawnObject.ID_name))
				{
					GameObject desiredObject = Instantiate(spawnObject.ObjectInst,marker.position,marker.rotation);
					desiredObject.transform.SetParent(marker,true);
					desiredObject.name = spawnObject.ObjectInst.name;

				}
			}
		}


		// These values are copied so MapGrid.Awake can rebuild Grid from GridNull's children
		// without this builder.
		StocktheMap.GetComponent<MapGrid>().GridSize = GridSize;
		StocktheMap.GetComponent<MapGrid>().StartPosPlayer = StartPosPlayer;
		StocktheMap.GetComponent<MapGrid>().EndGoal = EndGoal;
		StocktheMap.GetComponent<MapGrid>().GridNull = NullGrid;
		ButtonCreateGrid.SetActive(false);

	}
}
