/*
 * Runs the player shark through a match. Awake copies the lobby stats from UserShark into
 * BasicStat and finds the HUD, and Start begins loops that drain HP, mirror stamina and punish
 * depth. DamageSender sends Attack, Eat and DestroySomething. Eat and DestroySomething award
 * points and save, and Eat also holds the prey at the mouth while it slowly heals the player. When
 * the depth loop sees HP at zero it calls Die, and Die shows one game-over popup, gated by
 * movement.isAlive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerBasicController : MonoBehaviour 
{
	private BasicStat stat;
	private PlayerMovementController movement;

	private UISlider slider_hp;
	private UISlider slider_stamina;
	private UILabel lb_survivalPoint;
	private UITexture uiTex_blood;

	private AudioSource audioSource;
	private Transform pos_mouth;

	public AudioClip[] audio_bites;

	private bool isEatting;
	private GameObject eattingPrey;
	private float energy;
	private float bestScoreBeforeRun;



	#region main

	void Awake () 
	{
		stat = GetComponent<BasicStat>();
		// The player swims with the shark's stats from the lobby.
		stat.hp = UserShark.instance.hp;
		stat.stamina = UserShark.instance.stamina;
		stat.speed = UserShark.instance.speed;
		stat.dex = UserShark.instance.dex;
		stat.attackPower = UserShark.instance.attackPower;
		stat.mass = UserShark.instance.mass;
		stat.minDepth = UserShark.instance.minDepth;
		stat.maxDepth = UserShark.instance.maxDepth;
		stat.currentHp = stat.hp;
		// The rigidbody takes the upgraded mass so physics matches the stats.
		rigidbody.mass = stat.mass;
		movement = GetComponent<PlayerMovementController>();
		slider_hp = GameObject.Find( "slder_hp").GetComponent<UISlider>();
		slider_stamina = GameObject.Find( "slider_stamina").GetComponent<UISlider>();
		uiTex_blood = GameObject.Find( "texture_blood").GetComponent<UITexture>();
		lb_survivalPoint = GameObject.Find( "lb_score").GetComponent<UILabel>();
		audioSource = transform.GetComponentInChildren<AudioSource>();
		pos_mouth = transform.FindChild( "pos_mouth").transform;
		
	}
	void Start () 
	{
		// Eating saves a beaten best at once, so the game over compares with the best this run began with.
		bestScoreBeforeRun = UserShark.instance.bestScore;
		StartCoroutine( "IEnum_updateHp");	
		StartCoroutine( "IEnum_updateStamina");	
		StartCoroutine( "IEnum_checkDepth");	
	}


	#endregion

	
	#region damage

	public void Attack()
	{
		// While eating, bite sounds come from the eating sound loop instead.
		if( isEatting)
			return;

		audioSource.PlayOneShot( audio_bites[Random.Range( 0, audio_bites.Length)]);
	}

	public void Eat( GameObject go)
	{
		isEatting = true;
		
		// A new meal restarts the routine; an earlier victim still at the mouth is finished at
		// once and its remaining healing carries over.
		StopCoroutine( "IEnum_eat");
		// The first meal, or a meal that ended normally, finds no prey here, because a destroyed
		// object compares equal to null. Energy then restarts from 0, as it does when the same
		// prey is eaten again.
		if( eattingPrey != null && eattingPrey != go)
			Destroy( eattingPrey);
		else
			energy = 0;
		StartCoroutine( "IEnum_eat", go);
		
		StopCoroutine( "IEnum_playEatSound");
		StartCoroutine( "IEnum_playEatSound");
	}

	IEnumerator IEnum_eat(GameObject go)
	{
		// The bracketed hex code and [-] colour the prey's name in the label.
		var message2 = "You killed [99ff00]" + go.GetComponent<BasicStat>().objName + "[-]. \n+" + go.GetComponent<BasicStat>().expPoint + " Points";
		JUi.instance.PopInGameMessage2_upper( message2, 3);
		Update_survivalPoint(go.GetComponent<BasicStat>().expPoint);


		// Update_survivalPoint has already raised currentScore, so a new best is saved right away.
		if(  UserShark.instance.bestScore < UserShark.instance.currentScore)
		{
			UserShark.instance.bestScore = UserShark.instance.currentScore;
			UserShark.instance.Save();
		}


		eattingPrey = go;
		go.transform.parent = transform.root;
		go.transform.localPosition = pos_mouth.localPosition;
		go.transform.localRotation = pos_mouth.localRotation;



		// For example, prey with 100 HP adds 30 energy, which lasts 30 ticks of 0.3 s, about 9 s.
		// It heals 1 HP per tick, but not past stat.hp.
		energy += go.GetComponent<BasicStat>().hp * 0.3f;
		while( energy > 0)
		{
			energy -= 1;
			if( stat.currentHp < stat.hp)
			{
				stat.currentHp += 1;
			}
			yield return new WaitForSeconds( 0.3f);
		}
		// Clearing isEatting also ends the sound loop at its next check.
		isEatting = false;
		Destroy( go);
	}

	IEnumerator IEnum_playEatSound()
	{
		while(  isEatting)
		{
			int rand = Random.Range( 0, audio_bites.Length);
			audioSource.PlayOneShot( audio_bites[rand]);
			// Waiting for the clip's length keeps eating bites from overlapping.
			yield return new WaitForSeconds( audio_bites[rand].length);
		}
	}


	public void DestroySomething( GameObject go)
	{
		var message2 = "You destroy [99ff00]" + go.GetComponent<BasicStat>().objName + "[-]. \n+" + go.GetComponent<BasicStat>().expPoint + " Points";
		JUi.instance.PopInGameMessage2_upper( message2, 3);
		Update_survivalPoint(go.GetComponent<BasicStat>().expPoint);


		if( UserShark.instance.bestScore < UserShark.instance.currentScore)
		{
			UserShark.instance.bestScore = UserShark.instance.currentScore;
			UserShark.instance.Save();
		}
	}


	public void Attacked()
	{
		ShowBloodUi();
	}

	public void Die()
	{
		ShowBloodUi();

		// movement.isAlive is cleared after the first call, so later calls only flash the blood
		// overlay.
		if( movement.isAlive)
		{
			// The score is compared with the best from the start of the run, because eating may
			// already have copied currentScore into bestScore.
			if( bestScoreBeforeRun < UserShark.instance.currentScore)
			{
				UserShark.instance.bestScore = UserShark.instance.currentScore;
				UserShark.instance.Save();

				string line1 = "Score : " + UserShark.instance.currentScore;
				string line2 = "Your Best : " + UserShark.instance.bestScore;
				string line3 = "You break your best. Do you want to Check your world ranking?";

				JPopup.instance.ShowPopupYesNo( "Game Over", line1 + "\n" +  line2 + "\n" + line3, 
				                               Action_yes:()=>
				{
					print( "todo - 월드랭킹확인");
					JGoogleNative j_googleNative = GameObject.Find( "0_JNative").GetComponent<JGoogleNative>();
					j_googleNative.OnClick_ranking();
					
				}, 
				                               Action_no:()=>
				{
					// 로비로 처음으로 돌아감..
					UserBase.instance.LoadLevel("2_lobby");
				});
			}
			else
			{
				string line1 = "Score : " + UserShark.instance.currentScore;
				string line2 = "Your Best : " + UserShark.instance.bestScore;

				JPopup.instance.ShowPopupOk( "Game Over", line1 + "\n" +  line2,
				                            Action_yes:()=>
				{
					// 로비로 처음으로 돌아감..
					UserBase.instance.LoadLevel("2_lobby");
				});

			}

		}
		movement.isAlive = false;
	}


	void ShowBloodUi()
	{
		// Cancelling first lets each new hit restart the fade from full, with alpha going from 1
		// to 0 over 2 s.
		LeanTween.cancel( uiTex_blood.gameObject);
		LeanTween.value( uiTex_blood.gameObject, (float t)=>
		{
			uiTex_blood.alpha = t;
		}, 
		                1.0f, 0.0f, 2);
	}
	
	#endregion


	IEnumerator IEnum_checkDepth()
	{
		while( true)
		{
			
			// Below stat.maxDepth the player loses 3 HP every 3 s and sees a warning.
			if( transform.position.y < stat.maxDepth)
			{
				stat.currentHp -= 3;

				ShowBloodUi();

				JUi.instance.ShowWarning( "Too Deep!");
			}
			else
			{
				JUi.instance.HideWaring();
			}
			
			
			
			// Death is detected on this 3-second tick, so it can come up to 3 s after HP runs out.
			if( stat.currentHp <= 0)
			{
				JUi.instance.HideWaring();
				Die();
				break;
			}
			
			
			yield return new WaitForSeconds( 3);
		}
		yield break;
	}




	void Update_survivalPoint( float score)
	{
		// Points go to both the run score and the lifetime total, and they are saved at once.
		UserShark.instance.currentScore += score;
		UserShark.instance.totalScore += score;
		UserShark.instance.Save();
		lb_survivalPoint.text = "Survival Score : " + UserShark.instance.currentScore.ToString( "0");
	}




	IEnumerator IEnum_updateHp()
	{
		while( true)
		{
			// 0.1 every 0.2 s is a steady drain of 0.5 HP per second.
			stat.currentHp -= 0.1f; // 점차 Hp감소
			slider_hp.value = stat.currentHp / stat.hp;
			yield return new WaitForSeconds( 0.2f);
		}
	}




	IEnumerator IEnum_updateStamina()
	{
		while( true)
		{
			slider_stamina.value = movement.currentStamina / stat.stamina;
			yield return null;
		}
	}


}
