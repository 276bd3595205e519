/*
 * Keeps a boat afloat: below y = 0 it raises drag and pushes up with a force scaled by mass, and
 * each frame it eases the hull back upright.
 */
using UnityEngine;

public class BoatAi : MonoBehaviour {
	
	BasicStat stat;
	
	void Awake () {
		stat=GetComponent<BasicStat>();
	}
	void Start()
	{
	}

	
	void Update () {

		if(transform.position.y < 0.0f)
		{
			rigidbody.drag = 0.5f;
			rigidbody.angularDrag=0.1f;
			rigidbody.AddForce(Vector3.up * Time.deltaTime * stat.mass*700);
		}
		else
		{
			rigidbody.drag = 0.05f;
			rigidbody.angularDrag=0.02f;
		}
		
		// Lerps toward a rotation that keeps only the yaw, removing pitch and roll.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, transform.eulerAngles.y, 0.0f), Time.deltaTime * 5f);
	}
	
	
	void Attacked()
	{
	}
	
	void Die()
	{
	}
}
