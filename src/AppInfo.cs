using UnityEngine;

/// <summary>
/// The device's language, kept across scenes. Any language without its own case counts as English.
/// </summary>
public class AppInfo : MonoBehaviour 
{
	public static AppInfo instance;

	public enum Lang
	{
		Kor,
		Eng,
		Jap,
		Spa,
		Rus,
		Fra,
		Ger
	}
	public Lang lang = Lang.Eng;

	void Awake () 
	{
		instance = this;
		DontDestroyOnLoad( gameObject);

		switch (Application.systemLanguage)
		{
			case SystemLanguage.Korean: lang = Lang.Kor; break;
			case SystemLanguage.Japanese: lang = Lang.Jap; break;
			case SystemLanguage.Spanish: lang = Lang.Spa; break;
			case SystemLanguage.Russian: lang = Lang.Rus; break;
			case SystemLanguage.French: lang = Lang.Fra; break;
			case SystemLanguage.German: lang = Lang.Ger; break;
			default: lang = Lang.Eng; break;
		}
	}
}
