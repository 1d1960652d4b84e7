/*
 * Scales a UI image so its height matches the screen height while keeping its width-to-height
 * ratio. The size is computed once in Awake and then reapplied every frame.
 */
using UnityEngine;

public class ScreenSizing : MonoBehaviour {
	private Rect imageRect;
	private float screenHeight, imageHeight, imageWidth;
	
    // Use this for initialization
    void Awake () {
		imageRect = GetComponent<RectTransform>().rect;
		screenHeight = Screen.height;
		imageHeight = imageRect.height;
		imageWidth = imageRect.width;
		Debug.Log("Screen Height: " + screenHeight);
		Debug.Log("Image Height: " + imageHeight);
		Debug.Log("Image Width: "+ imageWidth);

		// Ratio of screen height to image height. For example, a 1080-pixel screen and a 540-pixel
		// image give 2, which doubles both sides.
		float decimalSize = (screenHeight / imageHeight);
		imageHeight = imageHeight * decimalSize;
		imageWidth = imageWidth * decimalSize;


		Debug.Log("Image Height: " + imageHeight);
		Debug.Log("Image Width: " + imageWidth);

    }
	
	// Update is called once per frame
void Update () {
		GetComponent<RectTransform>().sizeDelta = new Vector2(imageWidth, imageHeight);
    }
}
