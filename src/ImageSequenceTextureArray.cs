/*
 * Cycles this object's MeshRenderer material through the textures array, advancing one frame every
 * delay seconds by a coroutine that starts a fresh copy of itself after each step.
 */
using UnityEngine;
using System.Collections;

public class ImageSequenceTextureArray : MonoBehaviour {

	[SerializeField]
	private Texture[] textures;

	private MeshRenderer goMaterial = null;

	[SerializeField] 
	private int frameCounter;

	[SerializeField]
	private float delay = 0.1f;

	void Start(){
        goMaterial = GetComponent<MeshRenderer>();

		StartCoroutine (PlayLoop ());
    }

	private IEnumerator PlayLoop(){

		yield return new WaitForSeconds (delay);

		// Wraps back to the first texture: with 4 textures, frame 3 becomes 0.
		frameCounter = (1+frameCounter)%textures.Length;

        goMaterial.material.mainTexture = textures [frameCounter];

		StartCoroutine (PlayLoop ());
	}
}
