using UnityEngine;

/// <summary>
/// The native services on the "0_JNative" object, kept across scenes: the world ranking.
/// </summary>
public class JGoogleNative : MonoBehaviour 
{
	public string leaderboardId = "leaderboard_bestScore";

	void Awake()
	{
		DontDestroyOnLoad( gameObject);
	}

	public void OnClick_ranking()
	{
		Social.ReportScore( (long)UserShark.instance.bestScore, leaderboardId, (bool success)=>
		{
			print( "ReportScore : " + success);
		});
		Social.ShowLeaderboardUI();
	}
}
