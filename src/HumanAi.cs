/*
 * Keeps a human body bobbing in or standing out of water, judged by whether y is below 0. A
 * 0.3-second loop switches between a paddling and a standing animation. Update sets drag and lift
 * every frame and levels the body. Die stops the loop and turns the body into a non-gravity
 * kinematic trigger.
 */
using UnityEngine;
using System.Collections;

public class HumanAi : MonoBehaviour 
{
	private BasicStat stat;
	private Animator ani;
	private bool isAlive = true;

	private void Awake()
	{
		stat = GetComponent<BasicStat>();
		ani = GetComponentInChildren<Animator>();
	}

	void Start () 
	{
		StartCoroutine( "IEnum_checkDepth");

	}

	IEnumerator IEnum_checkDepth()
	{
		while( isAlive)
		{
			if( transform.position.y < 0)
			{
				ani.Play( "dogPaddle");
			}
			else
			{
				ani.Play( "IdleStand");
			}
			yield return new WaitForSeconds( 0.3f);
		}
		yield break;
	}


	void Update () 
	{
		if( isAlive)
		{
			if( transform.position.y < 0)
			{
				rigidbody.drag = .5f; // 물속에서는 drag가 높다.
				rigidbody.angularDrag = .2f;
				// Lift applies only below −3, at mass × 600 per second. Between 0 and −3 only drag
				// acts.
				if( transform.position.y < -3)
				{
					rigidbody.AddForce( Vector3.up * Time.deltaTime * stat.mass  * 600);
				}

			}
			else
			{
				rigidbody.drag = .05f; // 땅 위에서는 drag가 낮다.
				rigidbody.angularDrag = .1f;
			}
			
			// Pitch and roll are pulled back to level at rate 5, much faster than the fish,
			// keeping yaw.
			transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( 0, transform.eulerAngles.y, 0), Time.deltaTime * 5.0f);
		}

		// The animated child is pinned to the body's origin every frame, even after death.
		ani.transform.localPosition = Vector3.zero;
	}

	public void Attacked()
	{
	}

	public void Die()
	{
		isAlive = false;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		collider.isTrigger = true;
	}
}
