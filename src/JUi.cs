/*
 * Central UI helper that animates message labels and panels in with LeanTween, hides them by
 * moving them to x = 1500, and switches NGUI buttons and scroll views on or off around them. Awake
 * publishes the singleton used by other scripts such as JPopup. Every enable pass re-queries all
 * live UIButton and UIScrollView objects, so objects created later are covered, and showing a
 * panel leaves only its own controls usable until a Hide call turns every control back on.
 */
using System;
using UnityEngine;
using System.Collections;

public class JUi : MonoBehaviour {
	public static JUi instance;
	public UILabel lb_message;
	public UILabel lb_gameMsg_lower;
	public UILabel lb_gameMsg_upper;
	public UILabel lb_warnig;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Guards ShowWarning so a second call while the warning pulses does nothing until HideWaring
	/// resets it.
	/// </summary>
	private bool isShowWarning = false;
	public void ShowWarning (string msg) {
		if (isShowWarning == false) {
			LeanTween.cancel(lb_warnig.gameObject);
			StopCoroutine("IEnum_hideWaring");
			
			isShowWarning = true;
			lb_warnig.enabled = true;
			lb_warnig.alpha = 0;
			lb_warnig.text = msg;
			// Alpha pulses from 0 to 1 and back every 0.5 s until HideWaring cancels the tween.
			LeanTween.value(lb_warnig.gameObject, t=>{
				lb_warnig.alpha = t;
			}, 0, 1, 0.5f).setLoopPingPong();
		}
	}
	public void HideWaring () {
		// 유의사항창이 떠 있는상태를 표시
		if (isShowWarning) {
			isShowWarning = false;
			
			// 창 숨김
			LeanTween.cancel(lb_warnig.gameObject);
			StopCoroutine("IEnum_hideWaring");
			StartCoroutine("IEnum_hideWaring");
		}
	}

	IEnumerator IEnum_hideWaring () {
		while (lb_warnig.alpha > 0) {
			// Fades at one alpha unit per second, so from full alpha the hide takes about one
			// second; the label is disabled only after alpha reaches zero.
			lb_warnig.alpha -= Time.deltaTime * 1;
			yield return null;
		}
		lb_warnig.alpha = 0;
		lb_warnig.enabled = false;
	}

	UIButton[] btns;
	UIScrollView[] scrollViews;
	/// <summary>
	/// isOn is written straight to enabled on every button and scroll view found.
	/// </summary>
	public void ToggleAllUiButton (bool isOn) {
		btns = FindObjectsOfType<UIButton>();
		scrollViews = FindObjectsOfType<UIScrollView>();

		foreach (var btn in btns) {
			if (isOn) {
				btn.enabled = true;
			} else {
				btn.enabled = false;
			}
		}
		foreach (var scrollView in scrollViews) {
			if (isOn) {
				scrollView.enabled = true;
			} else {
				scrollView.enabled = false;
			}
		}
	}
	// 해당 UI에 포함된 버튼만 활성화 시킨다.
	// isOn = 버튼을 비활성화 시키고 싶을때 true, (false는 버튼이 작동중일때 모두 활성화 상태로)
	public void EnableBtnsOnlyShownUi (GameObject shownUi, bool isOn) {
		btns = FindObjectsOfType<UIButton>();
		scrollViews = FindObjectsOfType<UIScrollView>();

		foreach (var btn in btns) {
			// Transform.IsChildOf is also true for shownUi itself, so its own controls stay
			// enabled in both modes.
			if (btn.transform.IsChildOf(shownUi.transform) == true) {
				// 해당 UI의 포함된 버튼이면
				btn.enabled = true;
			} else {// 그렇지 않다면
				// isOn true disables everything outside shownUi; false re-enables it, which
				// Hide_obj and Hide_widget use.
				if (isOn) {
					btn.enabled = false;
				} else {
					btn.enabled = true;
				}
			}
		}
		foreach (var scrollView in scrollViews) {
			if (scrollView.transform.IsChildOf(shownUi.transform) == true) {
				scrollView.enabled = true;
			} else {
				if (isOn) {
					scrollView.enabled = false;
				} else {
					scrollView.enabled = true;
				}
			}
		}
	}



