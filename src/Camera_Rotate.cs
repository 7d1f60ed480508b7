using UnityEngine;

/// <summary>
/// Turns the camera rig by a quarter turn about y, eased over frames; SwipeDetectorv2 calls it.
/// </summary>
public class Camera_Rotate : MonoBehaviour {

	[SerializeField] float speed = 3f;
	Transform rig;
	float from, to, t;
	bool rotating;

	/// <summary>
	/// 0 (a swipe right) turns one way, 1 the other; a swipe while turning is ignored.
	/// </summary>
	public void Rotate(int direction)
	{
		if (rotating)
			return;
		rig = Camera.main.transform.parent;
		from = rig.eulerAngles.y;
		to = from + (direction == 0 ? 90 : -90);
		t = 0;
		rotating = true;
	}

	void Update()
	{
		if (!rotating)
			return;
		t += Time.deltaTime * speed * MathE.easeInOut(t, 1.75f);
		float angle = Mathf.Lerp(from, to, t);
		// The turn ends exactly on a quarter angle (45, 135, 225 or 315), which Mouvement reads.
		if (t >= 1)
		{
			rotating = false;
			angle = Mathf.Round((to - 45) / 90) * 90 + 45;
		}
		rig.eulerAngles = new Vector3(rig.eulerAngles.x, angle, rig.eulerAngles.z);
	}
}
