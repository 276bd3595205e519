/*
 * Drives a non-player fish through wandering, chasing the player and fleeing. Each behaviour is a
 * coroutine that only sets speed and turn rates, and Update turns those into rotation, forward
 * force, buoyancy and drag. Switching behaviour always goes through StopAllCoroutines and then
 * starts the next coroutine by name. Only the wandering coroutine restarts the danger check, so
 * the fish notices the player again only after it returns to wandering. The fish's Type decides
 * the reaction to danger or a hit: Eatable flees, Hostile chases, Uneatable carries on.
 */
using UnityEngine;
using System.Collections;

public class FishAi : MonoBehaviour {
	private Animation ani;
	private BasicStat stat;

	private ObjSpawner spawner;

	// public
	public enum Type
	{
		Hostile   = 0,
		Eatable   = 1,
		Uneatable = 2
	}
	public Type type = Type.Eatable;

	public enum State
	{
		Flee     = 0,
		Chase    = 1,
		FreeMove = 2
	}
	public State state = State.FreeMove;

	public string swimAniName;

	public float sightAngleHaf = 70;


	// private
	private float buoyancy;
	private float normalSpeedForce;

	// 외부입력요소
	public float speed;
	public float rotSpeedY;
	public float rotSpeedX;

	// 액션범위
	RaycastHit hit;

	public Transform player;


	private bool isAlive = true;

	void Start () 
	{
		spawner = GameObject.FindObjectOfType<ObjSpawner>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		ani = transform.GetComponentInChildren<Animation>();
		stat = GetComponent<BasicStat>();
		// Buoyancy grows with mass. For example, mass 2 gives 1000, which Update scales by
		// deltaTime.
		buoyancy = stat.mass * 500;

		StartCoroutine( "IEnum_checkDanger");
		StartCoroutine( "IEnum_freeMove");


		// This is the base for every speed range below. For example, speed 10 and mass 2 give 20,
		// so wandering in open water picks 10 to 30.
		normalSpeedForce = stat.speed * stat.mass;
		speed = normalSpeedForce;
	}


	IEnumerator IEnum_checkDanger()
	{
		while( true)
		{
			// Fires when the player is within 40 units and less than 60° off the fish's forward
			// direction, that is, in front of it.
			if( Vector3.Distance( player.position, transform.position) < 40.0f && Vector3.Angle( transform.forward, player.position - transform.position) < 60.0f)
			{

					switch (type)
					{
						case Type.Eatable:
							// StopAllCoroutines also ends this danger loop at its next yield,
							// while the flee coroutine started after it keeps running.
							StopAllCoroutines();
							StartCoroutine( "IEnum_fleeMove");
							break;

						// An uneatable fish ignores the player and keeps wandering.
						case Type.Uneatable:
							break;

						case Type.Hostile:
							StopAllCoroutines();  // 어슬렁 거리는 패턴 중지
							StartCoroutine( "IEnum_atackMove");
							break;
					}
				
				
				
					
			}
				 
			yield return new WaitForSeconds( 0.3f);
		}
	}



	public void FreeMove()
	{
		StopAllCoroutines();
		StartCoroutine( "IEnum_freeMove");
	}
	IEnumerator IEnum_freeMove()
	{
	
		state = State.FreeMove;
		StartCoroutine( "IEnum_checkDanger");

		while( true)
		{
			
			// 일정시간(2~5초 마다 방향이나 가는속도를 변경)
			float rand = Random.Range( 2.0f, 5.0f);
			Ray ray = new Ray( transform.position, transform.forward);



			Debug.DrawRay( transform.position, transform.forward * 20, Color.yellow, 0.5f);
			// An obstacle within 20 units ahead slows the fish to 10–30% of normal and allows
			// sharper turns. Turn rates are scaled by dex × 0.02, so dex 50 gives the raw ±90°/s
			// yaw.
			if(Physics.Raycast(ray, out hit, 20.0f))
			{
				print( "잔방에 뭔가 있다. " + hit.transform.name);
				speed = Random.Range( normalSpeedForce * 0.1f, normalSpeedForce * 0.3f);
				rotSpeedY = Random.Range( -90.0f, 90.0f) * stat.dex * 0.02f;
				rotSpeedX = Random.Range( -30.0f, 30.0f) * stat.dex  * 0.02f;
			}
			else
			{
				// In open water it swims at 50–150% of normal speed and turns gently.
				speed = Random.Range( normalSpeedForce * 0.5f, normalSpeedForce * 1.5f);
				rotSpeedY = Random.Range( -20.0f, 20.0f) * stat.dex * 0.02f;
				rotSpeedX = Random.Range( -10.0f, 10.0f) * stat.dex  * 0.02f;
			}


			yield return new WaitForSeconds( rand);
		}
	}




	public void Attack()
	{
		print( "적이 플레이어를 공격");
	}

