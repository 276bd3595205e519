/*
 * Scales this object's local x position by the current aspect ratio over the target one. Example:
 * target 1280x720 (1.78), screen 1024x768 (1.33), factor 0.75, so x = 400 becomes 300.
 */
using UnityEngine;

public class JUiAutoPositionForMultiResolution : MonoBehaviour {
	public Vector2 _targetResolution = new Vector2(1280, 720);
	
	// Use this for initialization
	void Start () {
		Vector2 currentResolution = new Vector2(Screen.width, Screen.height);
		
		float targetRatio = _targetResolution.x / _targetResolution.y;
		float currentRatio = currentResolution.x/currentResolution.y;
		float scaledWidth = currentRatio / targetRatio;
		
		Vector3 originalPosition = transform.localPosition;
		
		transform.localPosition = new Vector3 (originalPosition.x*scaledWidth, transform.localPosition.y, transform.localPosition.z);
	}
}
