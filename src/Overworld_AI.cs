/*
 * Moves a non-player grid agent one cell per action. On Start it adds itself to the
 * GameplayManager's Overworld_AI list and initialises its Mouvement. CallAI counts calls and,
 * every ActionEach_x_Turn calls, runs the routine chosen by MouvementType: waypoint patrol, random
 * walk, or a step toward the player. Vision checks the cells ahead of a patrol before it steps,
 * and can also penalise the player. Every move goes through Mouvement.MoveTo using cells from
 * GameplayManager's grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class Overworld_AI : MonoBehaviour {

	//Access
	GameplayManager accesGamePlay;
	Mouvement accesMov;

	public enum EnumMouvement {
		LinearPatrol,
		FreeNoRoad,
		Follow,
		Free,
	};
	public enum EnumType {
		Car,
		Human,
		Animal,
		UFO,
		Truck,
		Train,
		Drone,
	};


	//Config
	int actionCount;
	/// <summary>
	/// Number of CallAI calls per action; with 3 the agent acts on the 3rd, 6th and 9th call.
	/// </summary>
	[SerializeField] int ActionEach_x_Turn = 1;
	public EnumMouvement MouvementType;
	public List<Vector2> ListLinearMove = new List<Vector2>();
	public EnumType Type;
	/// <summary>
	/// When set, the agent jumps to the last waypoint instead of walking there, on the step that
	/// would land it on the second-to-last one.
	/// </summary>
	[SerializeField]	bool teleportAtEnd;
	/// <summary>
	/// Extra CallAI calls skipped after such a jump.
	/// </summary>
	[SerializeField]	int sleepTurn;
	int LinearIndex;

	public bool isACop;


	void Start () {
		accesGamePlay = Camera.main.GetComponent<GameplayManager>();
		accesGamePlay.Overworld_AI.Add(this.gameObject);

		accesMov = this.GetComponent<Mouvement>();
		accesMov.init();

	}
	

	public void CallAI () {
		actionCount++;

		if ( actionCount == ActionEach_x_Turn) {
			switch (MouvementType) {
			case EnumMouvement.LinearPatrol :
				LinearMove();
				break;
			case EnumMouvement.FreeNoRoad :
			case EnumMouvement.Free :
				Free ();
				break;
			case EnumMouvement.Follow :
				Follow ();
				break;
			}
			// Subtracting instead of zeroing keeps the negative offset that LinearMove may set.
			// For example, ActionEach_x_Turn 1 and sleepTurn 3 give 1-3-1 = -3, so the next action
			// comes 4 calls later.
			actionCount = actionCount - ActionEach_x_Turn;
		}
	}

	void LinearMove () {
		
		// Vision scans 3 cells ahead; UFO and Drone types move whatever it reports.
		bool goto_Move = Vision(2);

		if (Type == EnumType.UFO || Type == EnumType.Drone) {
			goto_Move = true;
		}
		
		Transform grid = null;
		// Steps one cell toward the current waypoint, closing the x gap before the y gap. Any
		// exception here, such as an empty waypoint list or an index outside Grid, ends the turn
		// with no move.
		try{
			if (accesMov.Pos.x > ListLinearMove[LinearIndex].x) {
				grid = accesGamePlay.Grid[(int)accesMov.Pos.x - 1, (int)accesMov.Pos.y].transform;
			} else if (accesMov.Pos.x < ListLinearMove[LinearIndex].x) {
				grid = accesGamePlay.Grid[(int)accesMov.Pos.x + 1, (int)accesMov.Pos.y].transform;
			} else if (accesMov.Pos.y < ListLinearMove[LinearIndex].y) {
				grid = accesGamePlay.Grid[(int)accesMov.Pos.x, (int)accesMov.Pos.y + 1].transform;
			} else if (accesMov.Pos.y > ListLinearMove[LinearIndex].y) {
				grid = accesGamePlay.Grid[(int)accesMov.Pos.x, (int)accesMov.Pos.y - 1].transform;
			}
		} catch {
			return;
		}

		bool nextLoop = false;

		// grid stays null only when the agent already stands on the waypoint. That case, like a
		// step that would land on it, moves on to the next waypoint.
		if (grid == null) {
			nextLoop = true;
			Debug.Log ("bug ici");
		} else if (grid.GetComponent<GridInfo>().GridPosition.x == ListLinearMove[LinearIndex].x) {
			if (grid.GetComponent<GridInfo>().GridPosition.y == ListLinearMove[LinearIndex].y) {
				nextLoop = true;
			} 
		}

		if (nextLoop && goto_Move) {
			LinearIndex++;

			// Wraps to the first waypoint after the last. Otherwise, if the new index is the last
			// and teleportAtEnd is set, the agent is placed straight on that cell, the index
			// restarts at 0, and grid is cleared so the normal step is skipped. With 3 waypoints,
			// the step onto waypoint 1 becomes a jump to waypoint 2.
			if (LinearIndex >= ListLinearMove.Count) {
				LinearIndex = 0;
			} else if (LinearIndex == ListLinearMove.Count - 1 && teleportAtEnd){
				GameObject offscreenGrid = Camera.main.GetComponent<GameplayManager>().Grid[(int)ListLinearMove[LinearIndex].x, (int)ListLinearMove[LinearIndex].y];

				this.transform.position = offscreenGrid.transform.position;
				accesMov.MoveTo(offscreenGrid.transform, false);
				LinearIndex = 0;
				grid = null;
				Debug.Log (offscreenGrid);
				if (sleepTurn > 0) {
					// Drives actionCount negative so the next sleepTurn calls produce no action.
					actionCount = actionCount - sleepTurn;
				}
			}
		}

		if (grid != null && goto_Move) {
			// Cars step only onto tiles that are neither Grass nor SideWalk; otherwise they wait
			// this turn.
			if (Type == EnumType.Car) {
				if (grid.GetComponent<GridInfo>().TileSet != GridInfo.EnumTileset.Grass && grid.GetComponent<GridInfo>().TileSet != GridInfo.EnumTileset.SideWalk) {
					accesMov.MoveTo (grid, true);
				} 
			} else {
				accesMov.MoveTo(grid, true);
			}
		}


	}

	void Free () {

		// Collects the four orthogonal neighbours; null results from GridTest are dropped below.
		List<GameObject> GridPossible = new List<GameObject>();
		GridPossible.Add(accesGamePlay.GridTest(accesMov.Pos.x + 1, accesMov.Pos.y));
		GridPossible.Add(accesGamePlay.GridTest(accesMov.Pos.x - 1, accesMov.Pos.y));
		GridPossible.Add(accesGamePlay.GridTest(accesMov.Pos.x, accesMov.Pos.y + 1));
		GridPossible.Add(accesGamePlay.GridTest(accesMov.Pos.x, accesMov.Pos.y - 1));



		List<GameObject> GridAllowed = new List<GameObject>();

		foreach (GameObject gridTest in GridPossible) {
			if (gridTest != null) {
				// Free accepts any existing cell; FreeNoRoad keeps only Grass, CrossLine and
				// SideWalk.
				if (MouvementType == EnumMouvement.Free) {
					GridAllowed.Add(gridTest);
				} else if (gridTest.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.Grass ||
				           gridTest.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.CrossLine ||
				           gridTest.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.SideWalk) {

					GridAllowed.Add(gridTest);
				}

			}
		}

		if (GridAllowed.Count == 0) {
			return;
		}

		// Random.Range with int bounds excludes the max, so each allowed cell is equally likely.
		GameObject randomGrid = GridAllowed[Random.Range(0, GridAllowed.Count)];
		accesMov.MoveTo(randomGrid.transform, true);

	}
		


	/// <summary>
	/// Offers at most one x step and one y step toward the player and picks one at random. For
	/// example, agent at (3,4) and player at (5,2) give (4,4) and (3,3). On the player's cell
	/// nothing is offered and the agent stays.
	/// </summary>
	void Follow () {

		List<GameObject> GridPossible = new List<GameObject>();
		//trie X
		if (accesGamePlay.accesMouvementPlayer.Pos.x > accesMov.Pos.x) {
			//Go x + 1
			GameObject testGrid = accesGamePlay.GridTest(accesMov.Pos.x + 1, accesMov.Pos.y);
			if (testGrid != null) {
				GridPossible.Add(testGrid);
			}
		} else if (accesGamePlay.accesMouvementPlayer.Pos.x < accesMov.Pos.x) {
			GameObject testGrid = accesGamePlay.GridTest(accesMov.Pos.x - 1, accesMov.Pos.y);
			if (testGrid != null) {
				GridPossible.Add(testGrid);
			}
		}

		if (accesGamePlay.accesMouvementPlayer.Pos.y > accesMov.Pos.y) {
			GameObject testGrid = accesGamePlay.GridTest(accesMov.Pos.x, accesMov.Pos.y + 1);
			if (testGrid != null) {
				GridPossible.Add(testGrid);
			}
		} else if (accesGamePlay.accesMouvementPlayer.Pos.y < accesMov.Pos.y) {
			GameObject testGrid = accesGamePlay.GridTest(accesMov.Pos.x, accesMov.Pos.y - 1);
			if (testGrid != null) {
				GridPossible.Add(testGrid);
			}
		} 

		if (GridPossible.Count > 0) {
			GameObject randomGrid = GridPossible[Random.Range(0, GridPossible.Count)];
			accesMov.MoveTo(randomGrid.transform, true);
		}




	}

	/// <summary>
	/// Only LinearPatrol agents look; every other type gets true. The scan covers cells 1 to
	/// visionRange+1 in the facing direction, nearest first, with Up meaning decreasing y. Off-grid
	/// cells are skipped.
	/// </summary>
	bool Vision (int visionRange) {
		bool goToMove = true;

		List<GridInfo> grid = new List<GridInfo>();
		if (MouvementType == EnumMouvement.LinearPatrol) {
			for (int i = 1; i <= (visionRange + 1); i++) {
				GameObject newOne = null;
				switch (accesMov.Direction) {
				case Mouvement.EnumDirection.Up: 
					newOne = accesGamePlay.GridTest (accesMov.Pos.x, accesMov.Pos.y - i);
					break;
				case Mouvement.EnumDirection.Down: 
					newOne = accesGamePlay.GridTest (accesMov.Pos.x, accesMov.Pos.y + i);
					break;
				case Mouvement.EnumDirection.Left: 
					newOne = accesGamePlay.GridTest (accesMov.Pos.x - i, accesMov.Pos.y);
					break;
				case Mouvement.EnumDirection.Right: 
					newOne = accesGamePlay.GridTest (accesMov.Pos.x + i, accesMov.Pos.y);
					break;
				default:
					break;
				}

				if (newOne != null) {
					grid.Add (newOne.GetComponent<GridInfo>());
				} 
			}

			// Turns false at the first Grass, SideWalk or CrossLine tile and stays false, so a
			// player beyond it does not set off the car.
			bool RoadCheck = true;
			for (int i = 0; i < grid.Count; i++) {
				GridInfo cell = grid [i];
				if (cell.TileSet == GridInfo.EnumTileset.Grass || cell.TileSet == GridInfo.EnumTileset.SideWalk || cell.TileSet == GridInfo.EnumTileset.CrossLine) {
					RoadCheck = false;
				}

				if (cell.OnTheGrid != null) {
					// A car that sees the player on a Road cell with only road between them honks,
					// cuts mood by 10 and interrupts the player. A cop car also triggers defeat.
					if (cell.OnTheGrid.tag == "Player" && cell.TileSet == GridInfo.EnumTileset.Road) {

						if (Type == EnumType.Car && RoadCheck == true) {
							SoundManager.Play("Beep", this.gameObject);
							accesGamePlay.ChangeMood(-10);
							accesGamePlay.InteruptMove(1);
							accesGamePlay.StressEffect();
							accesGamePlay.FlashScreen(new Color32(255, 100, 100, 100));

							if (this.isACop) {
								AchivementManager.Busted();
								Debug.Log ("BUSTED");
								accesGamePlay.Defeat(this.gameObject);
							}
						}
					}


					// An occupied cell whose tile is not Road, SideWalk or CrossLine stops the
					// patrol this turn; an occupied road cell does not.
					if (cell.TileSet != GridInfo.EnumTileset.Road && cell.TileSet != GridInfo.EnumTileset.SideWalk && cell.TileSet != GridInfo.EnumTileset.CrossLine) {
						goToMove = false;
					}
				}
			}



		}
return goToMove;

	}



}
