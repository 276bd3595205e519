/*
 * Fades animator layer 1 in and out continuously, moving its weight back and forth between 0 and
 * 1.
 */
using UnityEngine;

public class LayerMaskExampleScript : MonoBehaviour {

	#region Variables
	
	Animator animator;
	
	public float weight;
	public float startTime;
	public float timer;
	public bool timerBool=true;
	#endregion
	
	#region Unity Methods
	
	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	// Update is called once per frame
	void Update () 
	{
		if(weight==1&&timerBool)
		{
			startTime=Time.time;
			timerBool=false;
		}
		else if(weight==0 && timerBool==false)
		{
			startTime=Time.time;
			timerBool=true;
		}
		// At 0.7 per second a full fade takes about 1.43 seconds; Lerp clamps, so weight lands
		// exactly on 1 or 0, which triggers the switch.
		timer=(Time.time-startTime)*0.7f;
		if(timerBool==true)
			weight=Mathf.Lerp(0, 1, timer);
		else
			weight=Mathf.Lerp(1, 0, timer);
		animator.SetLayerWeight(1,weight);
	}
	
	#endregion
}
