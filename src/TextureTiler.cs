/*
 * At start, sets this renderer's material to repeat its main texture repeatX by repeatY times.
 */
using UnityEngine;

public class TextureTiler : MonoBehaviour {

	public float repeatX = 3f;
	public float repeatY = 3f;

	void Start () {
		GetComponent<Renderer>().material.mainTextureScale = new Vector2(repeatX, repeatY);
	}
}
