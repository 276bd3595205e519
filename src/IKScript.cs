/*
 * Pulls the animated left hand toward a target transform, with its strength read on each IK pass
 * from the animator's LHandWeight parameter.
 */
using UnityEngine;

public class IKScript : MonoBehaviour {

	public Animator animator;
	public Transform LHandPos1;
	public float LHandWeight;

	void Start()
	{
		animator = GetComponent<Animator>();
	}

	void OnAnimatorIK(int layerIndex)
	{
		LHandWeight = animator.GetFloat("LHandWeight");
		animator.SetIKPosition(AvatarIKGoal.LeftHand, LHandPos1.position);                
		animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, LHandWeight);
	}  
}
