using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level's manager on the main camera: holds the grid, plans the player's route from taps and
/// runs the turns of the player, the agents, the rival and the circulation.
/// </summary>
public class GameplayManager : MonoBehaviour {

	[HideInInspector] public GameObject[,] Grid;
	[HideInInspector] public MapGrid accesMapGrid;
	[HideInInspector] public CirculationManager accesCirculation;
	public Player_Script accesPlayer;
	public Mouvement accesMouvementPlayer;
	public GameObject EndGoalObject;
	public Light DirectionalLight;
	public GameObject UI_Ingame;
	// Each Overworld_AI registers its object here to get its turn.
	public List<GameObject> Overworld_AI = new List<GameObject>();
	// The player's queued cells, walked one a turn.
	public List<Transform> ListMovePlayer = new List<Transform>();
	public int Turn;

	[SerializeField] Rival_AI Rival;
	[SerializeField] Slider RivalBar;
	[SerializeField] Image FlashImage;
	[SerializeField] Text ActionLabel;
	[SerializeField] Victory VictoryScreen;
	[SerializeField] GameObject DefeatScreen;

	Vector2 cursor;
	bool walking;
	bool ended;

	/// <summary>
	/// The cell, or null outside the grid.
	/// </summary>
	public GameObject GridTest(float x, float y)
	{
		if (x < 0 || y < 0 || x >= Grid.GetLength(0) || y >= Grid.GetLength(1))
			return null;
		return Grid[(int)x, (int)y];
	}

	public void ResetCursorPos()
	{
		cursor = accesMouvementPlayer.Pos;
	}

	/// <summary>
	/// A tap on a cell: an action grid next to the player toggles, any other cell queues the route
	/// from the cursor to it.
	/// </summary>
	public void TapGrid(GameObject cell)
	{
		Vector2 target = cell.GetComponent<GridInfo>().GridPosition;
		foreach (GridAction action in FindObjectsOfType<GridAction>())
		{
			if (action.Action == GridAction.EnumAction.OpenClose && action.ObjectGrid == target && Distance(target, accesMouvementPlayer.Pos) == 1)
			{
				action.isOpen = !action.isOpen;
				cell.GetComponent<GridInfo>().TileSet = action.isOpen ? GridInfo.EnumTileset.Grass : GridInfo.EnumTileset.Blocked;
				ActionLabel.text = action.ReturnName();
				return;
			}
		}

		List<Transform> route = GetComponent<Pathfinder>().StartPathFinder(cursor, target);
		// The route holds the cells between, so a neighbour comes back empty too.
		bool neighbour = Distance(cursor, target) == 1 && cell.GetComponent<GridInfo>().TileSet != GridInfo.EnumTileset.Blocked;
		if (route.Count == 0 && !neighbour)
			return;
		route.Add(cell.transform);
		foreach (Transform t in route)
		{
			ListMovePlayer.Add(t);
			GridLight light = t.GetComponent<GridLight>();
			light.enabled = true;
			light.FadeInGrid();
		}
		cursor = target;
	}

	static float Distance(Vector2 a, Vector2 b)
	{
		return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
	}

	/// <summary>
	/// The play button: the player walks the queue, one cell a turn.
	/// </summary>
	public void Go()
	{
		if (Turn == 0 && accesCirculation != null)
			accesCirculation.SetCirculation();
		walking = true;
	}

	/// <summary>
	/// The player stops: the rest of the route is dropped and its cells fade.
	/// </summary>
	public void WaitButton()
	{
		foreach (Transform t in ListMovePlayer)
			Fade(t);
		ListMovePlayer.Clear();
		ResetCursorPos();
	}

	static void Fade(Transform cell)
	{
		GridLight light = cell.GetComponent<GridLight>();
		light.enabled = true;
		light.FadeGrid();
	}

	void Update()
	{
		if (!walking || ended || Moving())
			return;
		if (ListMovePlayer.Count == 0)
		{
			walking = false;
			return;
		}
		NextTurn();
	}

	bool Moving()
	{
		if (accesMouvementPlayer.isMoving || (Rival.gameObject.activeSelf && Rival.GetComponent<Mouvement>().isMoving))
			return true;
		foreach (GameObject ai in Overworld_AI)
			if (ai != null && ai.GetComponent<Mouvement>().isMoving)
				return true;
		return false;
	}

