/*
 * Shows and hides popup objects found by name through JUi, writing a title and message and storing
 * the callbacks that the Ok and No buttons invoke. Awake publishes the singleton and Start caches
 * each popup's lb_title child label by index, so Start must run before any Show call. Each Show
 * overwrites the shared Action_yes and Action_no fields.
 */
using System;
using UnityEngine;

public class JPopup : MonoBehaviour {
	public static JPopup instance;
	
	public Action Action_yes;
	public Action Action_no;

	void Awake () {
		instance = this;
	}

	public GameObject[] popups;
	private UILabel[] lbs_title;

	void Start () {
		// Indexes match popups, so UpdateTitleAndMessage can look up a title by popup index; every
		// popup needs a child named lb_title.
		lbs_title = new UILabel[popups.Length];
		for (int a=0; a <popups.Length; a++) {
			lbs_title[a] = popups[a].transform.Find("lb_title").GetComponent<UILabel>();
		}
	}



	// simple
	public void ShowPopupOk(string title, string msg, Action Action_yes) {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_ok") {
				JUi.instance.Show_obj(popups[a]);
				UpdateTitleAndMessage(a, title, msg);
				// Action_no is left as set by an earlier popup.
				this.Action_yes = Action_yes;
			}
		}
	}

	// yes or no
	public void ShowPopupYesNo(string title, string msg, Action Action_yes, Action Action_no) {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_yesOrNo") {
				JUi.instance.Show_obj(popups[a]);
				UpdateTitleAndMessage(a, title, msg);
				this.Action_yes = Action_yes;
				this.Action_no = Action_no;
			}
		}
	}
	public void Hide_popupYesNo() {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_yesOrNo") {
				JUi.instance.Hide_obj(popups[a]);
			}
		}
	}
	public void Hide_popupOk () {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_ok") {
				JUi.instance.Hide_obj(popups[a]);
			}
		}
	}

	// text Field
	public UILabel lb_textField;

	[HideInInspector]public string textInTextField;
	public void ShowTextField(string title, string defalutValue, Action Action_yes, Action Action_no) {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_textField") {
				JUi.instance.Show_obj(popups[a]);

				// The field starts with the given default; OnChange_textField copies later edits
				// into textInTextField.
				lb_textField.text = defalutValue;
				UpdateTitleAndMessage(a, title, "");
				this.Action_yes = Action_yes;
				this.Action_no = Action_no;
			}
		}
	}
	public void Hide_textField () {
		for (int a=0; a <popups.Length; a++) {
			if (popups[a].name == "popup_textField") {
				JUi.instance.Hide_obj(popups[a]);
			}
		}
	}
	public void OnChange_textField () {
		textInTextField = lb_textField.text;
	}
	
	

	private void UpdateTitleAndMessage (int index, string title, string msg) {
		lbs_title[index].text = title;
		// The message is written only when the popup root itself carries a UILabel.
		if (popups[index].GetComponent<UILabel>()) {
			popups[index].GetComponent<UILabel>().text = msg;
		}
	}
	public void OnClick_Ok () {
		Action_yes ();
	}

	public void OnClick_no () {
		Action_no ();
	}
}
