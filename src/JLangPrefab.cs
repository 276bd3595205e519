using UnityEngine;

/// <summary>
/// One text in each language, for JLangSimple. An empty text shows the English one.
/// </summary>
public class JLangPrefab : MonoBehaviour {
	public string kor = "";
	public string eng = "";
	public string jap = "";
	public string spa = "";
	public string rus = "";
	public string fra = "";
	public string ger = "";
}