	IEnumerator IEnum_atackMove()
	{
		print( "공격모드 시작..");

		state = State.Chase;
	

		float fightDuration = 0;
		while( true)
		{
			// Each pass waits 0.1 s, so this roughly counts seconds; it rises even while the
			// player is out of range.
			fightDuration += 0.1f;
			if( Vector3.Distance( player.position, transform.position) < 50.0f)
			{
				
				// With the player within 30° ahead, the fish charges at 2–3× normal speed.
				if( Vector3.Angle( transform.forward, player.position - transform.position) < 30.0f)
				{
					speed = Random.Range( normalSpeedForce * 2, normalSpeedForce * 3.0f); // 속이 훤이 보이는 느낌이면 돌격으로..
				}
				else
				{
					speed = Random.Range( normalSpeedForce * 1, normalSpeedForce * 1.5f);
				}
				

				if( fightDuration > 60.0f) // 60초간 싸웠는데 안죽으면..
				{
					StopAllCoroutines();
					StartCoroutine( "IEnum_fleeMove");
					break;
				}

				// Flees once its current HP falls below 10.
				if( stat.currentHp < 10.0f)
				{
					StopAllCoroutines();
					StartCoroutine( "IEnum_fleeMove");
					break;
				}

			}
			yield return new WaitForSeconds( 0.1f);
		}
	}

	IEnumerator IEnum_fleeMove()
	{
		print( "도망모드 시작");
	
		state = State.Flee;

		// Keeps re-rolling a fast speed and sharp turns every 1–3 s until the player is 200 units
		// away, then goes back to wandering.
		while( Vector3.Distance( player.position, transform.position) < 200.0f)
		{
			float rand = Random.Range( 1.0f, 3.0f);
			speed = Random.Range( normalSpeedForce * 1.5f, normalSpeedForce * 3.0f);
			rotSpeedY = Random.Range( -90.0f, 90.0f) * stat.dex * 0.02f;
			rotSpeedX = Random.Range( -30.0f, 30.0f) * stat.dex  * 0.02f;

			yield return new WaitForSeconds( rand);
		}

		StopAllCoroutines();
		StartCoroutine( "IEnum_freeMove");

		print( "도망성공...");

		yield break;
	}

	/// <summary>
	/// Clearing isAlive makes Update skip everything, and the body becomes a kinematic trigger with
	/// its swim animation frozen.
	/// </summary>
	public void Die()
	{
		isAlive = false;
		collider.isTrigger = true;
		rigidbody.isKinematic = true;
		StopAllCoroutines();
		ani[swimAniName].speed = 0;
	}


	public void Attacked()
	{
		switch (type)
		{
			case Type.Eatable:
				StopAllCoroutines();
				StartCoroutine( "IEnum_fleeMove");
				break;
			
			case Type.Uneatable:
				break;
			
			case Type.Hostile:
				StopAllCoroutines();  // 어슬렁 거리는 패턴 중지
				StartCoroutine( "IEnum_atackMove");
				break;
		}

	}


	void Update() 
	{
		if( isAlive)
		{
			switch (state)
			{
				case State.FreeMove:
					transform.Rotate( Vector3.up, rotSpeedY * Time.deltaTime);
					transform.Rotate( Vector3.right, rotSpeedX * Time.deltaTime);
					break;
				
				case State.Chase:
					 // Chase steers only by easing forward toward the player, at the slow rate
					 // deltaTime × 0.1, and ignores the turn rates.
					 transform.forward = Vector3.Lerp( transform.forward, (player.position - transform.position), Time.deltaTime * 0.1f);
					break;
				
				case State.Flee:
					transform.Rotate( Vector3.up, rotSpeedY * Time.deltaTime);
					transform.Rotate( Vector3.right, rotSpeedX * Time.deltaTime);
					break;
			}
			
			
			
			// y = 0 is the water line. Above it there is no thrust or buoyancy, only gravity and
			// low drag.
			if( transform.position.y < 0)
			{
				rigidbody.AddForce( transform.forward * Time.deltaTime * speed);// 물속에 있으면.( 수직상승이나 수직하강은 물리연산과 관련없이 강제로 이동 )
				rigidbody.AddForce( Vector3.up * Time.deltaTime * buoyancy);// 물속에 있으면 부력이 생긴다. 어느수준까지는 위로 올라오고 그 수준이상 올라오면 빠르게 중력이 적용된다.
				rigidbody.drag = 5.0f;  // 물속이므로 drag값이 높아야 한다.
			}
			else
			{
				rigidbody.drag = .5f;  // 뭍에서는 drag값이 낮아야 한다.
			}


			// Pitch and roll are eased back to level every frame, keeping yaw, so the X turn rate
			// only tilts the fish briefly.
			transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( 0, transform.eulerAngles.y, 0), Time.deltaTime * 1.0f);
			
			
			
			// 속도에 따른 애니메이션 속도 컨트롤
			float speedRatio = (speed - normalSpeedForce) / normalSpeedForce;
			// This equals speed / normalSpeedForce. For example, double speed plays the swim
			// animation at 2× and normal speed at 1×.
			ani[ swimAniName].speed = (speedRatio + 1.0f);
			
		}
	}

	void OnDestroy()
	{
		print( "Script was destroyed");
		// Lowering the spawner's live count lets it spawn a replacement.
		spawner.totalObjCount--;


	}

}
