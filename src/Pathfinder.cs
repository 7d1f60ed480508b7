/*
 * Finds a four-neighbour route between two grid positions on the GameplayManager attached to this
 * object, skipping Blocked tiles. StartPathFinder runs a best-first search that leaves parentMove
 * links on cells. It then walks those links back from the end and reverses them into a
 * start-to-end list of Transforms. Start must have run before the first search.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pathfinder : MonoBehaviour {

	private GameplayManager accesGamePlay;
	
	void Start () {
		accesGamePlay = this.GetComponent<GameplayManager>();
	}

	public List<Transform> StartPathFinder (Vector2 startingPos, Vector2 endingPos) {
		List<Transform> Path = new List<Transform>();
		// The walk-back follows parentMove links, so an earlier search's links go first.
		foreach (GameObject grid in accesGamePlay.Grid) {
			if (grid != null) {
				grid.GetComponent<GridInfo>().parentMove = null;
			}
		}

		List<GridInfo> listOpen = new List<GridInfo>();
		List<GridInfo> listClose = new List<GridInfo>();


		GridInfo current = accesGamePlay.GridTest(startingPos.x, startingPos.y).GetComponent<GridInfo>();
		listOpen.Add(current);
		// G and H are plain Manhattan distances to start and end, not summed step costs. A cell at
		// (2,3) with start (0,0) and end (4,4) gets G 5, H 3, F 8.
		AjustGHF(current, startingPos, endingPos);



		int securityBreak = 0;
		bool endReach = false;


		while (!endReach) {
			//Security
			securityBreak++;
			// After 50 expansions the search gives up and returns an empty list.
			if (securityBreak >= 50) { return new List<Transform>(); }

			//LOWEST F = Current
			GridInfo LowestF = LowestFFunc (listOpen);
			if (LowestF == null) {
				//No Path Availble 
				break;
			}

			listOpen.Remove (LowestF);
			listClose.Add (LowestF);


			if (LowestF.GridPosition.x == endingPos.x) {
				if (LowestF.GridPosition.y == endingPos.y) {
					//Conclusion
					endReach = true;
					break;
				}
			}

			List<GridInfo> listOfNeighbour = findNeighbour (LowestF);
			if (listOfNeighbour.Count == 0) {
				Debug.Log ("blocked");
				break;
			}

			foreach (GridInfo grid in listOfNeighbour) { 
				if (listClose.Contains(grid) || grid == null) {
				} else {
					// Each neighbour that is not closed is relinked to the cell just expanded,
					// even if it was already open.
					grid.parentMove = LowestF.gameObject;

					if (!listOpen.Contains(grid)) {
						AjustGHF(grid, startingPos, endingPos);
						listOpen.Add(grid);
					} 
				}
			}
		}



		// If the end cell never got a link, or is the start cell, the first parentMove dereference
		// throws and the catch returns an empty list.
		try {
			GridInfo pathFind = accesGamePlay.GridTest(endingPos.x, endingPos.y).GetComponent<GridInfo>();
			int securePath = 0;
			while (true) {
				// The walk begins at the end cell's parent and stops on a cell with no link, which
				// the reset leaves on the start cell. So neither the end nor the start cell is
				// added.
				pathFind = pathFind.parentMove.GetComponent<GridInfo>();
				if (pathFind.parentMove == null) {
					break;
				}

				securePath++;
				if (securePath >= 100) {
					Debug.Log ("ERROR");
					break;
				}

				Path.Add (pathFind.transform);

			}

			List<Transform> newPath = new List<Transform>();
			// Reversing gives start-to-end order; Contains drops repeated transforms.
			for (int i = Path.Count - 1; i >= 0; i--) {
				if (!newPath.Contains(Path [i])) {
					newPath.Add (Path[i]);
				}
			}

			return newPath;

		} catch {
			return new List<Transform>();
		}
	}

	GridInfo LowestFFunc (List<GridInfo> listOpen) {
		if (listOpen.Count == 0) { return null; }

		GridInfo current = listOpen[0];
		foreach (GridInfo grid in listOpen) {
			// Strict less-than keeps the earliest-added cell when F values tie.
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
				if (grid.GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.Blocked) {
					continue;
				}

				listOfNeighbour.Add (grid.GetComponent<GridInfo>());

			}
		}

		return listOfNeighbour;
	}

	void AjustGHF (GridInfo grid, Vector2 startingPos, Vector2 endingPos) {
		grid.G = (int)(Mathf.Abs(startingPos.x - grid.GridPosition.x) + Mathf.Abs(startingPos.y - grid.GridPosition.y));
		grid.H = (int)(Mathf.Abs(endingPos.x - grid.GridPosition.x) + Mathf.Abs(endingPos.y - grid.GridPosition.y));
		grid.F = grid.G + grid.H;
	}



}
