/*
 * Eases a menu icon across the map toward a destination transform, facing it left or right by
 * mirroring its x scale. Once the eased progress passes 0.75 it stops and clears the MainMenu flag
 * that blocks town clicks.
 */
using UnityEngine;

public class IconMove : MonoBehaviour
{
    private Transform positionA, positionB;
    private float t;
    private bool isMoving;

    public void MoveTo(Transform destination)
    {
        this.t = 0.0f;
        this.isMoving = true;
        // positionA is the icon's own transform, so each frame's Lerp starts from wherever the
        // icon currently is.
        this.positionA = this.transform;
        this.positionB = destination;
        if (this.positionA.position.x < this.positionB.position.x)
        {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    private void Update()
    {
        if (!this.isMoving)
            return;

        // The step scales with easeInOut of the current progress, so speed varies along the move.
        this.t += Time.deltaTime * 4f * MathE.easeInOut(this.t, 1.99f);
        this.transform.position = new Vector3(Mathf.Lerp(this.positionA.position.x, this.positionB.position.x, this.t), this.positionA.position.y, Mathf.Lerp(this.positionA.position.z, this.positionB.position.z, this.t));
        // The move ends at 0.75 rather than 1, so the icon never reaches the full Lerp endpoint.
        if (this.t <= 0.75)
            return;

        this.isMoving = false;
        Camera.main.GetComponent<MainMenu>().carIsMovingCantClickOnTown = false;
    }
}
