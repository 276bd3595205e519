/*
 * Turns mouse drags into smoothed, decaying deltas read by other components: left-button drag
 * feeds delta_forMouseButton1 and middle-button drag feeds delta_forPanning. A lagging point
 * chases the cursor and each delta is their gap, so it fades after the mouse stops; nothing
 * updates while JuiClickCheck reports a UI click.
 */
using UnityEngine;

[RequireComponent(typeof(JuiClickCheck))]
public class Jinput_mouse : MonoBehaviour {
	public Vector3 delta_forMouseButton1;
	public Vector3 delta_forPanning;
	public float mouseDelta_damping = 30.0f;
	public bool isForMobile = true;

	Vector3 dummyPos;

	void Start()
	{
	}
	
	void Update()
	{
		if(!JuiClickCheck.instance.isUiClicked)
		{

			if(Input.GetMouseButtonDown(0))
			{
				// Reseeding the lag point at press keeps the first delta from jumping; both
				// buttons share this point.
				dummyPos = Input.mousePosition;
			}
			if(Input.GetMouseButton(0))
			{
				// Unscaled time keeps the smoothing rate when time is slowed or paused.
				dummyPos = Vector2.Lerp(dummyPos, Input.mousePosition, Time.unscaledDeltaTime * mouseDelta_damping);
				delta_forMouseButton1 = (Input.mousePosition - dummyPos) * 0.01f;
			}
			// The delta also decays with the button up, so motion coasts out.
			if(delta_forMouseButton1.magnitude > 0)
			{
				delta_forMouseButton1 = Vector3.Lerp(delta_forMouseButton1, Vector3.zero, Time.unscaledDeltaTime*mouseDelta_damping);
			}
			
			if(Input.GetMouseButtonDown(2))
			{
				dummyPos = Input.mousePosition;
			}
			if(Input.GetMouseButton(2))
			{
				dummyPos = Vector3.Lerp(dummyPos, Input.mousePosition, Time.deltaTime*mouseDelta_damping);
				delta_forPanning = (Input.mousePosition - dummyPos) * 0.01f;
			}
			
			if(delta_forPanning.magnitude > 0)
			{
				delta_forPanning = Vector3.Lerp(delta_forPanning, Vector3.zero, Time.deltaTime*mouseDelta_damping);
			}
			
			
		}	
	}	
}
