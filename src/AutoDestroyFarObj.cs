/*
 * Destroys this game object once it drifts farther than maxDistance from a named target, checking
 * twice a second.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyFarObj : MonoBehaviour {
	
	Transform target;
	public string targetObjName="player";
	public float maxDistance=250;

	IEnumerator Start () {
	
		target = GameObject.Find(targetObjName).transform;
		// The loop ends if the target is destroyed.
		while(target)
		{
			if(Vector3.Distance(transform.position,target.position) > maxDistance)
			{
				Destroy(gameObject);
				break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
