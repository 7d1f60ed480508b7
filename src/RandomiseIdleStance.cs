/*
 * Starts the Animator on a random state from idle1 to idle4.
 */
using UnityEngine;

public class RandomiseIdleStance : MonoBehaviour
{
	Animator animator;
    
	void Start () {
		animator = GetComponent<Animator> ();
		animator.Play ("idle"+Random.Range(1, 5));
	}
}
