/*
 * Resets the player's current score to zero when this scene starts.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	
	void Start () 
	{
		UserShark.instance.currentScore = 0;
	}
	
	void Update () 
	{
	
	}
}
