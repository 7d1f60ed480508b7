/*
 * Moves a rival one grid cell per CallAI along parent links toward the goal, with regular rest
 * turns. Start runs a best-first search from the map's EndGoal that stops on reaching
 * StartPosRival. Each linked cell's parent therefore points one step closer to the goal, and
 * ListMovement records that chain. When a step is refused, the rival sidesteps and searches again
 * to its new cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rival_AI : MonoBehaviour {

	Mouvement accesMov;
	GameplayManager accesGamePlay;

	public Vector2 Destination;

	Vector2 startPos;
	Vector2 endingPos;
	public List<GridInfo> ListMovement = new List<GridInfo>();


	/// <summary>
	/// When set, Road tiles are left out of the search.
	/// </summary>
	public bool noRoad;

	int BreakForXTurns;
	int BreakEachXTurns;
	int turnCPT;
	int BreakCPT;
	public bool breakMode;

	/// <summary>
	/// Sets rest length and rest interval, in CallAI calls. If the interval is left at 0, turnCPT
	/// never equals it and no rest happens.
	/// </summary>
	public void SetFatness (int _bturns, int _bEachturns){
		BreakForXTurns = _bturns;
		BreakEachXTurns = _bEachturns;
	}


	void Start () {
		accesMov = this.gameObject.GetComponent<Mouvement>();
		accesGamePlay = Camera.main.GetComponent<GameplayManager>();

		endingPos = accesGamePlay.accesMapGrid.StartPosRival;
		startPos = accesGamePlay.accesMapGrid.EndGoal;


		StartPathFinder();
		accesGamePlay.SetMaxValue();

	}
	void OnEnable (){
		//If already moving then start animation.
		if (Camera.main.GetComponent<GameplayManager>().accesMouvementPlayer.isMoving)
		{
			this.gameObject.GetComponent<Animator>().Play("StartRun");
		}
	}

	/// <summary>
	/// With interval 5 and length 3: calls 1 to 4 move, call 5 starts the rest, call 6 waits, call
	/// 7 plays BreakStop, and call 8 resumes and moves in the same call.
	/// </summary>
	public void CallAI () { //Call by game manager
		//Breaking management
		if (breakMode == false) {
			turnCPT++;
			if (turnCPT == BreakEachXTurns) {
				breakMode = true;
				turnCPT = 0;
				SoundManager.Play("Breathless", this.gameObject);
				this.gameObject.GetComponent<Animator>().Play("Break");
				return;
			}
		} else {
			BreakCPT++;
			if (BreakCPT == BreakForXTurns-1){
				this.gameObject.GetComponent<Animator>().Play("BreakStop");
				return;
			}else if (BreakCPT == BreakForXTurns) {
				this.gameObject.GetComponent<Animator>().Play("StartRun");
				breakMode = false;
				BreakCPT = 0;
			}else{
				return;
			}
		}

		// A cell with no parent, such as the goal, leaves the rival in place.
		if (accesGamePlay.GridTest(accesMov.Pos.x,accesMov.Pos.y).GetComponent<GridInfo>().parent != null) {
			bool refused = accesMov.MoveTo(accesGamePlay.GridTest(accesMov.Pos.x,accesMov.Pos.y).GetComponent<GridInfo>().parent.transform, true);
			// MoveTo returns true when the step is refused: the rival then steps to a random open
			// neighbour and re-searches from its new cell.
			if (refused) {
				List<GridInfo> FreeGrid = findNeighbour(accesGamePlay.GridTest(accesMov.Pos.x,accesMov.Pos.y).GetComponent<GridInfo>());
				// Picks a random open neighbour of the current cell, then aims the search at the
				// resulting position.
				accesMov.MoveTo(FreeGrid[Random.Range(0, FreeGrid.Count)].transform, true);
				endingPos = accesMov.Pos;
				StartPathFinder();
			} else {
				// ListMovement begins with the cell the rival stood on, so dropping index 0 keeps
				// it in step.
				ListMovement.RemoveAt(0);
			}
		}	
	}
	/// <summary>
	/// Closed cells keep their link; open ones take the most recently expanded cell as parent. The
	/// search ends without changes when the open list empties or the expanded cell has no usable
	/// neighbours.
	/// </summary>
	void StartPathFinder () {
		List<GridInfo> listOpen = new List<GridInfo>();
		List<GridInfo> listClose = new List<GridInfo>();
		
		
		GridInfo current = accesGamePlay.GridTest(startPos.x, startPos.y).GetComponent<GridInfo>();
		listOpen.Add(current);
		AjustGHF(current);
		
		bool endReach = false;
		
		while (!endReach) {
			//LOWEST F = Current
			GridInfo LowestF = LowestFFunc (listOpen);
			if (LowestF == null) {
				//No Path Availble 
				return;
			}
			
			listOpen.Remove (LowestF);
			listClose.Add (LowestF);
			
			
			if (LowestF.GridPosition.x == endingPos.x) {
				if (LowestF.GridPosition.y == endingPos.y) {
					//Conclusion
					endReach = true;
					UpdateListMovement();
					return;
				}
			}
			
			List<GridInfo> listOfNeighbour = findNeighbour (LowestF);
			if (listOfNeighbour.Count == 0) {
				break;
			}
			
			foreach (GridInfo grid in listOfNeighbour) { 
				if (listClose.Contains(grid) || grid == null) {
				} else {
					if (noRoad == true && grid.TileSet == GridInfo.EnumTileset.Road) {
						continue;
					}
					if (grid.TileSet == GridInfo.EnumTileset.Blocked) {
						continue;
					}
					grid.parent = LowestF.gameObject;
					
					if (!listOpen.Contains(grid)) {
						AjustGHF(grid);
						listOpen.Add(grid);
					} 
				}
			}
			
		}
	}

	/// <summary>
	/// Walks from endingPos through parent links. The first cell is always added, and the walk
	/// stops at a cell with no parent or one holding this rival, neither of which is added.
	/// </summary>
	void UpdateListMovement () {
		ListMovement.Clear();
		GridInfo pathFind = accesGamePlay.GridTest(endingPos.x, endingPos.y).GetComponent<GridInfo>();
		while (true) {
			ListMovement.Add(pathFind);
			pathFind = pathFind.parent.GetComponent<GridInfo>();
			if (pathFind.parent == null || pathFind.OnTheGrid == this.gameObject) {
				Debug.Log(ListMovement.Count);
				break;
			}
		}
	}

	//dev tools for debug
	void Update() {
		// Same walk as UpdateListMovement, run on key E, colouring each linked cell yellow; it
		// appends to ListMovement without clearing it.
		if (Input.GetKeyDown(KeyCode.E)) {
			GridInfo pathFind = accesGamePlay.GridTest(endingPos.x, endingPos.y).GetComponent<GridInfo>();
			while (true) {
				ListMovement.Add(pathFind);
				pathFind = pathFind.parent.GetComponent<GridInfo>();
				pathFind.GetComponent<SpriteRenderer>().color = Color.yellow;
				if (pathFind.parent == null || pathFind.OnTheGrid == this.gameObject) {
					Debug.Log(ListMovement.Count);
					break;
				}
				
			}
		}
		
	}

	
	GridInfo LowestFFunc (List<GridInfo> listOpen) {
		if (listOpen.Count == 0) { return null; }
		
		GridInfo current = listOpen[0];
		foreach (GridInfo grid in listOpen) {
			if (grid.F < current.F) {
				current = grid;
			}
		}
		
		return current;
	}
	List<GridInfo> findNeighbour (GridInfo current) {
		List<GridInfo> listOfNeighbour = new List<GridInfo>();
		
		List<Vector2> PossiblePos = new List<Vector2>() { 
			new Vector2(current.GridPosition.x + 1, current.GridPosition.y),
			new Vector2(current.GridPosition.x - 1, current.GridPosition.y),
			new Vector2(current.GridPosition.x, current.GridPosition.y + 1),
			new Vector2(current.GridPosition.x, current.GridPosition.y - 1),
		};
		
		foreach (Vector2 pos in PossiblePos) {
			GameObject grid = accesGamePlay.GridTest(pos.x, pos.y);
			if (grid != null) {
				if (noRoad == true && grid.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.Road) {
					continue;
				}
				
				if (grid.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.Blocked) {
					continue;
				}
				
				listOfNeighbour.Add (grid.GetComponent<GridInfo>());
			}
		}
		
		return listOfNeighbour;
	}
	
	void AjustGHF (GridInfo grid) {
		// G and H are Manhattan distances to startPos and endingPos; F is their sum.
		grid.G = (int)(Mathf.Abs(startPos.x - grid.GridPosition.x) + Mathf.Abs(startPos.y - grid.GridPosition.y));
		grid.H = (int)(Mathf.Abs(endingPos.x - grid.GridPosition.x) + Mathf.Abs(endingPos.y - grid.GridPosition.y));
		grid.F = grid.G + grid.H;
	}
}
