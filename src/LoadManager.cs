/*
 * Loading-scene script that, one frame after start, shows obj_grades for Korean and then begins
 * loading UserBase.instance.nextSceneName asynchronously. The ad event handlers only log, except
 * the banner-closed and interstitial-closed handlers, which start the same load again, and the
 * interstitial-loaded handler, which sets _isInterstitalLoaded.
 */
using UnityEngine;
using System.Collections;

public class LoadManager : MonoBehaviour {
	public string[] fullScreenAdsSceneNames;

	public GameObject obj_grades;

	IEnumerator Start () {
		yield return null;
		// AppInfo.instance may be absent here; the grade object is only shown when it exists and
		// the language is Kor.
		if(AppInfo.instance)
		{
			if (AppInfo.instance.lang == AppInfo.Lang.Kor) {
				if (obj_grades) {
					obj_grades.SetActive(true);
				}
			}
		}

		Application.LoadLevelAsync(UserBase.instance.nextSceneName);
	}

	//*****
	// banner 
	//*****
	bool _isInterstitalLoaded = false;
	
	void OnBannerAdLeftApplication( CEvent e  )
	{
		Debug.Log("UnityLoadinig : OnBannerAdLeftApplication");
	}
	
	void OnBannerAdOpend( CEvent e  )
	{
		Debug.Log("UnityLoadinig : OnBannerAdOpend");
	}
	
	void OnBannerAdLoaded( CEvent e  )
	{
		Debug.Log("UnityLoadinig : OnBannerAdLoaded");
	}
	
	void OnBannerAdClosed( CEvent e  )
	{
		Debug.Log("UnityLoadinig : OnBannerAdClosed");

	
		Application.LoadLevelAsync(UserBase.instance.nextSceneName);
	}
	
	void OnInterstisialsLoaded()
	{
		Debug.Log("UnityLoadinig : OnInterstisialsLoaded");
		
		_isInterstitalLoaded = true;
	}
	
	void OnInterstisialsOpen()
	{
		Debug.Log("UnityLoadinig : OnInterstisialsOpen");
	}
	
	void OnInterstisialsClosed()
	{
		Debug.Log("UnityLoadinig : OnInterstisialsClosed");

		Application.LoadLevelAsync(UserBase.instance.nextSceneName);

	}
}
