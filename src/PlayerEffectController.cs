/*
 * Sets the scene mood from the player root's height. At or above y = 0, it eases the ambient light
 * to the land colour and plays the land loop. Below 0, it sets the light by depth and plays the
 * underwater loop. Splash particles and splash volume are driven only near the surface.
 */
using UnityEngine;

public class PlayerEffectController : MonoBehaviour 
{


	public Color amlightColor_seaSurface;
	public Color amlightColor_deepSea;
	public Color amlightColor_land;


	public ParticleSystem ptc_splash;
	public ParticleSystem ptc_waterDust;

	// 사운드 이펙트
	public AudioClip audio_underWater;
	public AudioClip audio_land;
	public AudioSource audioSource_splash;
	
	void Update (  ) 
	{
		if( transform.root.position.y >= 0)
		{
			RenderSettings.ambientLight = Color.Lerp( RenderSettings.ambientLight, amlightColor_land, Time.deltaTime * 3);
			// The clip is swapped only when it differs, so the loop isn't restarted every frame.
			if( audio.clip != audio_land)
			{
				audio.clip = audio_land;
				audio.Play();
			}
			ptc_waterDust.gameObject.SetActive( false);
		}
		else
		{
			// Rate is 1 at the surface and 0 at −1000; for example, y = −250 gives 0.75. Deeper
			// than −1000, Lerp's clamping keeps the deep-sea colour.
			float rate = (transform.root.position.y + 1000) / 1000;
			RenderSettings.ambientLight = Color.Lerp( amlightColor_deepSea, amlightColor_seaSurface, rate);



			if( transform.root.position.y < -0.3f)
			{
				ptc_waterDust.gameObject.SetActive( true);
			}
			else
			{
				ptc_waterDust.gameObject.SetActive( false);
			}

			if( audio.clip != audio_underWater)
			{
				audio.clip = audio_underWater;
				audio.Play();
			}
		}
		// Splash particles emit only within 1 unit of the water line.
		if( transform.root.position.y > -1.0f && transform.root.position.y < 1.0f)
		{
			ptc_splash.emissionRate = 300;
		}
		else
		{
			ptc_splash.emissionRate = 0;
		}





		// 물소리도 볼륨조절..

		float posY = Mathf.Abs(transform.root.position.y);

		if( posY > 5.0f)// 평상시에는 사운드를 세팅하지 않는다.
		{
			audioSource_splash.enabled = false;
		}
		else
		{
			audioSource_splash.enabled = true;
			// Volume falls from 1 at the surface to 0 at about 3.3 units away. For example, 2
			// units up or down gives t 0.6 and volume 0.4.
			audioSource_splash.volume = Mathf.Lerp( 1.0f, 0, posY * 0.3f);
		}

		

	}

}
