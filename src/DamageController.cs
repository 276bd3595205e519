/*
 * Subtracts damage from the BasicStat on this object or its parent, spawns an optional blood
 * effect, and sends Die or Attacked to that root. Each hit starts a one-second invulnerable
 * window, which never ends once health reaches zero.
 */
using UnityEngine;
using System.Collections;

public class DamageController : MonoBehaviour {
	
	BasicStat stat;
	
	[HideInInspector]public GameObject rootObj;
	
	public GameObject p_ptcBloodLoop;
	[HideInInspector]public bool isUntouchable;
	
	void Awake ()
	{
		if(GetComponent<BasicStat>())
		{
			rootObj = gameObject;	
		}
		else
		{
			// Without a BasicStat here, the parent is taken as the root that holds it.
			rootObj = transform.parent.gameObject;
		}

		stat=rootObj.GetComponent<BasicStat>();
	}
	
	public void ApplyDamage(float damage)
	{
		if(!isUntouchable){
			stat.currentHp-=damage;
		
			if(p_ptcBloodLoop)
			{
				GameObject obj=Instantiate(p_ptcBloodLoop,this.transform.position, Quaternion.identity) as GameObject;
				obj.transform.parent=rootObj.transform;
			}
			
			if(stat.currentHp<=0)
			{
				// Stopping by name first restarts the timer instead of running two at once.
				StopCoroutine("IEnum_controlUntouchable");
				StartCoroutine("IEnum_controlUntouchable",true);
				rootObj.SendMessage("Die");
			}
			else
			{
				StopCoroutine("IEnum_controlUntouchable");
				StartCoroutine("IEnum_controlUntouchable",false);
				rootObj.SendMessage("Attacked");
				
			}
		}
	}
	
	IEnumerator IEnum_controlUntouchable(bool isUntouchableForever)
	{
		
		yield return null;
		isUntouchable=true;
		yield return new WaitForSeconds(1);
		
		// After death the flag stays set, so any later hits are ignored.
		if(!isUntouchableForever)
			isUntouchable=false;
	}
}
