/*
 * Disables the UIRoot, then multiplies this object's scale by the current aspect ratio over the
 * target one: all axes when hasScrollView is set, otherwise only x. Example: 4:3 against 16:9
 * gives a factor of 0.75.
 */
using UnityEngine;

public class JUiRootAutoResolutionFit : MonoBehaviour {
	public bool hasScrollView = false;
	public Vector2 targetResolution = new Vector2(1280f, 720f);

	// Use this for initialization
	void Start () {
		GetComponent<UIRoot>().enabled = false;

		float targetRatio = targetResolution.x / targetResolution.y;
		float currentRatio = (float)Screen.width / (float)Screen.height;

		if (hasScrollView) {

			transform.localScale = transform.localScale * currentRatio/targetRatio;

		} else {

			transform.localScale = new Vector3 (currentRatio/targetRatio * transform.localScale.x, 
			                                    transform.localScale.y,
			                                    transform.localScale.z);
		}
	}
}
