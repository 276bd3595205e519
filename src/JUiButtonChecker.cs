/*
 * Turns NGUI button events into flags that other scripts poll through the singleton. Clicks raise
 * a flag for one frame only: the coroutine sets it, yields a frame and clears it, and a repeated
 * click stops the running coroutine and starts over. isJumpPressed instead follows the press state
 * of the jump button.
 */
using UnityEngine;
using System.Collections;

public class JUiButtonChecker : MonoBehaviour {
	public static JUiButtonChecker instance;
	[HideInInspector]public bool isActionButtonClicked = false;
	[HideInInspector]public bool isChangeNextWeaponClicked = false;
	[HideInInspector]public bool isJumpPressed = false; // 점프버튼 누리는 중
	
	void Awake () {
		instance = this;
	}
	
	UIButton btn_jump;
	void Start () {
		

	}

	void OnDisabe () {
	}
	
	void OnPress_jump (GameObject go, bool isPressed) {
		isJumpPressed = isPressed;
	}

	public void OnClick_actionButton () {
		isActionButtonClicked = false;
		StopCoroutine("IEnum_onClick_actionButton");
		StartCoroutine("IEnum_onClick_actionButton");
	}

	IEnumerator IEnum_onClick_actionButton () {
		isActionButtonClicked = true;
		print ("isActionButtonClicked : " + isActionButtonClicked);
		yield return null;
		isActionButtonClicked = false;
	}

	public void OnClick_changeNextWeapon () {
		isChangeNextWeaponClicked = false;
		StopCoroutine("IEnum_onClick_changeNextWeapon");
		StartCoroutine("IEnum_onClick_changeNextWeapon");
	}
	
	IEnumerator IEnum_onClick_changeNextWeapon () {
		isChangeNextWeaponClicked = true;
		yield return null;
		isChangeNextWeaponClicked = false;
	}

}
