/*
 * Moves a jellyfish in random pulses. Every 1 to 6 seconds a coroutine checks depth, and below
 * stat.minDepth it gives the body an upward and a forward push and new turn rates. Update applies
 * water drag, buoyancy and those turns. After Die, the pulses stop and buoyancy rises from 300 to
 * 700 × mass per second. The object is then destroyed 30 seconds later, and OnDestroy lowers the
 * spawner's count.
 */
using UnityEngine;
using System.Collections;


/// <summary>
///  해파리가 상하부양요동을 각각 가지고 spawnpoint에서 생성되어 돌아다닌다.
/// </summary>
public class JellyFishAi : MonoBehaviour 
{
	private BasicStat stat;

	private ObjSpawner spawner;


	// 외부입력요소
	private float speed;
	public float rotSpeedY;
	public float rotSpeedX;	

	// 기본값
	public float normalSpeed = 50;
	public bool isAlive = true;




	void Awake () 
	{
		stat = GetComponent<BasicStat>();
		// The spawner is found in Awake, so OnDestroy can reach it even if Start never ran.
		spawner = GameObject.FindObjectOfType<ObjSpawner>();
	}
	
	void Start () 
	{
		StartCoroutine( "IEnum_freeMove");
	}


	public void Attack()
	{

	}
	public void Attacked()
	{
		print( "해파리 공격받음..");
	}


	public void Die()
	{
		// The guard keeps repeated Die calls from scheduling more than one delayed Destroy.
		if( isAlive)
		{
			print( "해파리 죽음..");
			
			isAlive = false;
			Destroy( gameObject, 30.0f);
		}

	}

	IEnumerator IEnum_freeMove()
		{
		while( true)
		{

			// 일정시간(1~6초 마다 방향이나 가는속도를 변경)
			float rand = Random.Range( 1.0f, 6.0f);

			// Above minDepth there is no pulse, and the jellyfish keeps drifting on its last turn
			// rates.
			if( transform.position.y < stat.minDepth)
			{
				float randForceY = Random.Range( 50.0f, 300.0f);
				float randForceZ = Random.Range( 50.0f, 300.0f);
				rigidbody.AddForce( transform.up * randForceY);
				rigidbody.AddForce( transform.forward * randForceZ);


				rotSpeedY = Random.Range( -20.0f, 20.0f);
				rotSpeedX = Random.Range( -10.0f, 10.0f);

			}


			yield return new WaitForSeconds( rand);

			// Life is checked after the wait, so the loop may end up to 6 s after death.
			if( !isAlive)
			{
				break;
			}

		}
		yield break;
	}





	void Update () 
	{

		if( transform.position.y < 0)
		{
			rigidbody.drag = 5;// 물속에 있으면 drag값이 높아져야 한다.


			if( isAlive)
			{
				rigidbody.AddForce( Vector3.up * Time.deltaTime * stat.mass * 300.0f);
				
				
				transform.Rotate( Vector3.up,  rotSpeedY * Time.deltaTime);
				transform.Rotate( Vector3.right,  rotSpeedX * Time.deltaTime);
				transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( 0, transform.eulerAngles.y, 0), Time.deltaTime * 1.0f);
			}
			else
			{
				// A dead jellyfish gets the stronger lift and no turning or levelling.
				rigidbody.AddForce( Vector3.up * Time.deltaTime * stat.mass * 700.0f);
			}
		}
		else
		{
			// Above water, drag drops to 0.1 and no lift is applied.
			rigidbody.drag = 0.1f;
		}

	}

	void OnDestroy()
	{
		print( "Script was destroyed");
		spawner.totalObjCount--;
	}

}
