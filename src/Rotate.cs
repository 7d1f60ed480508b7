/*
 * Spins the object every frame about each local axis whose flag is set, at Speed degrees per
 * second; by default only Z, at 35.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public bool AngleX;
	public bool AngleY;
	public bool AngleZ = true;
	public float Speed = 35;

	void Update () {
		this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x + (AngleX ? Time.deltaTime * Speed : 0),
		                                              this.transform.localEulerAngles.y + (AngleY ? Time.deltaTime * Speed : 0),
		                                              this.transform.localEulerAngles.z + (AngleZ ? Time.deltaTime * Speed : 0));
	}

}