	//**
	//application 내 짧은 메시지 팝업
	//**
	public void PopInGameMessage (String message, float duration) {
		LeanTween.cancel(lb_gameMsg_lower.gameObject);
		// Halving the current scale and tweening back to Vector3.one gives a pop-in from half
		// size; LeanTween.cancel runs first so an interrupted pop restarts from its current scale.
		lb_gameMsg_lower.transform.localScale *= 0.5f;
		lb_gameMsg_lower.transform.localPosition = new Vector3 (0, -190, 0);
		lb_gameMsg_lower.alpha = 1;
		lb_gameMsg_lower.text = message;
		LeanTween.scale(lb_gameMsg_lower.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
		// The label stays fully visible for duration seconds, then fades to 0 over 0.5 s.
		LeanTween.value(lb_gameMsg_lower.gameObject, t=>{
			lb_gameMsg_lower.alpha = t;
		}, 1, 0, 0.5f).setDelay(duration);
	}
	public void PopInGameMessage2_upper (String message, float duration) {
		LeanTween.cancel(lb_gameMsg_upper.gameObject);
		lb_gameMsg_upper.transform.localScale *= 0.5f;
		lb_gameMsg_upper.transform.localPosition = new Vector3 (0, 100, 0);
		lb_gameMsg_upper.alpha = 1;
		lb_gameMsg_upper.text = message;
		LeanTween.scale(lb_gameMsg_upper.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
		LeanTween.value(lb_gameMsg_upper.gameObject, t=>{
			lb_gameMsg_upper.alpha = t;
		}, 1, 0, 0.5f).setDelay(duration);
	}
	public void PopMessage (string message) {
		// All buttons are off while the message pops; the delayed call below turns them back on
		// after 0.2 s, before the fade starts at 1 s.
		ToggleAllUiButton (false);
		
		LeanTween.cancel(lb_message.gameObject);
		lb_message.transform.localScale *= 0.5f;
		lb_message.transform.localPosition = Vector3.zero;
		lb_message.alpha = 1;
		lb_message.text = message;
		LeanTween.scale(lb_message.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
		LeanTween.value(lb_message.gameObject, t=>{
			lb_message.alpha = t;
		}, 1, 0, 0.5f).setDelay(1f);
		LeanTween.delayedCall(lb_message.gameObject, 0.2f, ()=>{ToggleAllUiButton(true);});
	}
	public void PopMessage (string message, float duration) {
		ToggleAllUiButton (false);
		
		LeanTween.cancel(lb_message.gameObject);
		lb_message.transform.localScale *= 0.5f;
		lb_message.transform.localPosition = Vector3.zero;
		lb_message.alpha = 1;
		lb_message.text = message;
		LeanTween.scale(lb_message.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
		LeanTween.value(lb_message.gameObject, t=>{
			lb_message.alpha = t;
		}, 1, 0, 0.5f).setDelay(duration);
		// Example: duration 2 re-enables buttons at 2.2 s while the fade runs from 2 to 2.5 s.
		LeanTween.delayedCall(lb_message.gameObject, duration + 0.2f, ()=>{ToggleAllUiButton(true);});
	}

	/// <summary>
	/// Unlike PopMessage there is no fade or delayed re-enable; the message and the disabled
	/// buttons stay until Hide_msg.
	/// </summary>
	public void Show_msg (string message) {
		ToggleAllUiButton (false);
		if (lb_message.gameObject != null) {
			LeanTween.cancel(lb_message.gameObject);
		}
		lb_message.transform.localScale *= 0.5f;
		lb_message.transform.localPosition = Vector3.zero;
		lb_message.alpha = 1;
		lb_message.text = message;
		LeanTween.scale(lb_message.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
	}
	public void Show_msg (string message, bool isOffAllUiBtns) {
		// isOffAllUiBtns true turns all buttons off, false turns them on.
		ToggleAllUiButton (!isOffAllUiBtns);
		LeanTween.cancel(lb_message.gameObject);
		lb_message.transform.localScale *= 0.5f;
		lb_message.transform.localPosition = Vector3.zero;
		lb_message.alpha = 1;
		lb_message.text = message;
		LeanTween.scale(lb_message.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
	}

	public void Hide_msg () {
		// Hiding is done by moving off screen to x = 1500, not by deactivating the object.
		lb_message.transform.localPosition = (new Vector3(1500, 0, 0));
		ToggleAllUiButton (true);
	}

	public void Show_widget (UIWidget widget) {
		EnableBtnsOnlyShownUi(widget.gameObject, true);

		LeanTween.cancel(widget.gameObject);
		widget.transform.localScale *= 0.5f;
		widget.transform.localPosition = Vector3.zero;
		widget.alpha = 1;
		LeanTween.scale(widget.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
	}
	public void Show_obj (GameObject obj) {
		EnableBtnsOnlyShownUi(obj, true);

		LeanTween.cancel(obj);
		obj.transform.localScale *= 0.5f;
		obj.transform.localPosition = Vector3.zero;
		LeanTween.scale(obj, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
	}
	public void Show_obj (GameObject obj, Vector3 pos) {
		EnableBtnsOnlyShownUi(obj, true);
		
		LeanTween.cancel(obj);
		obj.transform.localScale *= 0.5f;
		obj.transform.localPosition = pos;
		LeanTween.scale(obj, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
	}

	public void Hide_widget (UIWidget widget) {
		widget.transform.localPosition = (new Vector3(1500, 0, 0));

		EnableBtnsOnlyShownUi(widget.gameObject, false);
	}
	public void Hide_obj (GameObject obj) {
		obj.transform.localPosition = (new Vector3(1500, 0, 0));
		
		EnableBtnsOnlyShownUi(obj, false);
	}
}
