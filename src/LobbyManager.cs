/*
 * Shows the shark's stats in the lobby and raises stat levels. Start waits one frame, loads saved
 * data into UserShark.instance, and then starts a loop. Every 0.1 seconds that loop rewrites the
 * labels and enables the level-up buttons only while statPoint is above zero. Each level-up
 * handler increments one level field, saves, and then loads again, so the next refresh shows
 * whatever Load reads back. OnClick_go switches to the game scene.
 */
using UnityEngine;
using System.Collections;

public class LobbyManager : MonoBehaviour 
{
	public UILabel lb_nameAndLevel; 
	public UILabel lb_stat1;
	public UILabel lb_stat2;
	public UILabel lb_availablePoint;

	public UIButton[] btns_levelUp;
	public Color color_btnActive;
	public Color color_btnDeactive;

	private IEnumerator Start () 
	{
		yield return null;
		UserShark.instance.Load();
		StartCoroutine( "IEnum_updateUI");

	}

	IEnumerator IEnum_updateUI()
	{
		yield return null;

		while( true)
		{
			lb_nameAndLevel.text = "<Lv." + UserShark.instance.level + "> " + "Shark";


			string line1 = "HP : " + UserShark.instance.hp.ToString("0");
			string line2 = "Stamina : " + UserShark.instance.stamina.ToString("0.0");
			string line3 = "Speed : " + UserShark.instance.speed.ToString("0");
			string line4 = "Dex : " + UserShark.instance.dex.ToString("0.0");
			string line5 = "Attack Power : " + UserShark.instance.attackPower.ToString("0.0");
			lb_stat1.text = line1 + "\n" + line2 + "\n" + line3 + "\n" + line4 + "\n" + line5;


			// Mass is shown times 100 and rounded, so 1.5 shows as "150 KG".
			string line6 = "Mass : "  + Mathf.RoundToInt( UserShark.instance.mass * 100).ToString("0") + " KG";
			// Depths are shown as absolute values, so −12.4 shows as "12 M".
			string line7 = "Minimum Depth : " + Mathf.RoundToInt(Mathf.Abs(UserShark.instance.minDepth)).ToString("0") + " M";
			string line8 = "Maximum Depth : " + Mathf.RoundToInt(Mathf.Abs(UserShark.instance.maxDepth)).ToString("0") + " M";
			lb_stat2.text = line6 + "\n" + line7 + "\n" + line8;

			lb_availablePoint.text = "Available Point : " + UserShark.instance.statPoint;
			
			
			
			
			
			// 능력치 레벨업 버튼 관리
			if( UserShark.instance.statPoint > 0)
			{
				// The buttons are re-enabled or greyed out on every refresh, so they follow
				// statPoint within 0.1 s.
				foreach( UIButton btn_levelUp in btns_levelUp)
				{
					btn_levelUp.enabled = true;
					btn_levelUp.GetComponent<UISprite>().color = color_btnActive;
				}
			}
			else
			{
				foreach( UIButton btn_levelUp in btns_levelUp)
				{
					btn_levelUp.enabled = false;
					btn_levelUp.GetComponent<UISprite>().color = color_btnDeactive;
				}
			}

			yield return new WaitForSeconds( 0.1f);
		}
		
	}


	public void OnClick_go()
	{
		// 게임 화면으로 전활
		UserBase.instance.LoadLevel( "3_game");
	}

	public void OnClick_hpUp()
	{
		// Nothing here checks statPoint, so the disabled buttons are the only gate on spending.
		UserShark.instance.lv_hp++;
		UserShark.instance.Save();
		UserShark.instance.Load();
	}



	public void OnClick_staminaUp()
	{
		UserShark.instance.lv_stamina++;
		UserShark.instance.Save();
		UserShark.instance.Load();
	}


	public void OnClick_SpeedUp()
	{
		UserShark.instance.lv_speed++;
		UserShark.instance.Save();
		UserShark.instance.Load();
	}


	public void OClikc_dexUp()
	{
		UserShark.instance.lv_dex++;
		UserShark.instance.Save();
		UserShark.instance.Load();
	}

	public void OnClick_attackPowerUp()
	{
		UserShark.instance.lv_attackPower++;
		UserShark.instance.Save();
		UserShark.instance.Load();
	}
}
