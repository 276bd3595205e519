using UnityEngine;

/// <summary>
/// Kept across scenes. LoadLevel keeps the wanted scene in nextSceneName and opens the loading
/// scene, whose LoadManager then loads it.
/// </summary>
public class UserBase : MonoBehaviour 
{
	public static UserBase instance;

	public string nextSceneName;

	void Awake () 
	{
		instance = this;
		DontDestroyOnLoad( gameObject);
	}

	public void LoadLevel( string sceneName)
	{
		nextSceneName = sceneName;
		Application.LoadLevel( "1_loading");
	}
}
