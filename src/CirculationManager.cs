/*
 * Drives per-turn level traffic: railway crossings that close and reopen around a train's grid
 * position, and two-group traffic lights that swap on a turn count. Start hands this component to
 * the GameplayManager on the main camera, SetCirculation paints the opening light sprites, and
 * each CallCirculation call advances every crossing and light by one step. Both parts rewrite
 * GridInfo.TileSet on listed cells to Blocked, Grass or Road, and keep their progress in flags and
 * counters stored on the serialized entries themselves.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// One railway crossing; its grid rectangles are compared component-wise and inclusively against
/// the train's Mouvement.Pos.
/// </summary>
[System.Serializable]
public class Circulation_Train
{
	/// <summary>
	/// Set once the warning stage has fired and cleared only in the reopening branch, so the
	/// warning actions run once per pass.
	/// </summary>
	public bool OpenLightWarning = false;
	public bool BlockPath = false;
	public GameObject Train;
	public Animator[] AnimationBlock;
	public GameObject[] SignalLightGameobject;
	public Vector2 OpenLightWarningGrid;
	public Vector2 CloseGateGrid;
	public Vector2 OpenGateGrid;
	public Vector2[] GridToBlock;
	public Vector2[] GridSound;

}
/// <summary>
/// One light pair; LightGroupA true means GroupA shows Lights[1] and GroupB Lights[0], and the
/// reverse when false.
/// </summary>
[System.Serializable]
public class Circulation_Light
{
	public int TurnUntilChange;
	/// <summary>
	/// Turns counted since the last switch, advanced by CallCirculation and reset to 0 when it
	/// reaches TurnUntilChange.
	/// </summary>
	[HideInInspector]
	public int actualTurn;
	public bool LightGroupA;
	public GameObject[] GroupA;
	public GameObject[] GroupB;
	public Vector2[] GridGroupA;
	public Vector2[] GridGroupB;
}
public class Circulation : MonoBehaviour
{

}
public class CirculationManager : MonoBehaviour
{
	/// <summary>
	/// Indexed 0, 1 and 2 below, so at least three sprites must be assigned.
	/// </summary>
	[SerializeField]
	Sprite[] Lights;
	GameplayManager accessGamePlay;

	public List<Circulation_Train> ListTrain = new List<Circulation_Train>();

	public List<Circulation_Light> ListLight = new List<Circulation_Light>();


	void Start()
	{
		// Requires the main camera to carry a GameplayManager; every GridTest call below goes
		// through this reference.
		accessGamePlay = Camera.main.GetComponent<GameplayManager>();
		accessGamePlay.accesCirculation = this;
	}
	public void SetCirculation()
	{
		foreach (Circulation_Light ligt in ListLight)
		{
			foreach (GameObject go in ligt.GroupA)
			{
				go.GetComponent<SpriteRenderer>().sprite = ligt.LightGroupA ? Lights[1] : Lights[0];
			}
			foreach (GameObject go in ligt.GroupB)
			{
				go.GetComponent<SpriteRenderer>().sprite = !ligt.LightGroupA ? Lights[1] : Lights[0];
			}
		}
	}
	public void CallCirculation()
	{
		//Move light and block
		foreach (Circulation_Train train in ListTrain)
		{
			Vector2 TrainGridpos = train.Train.GetComponent<Mouvement>().Pos;
			// Checked before the warning rectangle, so a position inside both takes the
			// gate-closing branch.
			if (TrainGridpos.x >= train.CloseGateGrid.x && TrainGridpos.y >= train.CloseGateGrid.y
			&& TrainGridpos.x <= train.OpenGateGrid.x && TrainGridpos.y <= train.OpenGateGrid.y)
			{
				if (!train.BlockPath)
				{
					foreach (Animator ani in train.AnimationBlock)
					{
						ani.Play("close");
					}
					foreach (Vector2 sound in train.GridSound)
					{
						SoundManager.Play("Train Gate Open", accessGamePlay.GridTest(sound.x, sound.y), 1f);
					}
					train.BlockPath = true;
					foreach (Vector2 trblock in train.GridToBlock)
					{
						GameObject cell = accessGamePlay.GridTest(trblock.x, trblock.y);
						if (cell != null)
						{
							cell.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Blocked;
						}
					}
				}
			}
			else if (TrainGridpos.x >= train.OpenLightWarningGrid.x && TrainGridpos.y >= train.OpenLightWarningGrid.y
			&& TrainGridpos.x <= train.OpenGateGrid.x && TrainGridpos.y <= train.OpenGateGrid.y)
			{
				if (!train.OpenLightWarning)
				{
					foreach (Vector2 sound in train.GridSound)
					{
						SoundManager.Play("Train Light", accessGamePlay.GridTest(sound.x, sound.y), 1f);
					}
					foreach (GameObject go in train.SignalLightGameobject)
					{
						go.GetComponent<MeshRenderer>().materials[1].color = new Color32(255, 156, 156, 255);
					}
					foreach (Vector2 trblock in train.GridToBlock)
					{
						GameObject cell = accessGamePlay.GridTest(trblock.x, trblock.y);
						if (cell != null)
						{
							cell.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Grass;
						}
					}
					train.OpenLightWarning = true;
				}
			}
			else if (train.BlockPath)
			{
				// Reached only outside both rectangles with the gate closed: reopens the
				// animators, plays both sounds, clears both flags, blacks out the signal material
				// and restores the cells to Road.
				foreach (Animator ani in train.AnimationBlock)
				{
					ani.Play("open");
				}
				foreach (Vector2 sound in train.GridSound)
				{
					SoundManager.Play("Train Gate Open", accessGamePlay.GridTest(sound.x, sound.y), 1f);
				}	
				train.BlockPath = false;
				train.OpenLightWarning = false;
				foreach (Vector2 sound in train.GridSound)
				{
					SoundManager.Play("Train Light", accessGamePlay.GridTest(sound.x, sound.y), 0.5f);
				}	
				foreach (GameObject go in train.SignalLightGameobject)
				{
					go.GetComponent<MeshRenderer>().materials[1].color = Color.black;
				}
				foreach (Vector2 trblock in train.GridToBlock)
				{
					GameObject cell = accessGamePlay.GridTest(trblock.x, trblock.y);
					if (cell != null)
					{
						cell.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Road;
					}
				}
			}
		}
		//Move light and block
		foreach (Circulation_Light ligt in ListLight)
		{
			// Example with TurnUntilChange 10: turns 6 to 9 mark the next group early, and turn 10
			// does so too before the switch below resets the count and overwrites those sprites.
			// With TurnUntilChange 4 or less the early stage runs every turn.
			ligt.actualTurn++;
			if (ligt.actualTurn >= ligt.TurnUntilChange - 4)
			{
				// The group about to show Lights[1] gets Lights[2] and its tiles turn Grass ahead
				// of the switch.
				if (ligt.LightGroupA)
				{
					foreach (GameObject go in ligt.GroupB)
					{
						go.GetComponent<SpriteRenderer>().sprite = Lights[2];
					}
					foreach (Vector2 gd in ligt.GridGroupB)
					{
						// Each listed position must resolve to a cell, since the GridTest result
						// is used here without a null check.
						GridInfo cell = accessGamePlay.GridTest(gd.x, gd.y).GetComponent<GridInfo>();
						cell.TileSet = GridInfo.EnumTileset.Grass;
					}
				}
				else
				{
					foreach (GameObject go in ligt.GroupA)
					{
						go.GetComponent<SpriteRenderer>().sprite = Lights[2];
					}
					foreach (Vector2 gd in ligt.GridGroupA)
					{
						GridInfo cell = accessGamePlay.GridTest(gd.x, gd.y).GetComponent<GridInfo>();
						cell.TileSet = GridInfo.EnumTileset.Grass;
					}
				}
			}
			if (ligt.actualTurn >= ligt.TurnUntilChange)
			{
				//Enter here when the light switch, (turn count reset and inverse light)
				ligt.actualTurn = 0;
				if (ligt.LightGroupA)
				{
					ligt.LightGroupA = false;
				}
				else
				{
					ligt.LightGroupA = true;
				}
				//What happen when the light switch
				foreach (GameObject go in ligt.GroupB)
				{
					go.GetComponent<SpriteRenderer>().sprite = !ligt.LightGroupA ? Lights[1] : Lights[0];
				}
				foreach (GameObject go in ligt.GroupA)
				{
					go.GetComponent<SpriteRenderer>().sprite = ligt.LightGroupA ? Lights[1] : Lights[0];
				}
				foreach (Vector2 gd in ligt.GridGroupB)
				{
					GridInfo cell = accessGamePlay.GridTest(gd.x, gd.y).GetComponent<GridInfo>();
					// Tiles of the group now showing Lights[1] turn Grass, so cars stop there;
					// the other group's tiles go back to Road.
					cell.TileSet = !ligt.LightGroupA ? GridInfo.EnumTileset.Grass : GridInfo.EnumTileset.Road;
				}
				foreach (Vector2 gd in ligt.GridGroupA)
				{
					GridInfo cell = accessGamePlay.GridTest(gd.x, gd.y).GetComponent<GridInfo>();
					cell.TileSet = ligt.LightGroupA ? GridInfo.EnumTileset.Grass : GridInfo.EnumTileset.Road;
				}
			}
		}
	}
}
