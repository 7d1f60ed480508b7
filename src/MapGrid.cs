/*
 * Level root that restores the grid and starts play. Awake instantiates the LevelPack resource and
 * rebuilds Grid from each GridNull child's stored GridPosition. It makes the cells transparent and
 * removes their label child. It then hands Grid and this MapGrid to GameplayManager. It moves the
 * player and goal marker onto their cells and flags the goal cell. Last, it sets the movement
 * position, resets the cursor, initialises movement, and applies the camera background and light
 * intensity.
 */
using UnityEngine;

public class MapGrid : MonoBehaviour {

	[HideInInspector]public GameObject[,] Grid;

	[Header("Town ID")]
	public int Town_;
	public int Level_;
	public Vector2 GridSize;

	[Header("Player stuff")]
	public Vector2 StartPosPlayer;
	public Vector2 EndGoal;
	GameplayManager accesGameplayManager;
	[Header("Rival stuff")]
	public Vector2 StartPosRival;
	public int TurnBeforeRival;
	public int BreakForXTurns;
	public int BreakEachXTurns;

	//Stock Grid for ref
	[HideInInspector]public GameObject GridNull;

	public bool noRoad = true;

	[SerializeField] private Color32 CameraBackGroundColor = MathE.HexToColor("A6E9FFFF");
	[SerializeField] private float DirectionalLightIntensity = 1;

	void Awake()
	{
		GameObject manager = Instantiate(Resources.Load<GameObject>("LevelPack"),transform.position,Quaternion.identity);
		manager.SetActive(true);

		// GridSize must cover every stored GridPosition. Positions that never got a cell leave
		// null slots.
		Grid = new GameObject[(int)GridSize.x,(int)GridSize.y];
		foreach(Transform t in GridNull.transform)
		{
			GridInfo gInfo =t.GetComponent<GridInfo>();
			Grid[(int)gInfo.GridPosition.x,(int)gInfo.GridPosition.y] = t.gameObject;


			t.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
			if(t.transform.childCount >0)
			{
				Destroy(t.transform.GetChild(0).gameObject);
			}
		}
		accesGameplayManager = Camera.main.GetComponent<GameplayManager>();

		accesGameplayManager.Grid = Grid;//Fix Ganking the Grid cirectly from the scene
		accesGameplayManager.accesMapGrid = gameObject.GetComponent<MapGrid>();

		// StartPosPlayer and EndGoal must name cells that exist. Otherwise their slot is null and
		// the transform lookup fails.
		accesGameplayManager.accesPlayer.gameObject.transform.position = accesGameplayManager.Grid[(int)StartPosPlayer.x, (int)StartPosPlayer.y].transform.position;
		accesGameplayManager.EndGoalObject.gameObject.transform.position = accesGameplayManager.Grid[(int)EndGoal.x,(int)EndGoal.y].transform.position;
		accesGameplayManager.Grid[(int)EndGoal.x,(int)EndGoal.y].GetComponent<GridInfo>().EndGoal = true;

		accesGameplayManager.accesMouvementPlayer.Pos = StartPosPlayer;
		accesGameplayManager.ResetCursorPos();
		accesGameplayManager.accesPlayer.GetComponent<Mouvement>().init();


		//Colors!
		Camera.main.backgroundColor = CameraBackGroundColor;
		accesGameplayManager.DirectionalLight.intensity = DirectionalLightIntensity;
	}
}
