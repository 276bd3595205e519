/*
 * Sets the UILabel on this object to text in the app's current language, one frame after start.
 * When a JLangPrefab is assigned its strings are used, otherwise the fields on this component; in
 * both cases an empty translation falls back to the English text.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JLangSimple : MonoBehaviour {
	public JLangPrefab jlangPrefab;

	/// <summary>
	/// Per-language texts, used only when jlangPrefab is unassigned; eng is also the fallback for
	/// every other language.
	/// </summary>
	public string kor;
	public string eng;
	public string jap;
	public string spa;
	public string rus;
	public string fra;
	public string ger;

	IEnumerator Start() {
		// Waiting one frame lets Awake and Start of other objects in the scene run before
		// AppInfo.instance.lang is read.
		yield return null;
		// By Unity object truthiness, an unassigned or destroyed prefab reference counts as false
		// and selects the local fields.
		if (jlangPrefab) {
			switch (AppInfo.instance.lang) {
				case AppInfo.Lang.Eng:GetComponent<UILabel>().text = jlangPrefab.eng;break;
				case AppInfo.Lang.Spa:
					// Example: lang is Spa and spa is empty, so the label gets eng.
					if (jlangPrefab.spa != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.spa;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				case AppInfo.Lang.Rus:
					if (jlangPrefab.rus != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.rus;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				case AppInfo.Lang.Fra:
					if (jlangPrefab.fra != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.fra;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				case AppInfo.Lang.Ger:
					if (jlangPrefab.ger != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.ger;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				case AppInfo.Lang.Kor:
					if (jlangPrefab.kor != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.kor;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				case AppInfo.Lang.Jap:
					if (jlangPrefab.jap != string.Empty) {
						GetComponent<UILabel>().text = jlangPrefab.jap;
					} else {GetComponent<UILabel>().text = jlangPrefab.eng;}break;
				// Languages without a case here, and Eng itself, show the English text unchanged.
				default:
					GetComponent<UILabel>().text = jlangPrefab.eng;break;
			}
		} else {
			switch (AppInfo.instance.lang) {
				case AppInfo.Lang.Eng:GetComponent<UILabel>().text = eng;break;
				case AppInfo.Lang.Spa:
					if (spa != string.Empty) {
						GetComponent<UILabel>().text = spa;
					} else {GetComponent<UILabel>().text = eng;}break;
				case AppInfo.Lang.Rus:
					if (rus != string.Empty) {
						GetComponent<UILabel>().text = rus;
					} else {GetComponent<UILabel>().text = eng;}break;
				case AppInfo.Lang.Fra:
					if (fra != string.Empty) {
						GetComponent<UILabel>().text = fra;
					} else {GetComponent<UILabel>().text = eng;}break;
				case AppInfo.Lang.Ger:
					if (ger != string.Empty) {
						GetComponent<UILabel>().text = ger;
					} else {GetComponent<UILabel>().text = eng;}break;
				case AppInfo.Lang.Kor:
					if (kor != string.Empty) {
						GetComponent<UILabel>().text = kor;
					} else {GetComponent<UILabel>().text = eng;}break;
				case AppInfo.Lang.Jap:
					if (jap != string.Empty) {
						GetComponent<UILabel>().text = jap;
					} else {GetComponent<UILabel>().text = eng;}break;
				default:
					GetComponent<UILabel>().text = eng;break;
			}
		}
	}
}
