/*
 * Moves a grid-bound piece one cell at a time. MoveTo checks the target cell's occupant and tile,
 * updates the grid's OnTheGrid references and Pos, then arms a move that Update eases across
 * frames. Facing is changed either by flipping sprites or by lerping the yaw toward a target set
 * by Rotate3D. FreezeTurn makes MoveTo skip calls; stop cells and drones or UFOs hovering over the
 * player raise it. init must run before MoveTo, because it fetches the GameplayManager that MoveTo
 * reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mouvement : MonoBehaviour
{
    private GameplayManager accesGamePlay;
    public bool isMoving;
    /// <summary>
    /// Count of upcoming MoveTo calls that are used up without moving; each of them returns true.
    /// </summary>
    public int FreezeTurn;
    /// <summary>
    /// Grid coordinates of the occupied cell, truncated to int when indexing GameplayManager.Grid.
    /// </summary>
    public Vector2 Pos;
    private Transform PositionStart;
    private Transform PositionEnd;
    /// <summary>
    /// Last facing set by Rotate3D(Vector2); a repeated direction skips the turn.
    /// </summary>
    public Mouvement.EnumDirection Direction;
    /// <summary>
    /// Floating pieces never write themselves into OnTheGrid, and an occupied cell stops no one
    /// when either side floats.
    /// </summary>
    public bool floating;
    private float speed = 1f;
    /// <summary>
    /// Progress of the current cell move, from 0 up to at least 1.
    /// </summary>
    private float t;
    /// <summary>
    /// Start and end yaw of the rotation lerp; lerpDegre is its 0..1 progress and lerpBool marks it
    /// running.
    /// </summary>
    private float lerpRotA;
    private float lerpRotB;
    private float lerpDegre;
    private bool lerpBool;
    /// <summary>
    /// Stays true until init has finished, so the registering MoveTo in init plays no sound.
    /// </summary>
    private bool initPos = true;
    /// <summary>
    /// Base y scale taken in init, around which cars and UFOs bob.
    /// </summary>
    private float height = 1f;
    // The collectable a mover other than the player stands on, put back on the cell when it leaves.
    private GameObject covered;

    public void init()
    {
        this.gameObject.AddComponent<MultiAudioChannel>();
        this.accesGamePlay = Camera.main.GetComponent<GameplayManager>();
        // Snaps onto the cell at Pos and calls MoveTo on that same cell, which registers the piece
        // in OnTheGrid.
        GameObject cell = Camera.main.GetComponent<GameplayManager>().Grid[(int) this.Pos.x, (int) this.Pos.y];
        this.transform.position = cell.transform.position;
        this.MoveTo(cell.transform, true);
        this.height = this.transform.localScale.y;
        this.accesGamePlay.AddShadow(this.gameObject);
        this.initPos = false;
        // Pieces without Overworld_AI, or with an empty ListLinearMove, throw here; the catch
        // swallows it and the piece keeps its rotation.
        try
        {
            if (this.GetComponent<Overworld_AI>().MouvementType != Overworld_AI.EnumMouvement.LinearPatrol)
                return;
            this.Rotate3D(this.GetComponent<Overworld_AI>().ListLinearMove[0]);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Returns true when the piece stays put this call (frozen, blocked, or hovering over the
    /// player) and false once a move has started.
    /// </summary>
    public bool MoveTo(Transform _PositionEnd, bool RotateAround)
    {
        // With FreezeTurn 3, for example, two calls are used up here and the third in the branch
        // below, which also shows a UFO's second child again.
        if (this.FreezeTurn > 1)
        {
            --this.FreezeTurn;
            return true;
        }

        if (this.FreezeTurn == 1)
        {
            if (this.CompareTag("UFO"))
                this.transform.GetChild(1).gameObject.SetActive(true);
            --this.FreezeTurn;
            return true;
        }

        Vector2 gridPosition = _PositionEnd.GetComponent<GridInfo>().GridPosition;

        // An occupied target blocks unless its occupant is a Collectable. The player collects it
        // on the spot; other movers end up covering it.
        if (accesGamePlay.Grid[(int)gridPosition.x, (int)gridPosition.y].GetComponent<GridInfo>().OnTheGrid != null)
        {
            bool blocked = false;
            if (accesGamePlay.Grid[(int)gridPosition.x, (int) gridPosition.y].GetComponent<GridInfo>().OnTheGrid
                    .GetComponent<Collectable>() == null)
                blocked = true;
            else
            {
                if (this.gameObject.CompareTag("Player"))
                    accesGamePlay.Collect(accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y]
                        .GetComponent<GridInfo>().OnTheGrid);
            }

            // Either side floating overrides the block, so flyers pass over ground movers and the
            // other way round.
            if (accesGamePlay.Grid[(int)gridPosition.x, (int)gridPosition.y].GetComponent<GridInfo>().OnTheGrid.GetComponent<Mouvement>() != null && (this.accesGamePlay.Grid[(int)gridPosition.x, (int)gridPosition.y].GetComponent<GridInfo>().OnTheGrid.GetComponent<Mouvement>().floating || this.floating))
                blocked = false;
            
            if (blocked) 
                return blocked;
        }
        // Blocked tiles stop only these tags; other tags, UFO included, can enter them.
        if (accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y].GetComponent<GridInfo>().TileSet == GridInfo.EnumTileset.Blocked && (this.gameObject.CompareTag("Player") || this.gameObject.CompareTag("Human") || (this.gameObject.CompareTag("car") || this.gameObject.CompareTag("Animal")) || this.gameObject.CompareTag("Horse")))
            return true;
        // Facing is chosen before Pos changes, because both rotate methods compare Pos with the
        // target.
        if (RotateAround)
        {
            if (this.gameObject.GetComponent<SpriteRenderer>() != null)
                this.Rotate2D(gridPosition);
            else
                this.Rotate3D(gridPosition);
        }

        try
        {
            // On leaving, a ground mover puts back the collectable it had covered (null for the
            // player). A floating mover above the player hovers and stays instead.
            if (!this.floating)
                accesGamePlay.Grid[(int) this.Pos.x, (int) this.Pos.y].GetComponent<GridInfo>().OnTheGrid = this.covered;
            else if (accesGamePlay.Grid[(int) this.Pos.x, (int) this.Pos.y].GetComponent<GridInfo>().OnTheGrid !=
                     null && accesGamePlay.Grid[(int) this.Pos.x, (int) this.Pos.y].GetComponent<GridInfo>().OnTheGrid
                         .tag == "Player")
            {
                this.Hover();
                return true;
            }
        }
        catch
        {
            // A grid lookup failure is only logged, and the move goes on.
            Debug.Log(this.gameObject.name + " is bugged");
        }

        // Pos is updated only after the old cell has been cleared.
        this.Pos.x = gridPosition.x;
        this.Pos.y = gridPosition.y;

        if (!this.floating)
        {
            // The player stores null because it already collected anything there; other movers
            // remember the collectable so it can be restored when they leave.
            this.covered = this.gameObject.CompareTag("Player") ? null : accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y].GetComponent<GridInfo>().OnTheGrid;
            accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y].GetComponent<GridInfo>().OnTheGrid =
                this.gameObject;
        }
        else if (accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y].GetComponent<GridInfo>()
                     .OnTheGrid != null && accesGamePlay.Grid[(int) gridPosition.x, (int) gridPosition.y]
                     .GetComponent<GridInfo>().OnTheGrid.tag == "Player")
            this.Hover();
        
        // The start is the piece's own transform, so each frame's Lerp begins from its current
        // position.
        this.PositionStart = this.transform;
        this.isMoving = true;
        this.PositionEnd = _PositionEnd;
        this.t = 0.0f;
        // Runs after Pos is updated, so a stop cell freezes the piece as it arrives.
        this.testCurrentGrid();
        // Because && binds tighter than ||, Animal and Human always play StartWalk; the Player and
        // Rival checks apply only to Horse.
        if (this.gameObject.CompareTag("Animal") || this.gameObject.CompareTag("Human") || this.gameObject.CompareTag("Horse") && !this.gameObject.CompareTag("Player") && this.gameObject.name != "Rival")
            this.GetComponent<Animator>().Play("StartWalk");
        // No sound is played during the registering call from init.
        if (!this.initPos)
            this.MoveSound();
        return false;
    }

    /// <summary>
    /// Cars fire the particle system on their second child plus an engine sound, and UFOs an engine
    /// sound. Then the player plays a step and an Animal a jump; other tags stop there.
    /// </summary>
    private void MoveSound()
    {
        if (this.gameObject.CompareTag("car"))
        {
            this.gameObject.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            SoundManager.Play("Car Engine", this.gameObject);
        }
        else if (this.gameObject.CompareTag("UFO"))
            SoundManager.Play("UFO Engine", this.gameObject);
        if (this.gameObject.CompareTag("Player"))
        {
            SoundManager.Play("Step", this.gameObject);
        }
        else
        {
            if (!this.gameObject.CompareTag("Animal"))
                return;
            SoundManager.Play("Jump", this.gameObject);
        }
    }

    /// <summary>
    /// Arms a yaw lerp from the current y angle to angle, which Update advances. An equal angle
    /// returns before arming.
    /// </summary>
    public void Rotate3D(float angle)
    {
        this.lerpRotA = this.transform.eulerAngles.y;
        this.lerpRotB = angle;
        if (this.lerpRotA == this.lerpRotB)
            return;
        this.lerpDegre = 0.0f;
        this.lerpBool = true;
    }

    /// <summary>
    /// Only Drone and UFO types react; any other Overworld_AI type does nothing.
    /// </summary>
    private void Hover()
    {
        if (this.GetComponent<Overworld_AI>().Type == Overworld_AI.EnumType.Drone)
            this.StartCoroutine(this.Drone());
        else if (this.GetComponent<Overworld_AI>().Type == Overworld_AI.EnumType.UFO)
            this.AlienUFO();
    }

    /// <summary>
    /// The freeze is set at once, then five alarm pulses follow 0.3 s apart, each flashing red and
    /// taking 5 mood, 25 in total.
    /// </summary>
    private IEnumerator Drone()
    {
        this.FreezeTurn = 5;
        int i = 5;
        while (i > 0)
        {
            SoundManager.Play("Alarm", Camera.main.gameObject);
            this.accesGamePlay.FlashScreen(new Color32(255, 0, 0, 100));
            this.accesGamePlay.ChangeMood(-5);
            yield return new WaitForSeconds(0.3f);
            --i;
        }
    }

    /// <summary>
    /// Freezes the UFO for 10 calls and the player for 5, and queues the player's current cell in
    /// ListMovePlayer. It hides the UFO's second child, which MoveTo shows again when FreezeTurn
    /// reaches 1.
    /// </summary>
    private void AlienUFO()
    {
        accesGamePlay.WaitButton();
        accesGamePlay.FlashScreen(new Color32(0, 200, 200, 60));
        accesGamePlay.ChangeMood(-10);
        SoundManager.Play("SpinUFO", Camera.main.gameObject);
        this.FreezeTurn = 10;
        this.accesGamePlay.accesMouvementPlayer.FreezeTurn = 5;
        this.accesGamePlay.ListMovePlayer.Add(this.accesGamePlay.GridTest(this.accesGamePlay.accesMouvementPlayer.Pos.x, this.accesGamePlay.accesMouvementPlayer.Pos.y).transform);
        this.accesGamePlay.MakePlayerSpin(2f);
        Debug.Log(this.accesGamePlay.ListMovePlayer.Count.ToString() + " final");
        this.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Yaws are left 0 or 360, right 180, up 90, down -90 or 270. The variant is picked so the turn
    /// is 90 degrees: from 270, going left lerps to 360 rather than sweeping back through 180 to 0.
    /// </summary>
    public void Rotate3D(Vector2 gridPos)
    {
        // Rounding first lets the exact 270 test and the ±1 test below match after earlier lerps.
        this.ApproxEuler();
        if (this.Pos.x > gridPos.x)
        {
            if (this.Direction == Mouvement.EnumDirection.Left)
                return;
            if (this.transform.eulerAngles.y == 270.0)
                this.Rotate3D(360f);
            else
                this.Rotate3D(0.0f);
            this.Direction = Mouvement.EnumDirection.Left;
        }
        else if (this.Pos.x < gridPos.x)
        {
            if (this.Direction == Mouvement.EnumDirection.Right)
                return;
            this.Rotate3D(180f);
            this.Direction = Mouvement.EnumDirection.Right;
        }
        else if (this.Pos.y > gridPos.y)
        {
            if (this.Direction == Mouvement.EnumDirection.Up)
                return;
            this.Rotate3D(90f);
            this.Direction = Mouvement.EnumDirection.Up;
        }
        else
        {
            // This branch also covers a target equal to Pos, which returns without turning.
            if (this.Pos.y >= gridPos.y || this.Direction == Mouvement.EnumDirection.Down)
                return;
            // eulerAngles.y is reported in 0..360, so this matches yaws of 0 to 1; turning from
            // there to -90 avoids a 270-degree sweep.
            if (this.transform.eulerAngles.y >= -1.0 && this.transform.eulerAngles.y <= 1.0)
                this.Rotate3D(-90f);
            else
                this.Rotate3D(270f);
            this.Direction = Mouvement.EnumDirection.Down;
        }
    }

    /// <summary>
    /// The mapping depends on the camera parent's yaw. In every case the player's Run_Right choice
    /// coincides with flipX true for other sprites, e.g. at 45 a lower target x gives Run_Left or
    /// flipX false.
    /// </summary>
    private void Rotate2D(Vector2 gridPos)
    {
        if (this.gameObject.CompareTag("Player"))
        {
            bool runRight = true;
            // The yaw is truncated to int, so any other angle or a slight drift falls through,
            // leaving runRight true and sprites unchanged.
            switch ((int) Camera.main.transform.parent.eulerAngles.y)
            {
                case 45:
                    if (this.Pos.x > gridPos.x)
                        runRight = false;
                    else if (this.Pos.x < gridPos.x)
                        runRight = true;
                    else if (this.Pos.y > gridPos.y)
                        runRight = false;
                    else if (this.Pos.y < gridPos.y)
                        runRight = true;
                    break;
                case 135:
                    if (this.Pos.x > gridPos.x)
                        runRight = true;
                    else if (this.Pos.x < gridPos.x)
                        runRight = false;
                    else if (this.Pos.y > gridPos.y)
                        runRight = false;
                    else if (this.Pos.y < gridPos.y)
                        runRight = true;
                    break;
                case 225:
                    if (this.Pos.x > gridPos.x)
                        runRight = true;
                    else if (this.Pos.x < gridPos.x)
                        runRight = false;
                    else if (this.Pos.y > gridPos.y)
                        runRight = true;
                    else if (this.Pos.y < gridPos.y)
                        runRight = false;
                    break;
                case 315:
                    if (this.Pos.x > gridPos.x)
                        runRight = false;
                    else if (this.Pos.x < gridPos.x)
                        runRight = true;
                    else if (this.Pos.y > gridPos.y)
                        runRight = true;
                    else if (this.Pos.y < gridPos.y)
                        runRight = false;
                    break;
            }

            if (!runRight)
                this.GetComponent<Animator>().Play("Run_Left");
            else
                this.GetComponent<Animator>().Play("Run_Right");
        }
        else
        {
            // Other movers keep their current flipX when no case or branch matches, such as a
            // target equal to Pos.
            switch ((int) Camera.main.transform.parent.eulerAngles.y)
            {
                case 45:
                    if (this.Pos.x > gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.x < gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.y > gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.y < gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    break;
                case 135:
                    if (this.Pos.x > gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.x < gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.y > gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.y < gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    break;
                case 225:
                    if (this.Pos.x > gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.x < gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.y > gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.y < gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    break;
                case 315:
                    if (this.Pos.x > gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    if (this.Pos.x < gridPos.x)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.y > gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = true;
                        break;
                    }

                    if (this.Pos.y < gridPos.y)
                    {
                        this.GetComponent<SpriteRenderer>().flipX = false;
                        break;
                    }

                    break;
            }
        }
    }

    private void Update()
    {
        // Cars and UFOs bob their y scale 0.1 around height. While a car moves, the stretch below
        // replaces this whole scale, y included.
        if (this.gameObject.CompareTag("car") || this.gameObject.CompareTag("UFO"))
            this.transform.localScale = new Vector3(this.gameObject.transform.localScale.x, this.height + 0.1f * Mathf.Sin(Time.time * 2f), this.gameObject.transform.localScale.z);
        if (this.isMoving)
        {
            // With speed 1, t reaches 1 after about one second of frames.
            this.t += Time.deltaTime * this.speed;
            // Only x and z are eased; y stays at its current value.
            this.transform.position = new Vector3(Mathf.Lerp(this.PositionStart.position.x, this.PositionEnd.position.x, this.t * MathE.easeInOut(this.t, 1.99f)), this.transform.position.y, Mathf.Lerp(this.PositionStart.position.z, this.PositionEnd.position.z, this.t * MathE.easeInOut(this.t, 1.99f)));
            if (this.gameObject.CompareTag("car"))
                this.transform.localScale = new Vector3(MathE.stretch(this.t * 2f, 0.25f), 1f, 1f);
            if (this.t >= 1.0)
                this.isMoving = false;
        }
        // Sprite pieces are turned every frame to the camera parent's yaw, so they face the view.
        if (this.GetComponent<SpriteRenderer>() != null)
            this.transform.eulerAngles = new Vector3(0.0f, Camera.main.transform.parent.eulerAngles.y, 0.0f);
        if (!this.lerpBool)
            return;
        // As with the cell move, the step scales with easeInOut of the current progress.
        this.lerpDegre += Time.deltaTime * 7.5f * MathE.easeInOut(this.lerpDegre, 1.75f);
        // Progress is clamped to 1, so the line below sets the yaw exactly to lerpRotB.
        if (this.lerpDegre >= 1.0)
        {
            this.lerpBool = false;
            this.ApproxEuler();
            this.lerpDegre = 1f;
        }

        this.transform.eulerAngles = new Vector3(0.0f, Mathf.Lerp(this.lerpRotA, this.lerpRotB, this.lerpDegre), 0.0f);
    }

    private void ApproxEuler()
    {
        // Rounds the yaw to a whole degree and zeroes x and z.
        this.transform.eulerAngles = new Vector3(0.0f, Mathf.Round(this.transform.eulerAngles.y), 0.0f);
    }

    private void testCurrentGrid()
    {
        // Only non-player pieces are held by stop cells.
        if (this.gameObject.CompareTag("Player"))
            return;
        GameObject cell = this.accesGamePlay.GridTest(this.Pos.x, this.Pos.y);
        // GridTest can return null, in which case no freeze is added.
        if (cell == null || !cell.GetComponent<GridInfo>().isAStop)
            return;
        // One extra frozen call means the next MoveTo is used up without moving.
        ++this.FreezeTurn;
    }

    public enum EnumDirection
    {
        Up,
        Down,
        Left,
        Right,
    }
}