	void NextTurn()
	{
		Transform next = ListMovePlayer[0];
		GridInfo cell = next.GetComponent<GridInfo>();
		// A queued cell the player already stands on is a turn spent in place.
		bool inPlace = cell.GridPosition == accesMouvementPlayer.Pos && accesMouvementPlayer.FreezeTurn == 0;
		if (inPlace || !accesMouvementPlayer.MoveTo(next, true))
		{
			ListMovePlayer.RemoveAt(0);
			Fade(next);
			if (!inPlace && cell.GetComponent<GridAffectMood>() != null)
			{
				ChangeMood(-10);
				StressEffect();
			}
		}
		Turn++;

		if (cell.EndGoal && accesMouvementPlayer.Pos == cell.GridPosition)
		{
			ended = true;
			walking = false;
			VictoryScreen.gameObject.SetActive(true);
			VictoryScreen.startVictory();
			return;
		}

		foreach (GameObject ai in new List<GameObject>(Overworld_AI))
			if (!ended && ai != null)
				ai.GetComponent<global::Overworld_AI>().CallAI();
		if (ended)
			return;

		RivalTurn();
		if (!ended && accesCirculation != null)
			accesCirculation.CallCirculation();
	}

	/// <summary>
	/// The rival appears on turn TurnBeforeRival (never when it is 0), then runs each turn.
	/// </summary>
	void RivalTurn()
	{
		if (accesMapGrid.TurnBeforeRival == 0)
			return;
		if (!Rival.gameObject.activeSelf)
		{
			if (Turn != accesMapGrid.TurnBeforeRival)
				return;
			Rival.gameObject.SetActive(true);
			Mouvement mov = Rival.GetComponent<Mouvement>();
			mov.Pos = accesMapGrid.StartPosRival;
			mov.init();
			Rival.noRoad = accesMapGrid.noRoad;
			Rival.SetFatness(accesMapGrid.BreakForXTurns, accesMapGrid.BreakEachXTurns);
			return;
		}
		Rival.CallAI();
		RivalBar.value = RivalBar.maxValue - Rival.ListMovement.Count;
		if (Rival.GetComponent<Mouvement>().Pos == accesMapGrid.EndGoal)
			Defeat(Rival.gameObject);
	}

	/// <summary>
	/// Rival_AI calls it once its route is known.
	/// </summary>
	public void SetMaxValue()
	{
		RivalBar.maxValue = Rival.ListMovement.Count;
		RivalBar.value = 0;
	}

	public void Defeat(GameObject culprit)
	{
		Debug.Log("Defeat by " + culprit.name);
		ended = true;
		walking = false;
		UI_Ingame.SetActive(false);
		DefeatScreen.SetActive(true);
	}

	public void Collect(GameObject item)
	{
		accesPlayer.ListCollectable.Add(item);
		item.SetActive(false);
	}

	/// <summary>
	/// Mood is a percentage and stays within 0..100.
	/// </summary>
	public void ChangeMood(int delta)
	{
		accesPlayer.Mood = Mathf.Clamp(accesPlayer.Mood + delta, 0, 100);
	}

	/// <summary>
	/// A honk costs the player that many turns.
	/// </summary>
	public void InteruptMove(int turns)
	{
		accesMouvementPlayer.FreezeTurn += turns;
	}

	public void StressEffect()
	{
		if (GetComponent<Shake>() == null)
			gameObject.AddComponent<Shake>();
	}

	public void FlashScreen(Color color)
	{
		StartCoroutine(Flash(color));
	}

	IEnumerator Flash(Color color)
	{
		for (float a = color.a; a > 0; a -= Time.deltaTime)
		{
			FlashImage.color = new Color(color.r, color.g, color.b, a);
			yield return null;
		}
		FlashImage.color = Color.clear;
	}

	public void MakePlayerSpin(float seconds)
	{
		StartCoroutine(Spin(seconds));
	}

	IEnumerator Spin(float seconds)
	{
		Rotate spin = accesPlayer.gameObject.AddComponent<Rotate>();
		spin.AngleY = true;
		spin.AngleZ = false;
		spin.Speed = 720;
		yield return new WaitForSeconds(seconds);
		Destroy(spin);
	}

	public void SpawnParticle(GameObject parent, string name, Color color, Vector3 offset)
	{
		GameObject particle = Under(parent, Resources.Load<GameObject>(name));
		particle.transform.localPosition = offset;
		ParticleSystem system = particle.GetComponent<ParticleSystem>();
		if (system != null)
		{
			system.startColor = color;
			system.Play();
		}
	}

	public void AddShadow(GameObject obj)
	{
		Under(obj, Resources.Load<GameObject>("Shadow"));
	}

	static GameObject Under(GameObject parent, GameObject prefab)
	{
		GameObject copy = Instantiate(prefab, parent.transform.position, Quaternion.identity);
		copy.transform.SetParent(parent.transform, false);
		copy.transform.localPosition = Vector3.zero;
		return copy;
	}
}
