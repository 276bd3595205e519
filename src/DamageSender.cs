/*
 * Deals this object's attack damage to whatever its trigger touches, using the BasicStat found on
 * this object or, failing that, on its parent. The touched collider's tag picks the rule, and the
 * target's DamageController takes the hit. The root object is then sent "Attack" while the victim
 * still has HP, or a finishing message ("DestroySomething", "Eat" or "FreeMove") once it has none.
 * Start must run first, since it fills rootObj and stat.
 */
using UnityEngine;


/// <summary>
///  This is damage gemeration 
/// </summary>
public class DamageSender : MonoBehaviour{
	private GameObject rootObj;
	private BasicStat stat;

    private void Start()
    {
		// The stat holder is the root: this object when it carries BasicStat itself, otherwise its
		// parent, which is then expected to carry one.
		if( GetComponent<BasicStat>())
		{
			rootObj = gameObject;
		}
		else
		{
			rootObj = transform.parent.gameObject;
		}

		stat = rootObj.GetComponent<BasicStat>();
    }


	void OnTriggerEnter( Collider other)
	{
		GameObject enemy = null;

		switch (other.tag)
		{
			
			// 서로 물어뜯는 케이스
			case "Attackable":
				enemy  = other.GetComponent<DamageController>().rootObj;
				other.GetComponent<DamageController>().ApplyDamage( stat.attackPower);

				// HP is read after ApplyDamage, so a blow that empties it falls through to the
				// finishing branch at once.
				if( enemy.GetComponent<BasicStat>().currentHp > 0)
				{
					rootObj.SendMessage( "Attack");                                                        
				}
				else if( !other.GetComponent<DamageController>().isUntouchable) // 서로 물어뜯다 죽었을 경우, 오브젝트만 파괴 
				{
					rootObj.SendMessage( "DestroySomething", enemy);   
				}

				break;
			
			// 잡아먹는 케이스
			case "Eatable":
				enemy  = other.GetComponent<DamageController>().rootObj;

				// 자기 자신일 경우 아무것도 안함.
				if( enemy == rootObj)
				{
					break;
				}
				other.GetComponent<DamageController>().ApplyDamage( stat.attackPower);


				if( enemy.GetComponent<BasicStat>().currentHp > 0)
				{
					rootObj.SendMessage( "Attack");                                                        
				}
				else // 뜯어 먹음
				{
					rootObj.SendMessage( "Eat", enemy);   
				}
				break;


			// 플레이어에게 데미지 입히기
			case "PlayerHitBox":
				enemy  = other.GetComponent<DamageController>().rootObj;                                                
				other.GetComponent<DamageController>().ApplyDamage( stat.attackPower);
				if( enemy.GetComponent<BasicStat>().currentHp > 0)
				{
					rootObj.SendMessage( "Attack");
				}
				else 
				{
					// When the player's HP is gone, the attacker gets FreeMove.
					rootObj.SendMessage( "FreeMove");
				}
				break;

			default:
				break;
		}
	}
}
