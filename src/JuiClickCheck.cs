/*
 * Flags whether a left press hit a layer-8 object within 100 units of uiCamera, clearing it on
 * release; Awake publishes the last-awakened instance for Jinput_mouse.
 */
using UnityEngine;

public class JuiClickCheck : MonoBehaviour 
{
	public Camera uiCamera;
	
	Ray ray;
	RaycastHit hit;
	
	public bool isUiClicked = false;
	public static JuiClickCheck instance;
	
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		if(uiCamera)
		{
			
			if(Input.GetMouseButtonDown(0))
			{
				ray = uiCamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100))
				{
					if(hit.transform.gameObject.layer == 8)
					isUiClicked = true;
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				isUiClicked = false;
			}
			
		}
	}
}
