/*
 * Turns acceleration input into PlayerMovementController calls. Both the Space key and the
 * on-screen accel button call Accel on press and Decel on release.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour 
{
	public GameObject[] activeWeaponLaunchers;
	private UIButton btn_shotWeapon1;
	private UIButton btn_shotWeapon2;
	private UIButton btn_accel;

	private PlayerMovementController movementController;

	void Awake () 
	{
		btn_accel = GameObject.Find( "btn_accel").GetComponent<UIButton>();
		movementController = GetComponent<PlayerMovementController>();
	}
	void Start () 
	{
		// The handler is added in Start, after Awake has found the button, and removed in
		// OnDestroy. Without that removal, the button would keep calling this destroyed
		// controller.
		UIEventListener.Get( btn_accel.gameObject).onPress += Onpress_accel;
	}
	void OnDestroy()
	{
		UIEventListener.Get( btn_accel.gameObject).onPress -= Onpress_accel;
	}

	public void OnPress_shotWeapon1( GameObject go, bool isPressed)
	{

	}


	public void OnClick_shotWeapon2( GameObject go)
	{

	}


	
	void Update () 
	{
		// Keyboard and button input both call the same two methods, so either one can end an
		// acceleration the other started.
		if( Input.GetKeyDown( KeyCode.Space))
		{
			movementController.Accel();
		}
		if( Input.GetKeyUp( KeyCode.Space))
		{
			movementController.Decel();
		}
	}


	public void Onpress_accel( GameObject go, bool isPressed)
	{
		if( isPressed)
		{
			movementController.Accel();
		}
		else
		{
			movementController.Decel();
		}
	}


}
