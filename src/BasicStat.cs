/*
 * Holds an object's tunable stats, copying hp into currentHp and mass into the rigidbody on Awake.
 */
using UnityEngine;

public class BasicStat : MonoBehaviour {
	
	
	public string objName;
	public float mass;
	public float hp;
	public float stamina;
	public float speed;
	public float dex;
	public float attackPower;
	public float minDepth;
	public float maxDepth;
	public float expPoint;
	[HideInInspector]public float currentHp;
	[HideInInspector]public float currentGameScore;
	
	public int level=1;	
	
	void Awake () {
		currentHp=hp;
		rigidbody.mass = mass;
		// Scales experience by level to the power 0.6, so level 4 gives about 2.3 times the base
		// value.
		expPoint *= Mathf.Pow(level, 0.6f);
	}
	void Start () {
		
		
	}
}
