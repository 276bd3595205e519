/*
 * Maps one mouse axis or key to a per-frame camera adjustment for a chosen target, and is
 * serializable so the inspector can set it up. Value reads the selected mouse axis first and falls
 * back to the key only when the axis gives exactly zero.
 */
using UnityEngine;

public enum MouseCodeEnum { X = 0, Y, ScrollWheel }

[System.Serializable]
public class CameraControl {
	
	[SerializeField] private MouseCodeEnum mouseCode;
	[SerializeField] private KeyCode keyCode;
	[SerializeField] private TargetEnum target = TargetEnum.Distance;
	[SerializeField] private float stepSize = 1;


	/// <summary>
	/// Sets only the step, leaving mouseCode at X, so key-only controls still read Mouse X first.
	/// </summary>
	public CameraControl(){ StepSize = 1f; }
	public CameraControl(TargetEnum argTarget, KeyCode argKeyCode, float argStepSize)
	{	target = argTarget; keyCode = argKeyCode; stepSize = argStepSize;	}
	public CameraControl(TargetEnum argTarget, MouseCodeEnum argMouseCode, float argStepSize)
	{	target = argTarget; mouseCode = argMouseCode; stepSize = argStepSize;	}
	public CameraControl(TargetEnum argTarget, KeyCode argKeyCode, MouseCodeEnum argMouseCode, float argStepSize)
	{	target = argTarget; keyCode=argKeyCode; mouseCode = argMouseCode; stepSize = argStepSize; }

	//Propaties
	public TargetEnum Target{ get{return target;} set{target = value;} }
	public float StepSize{ get{return stepSize;} set{stepSize = value;} }
    public MouseCodeEnum MouseCode{ get{return mouseCode;} set{mouseCode = value;} }
    public KeyCode KeyCode{ get{return keyCode;} set{keyCode = value;} }

    public bool IsPressed{ get { return Input.GetKey(keyCode);} }
    public float Value
    {
        get
        {
            float result = 0f;
            switch (mouseCode)
            {
                case MouseCodeEnum.ScrollWheel:
				// Scroll is negated, so scrolling forward gives a negative value; the factor 100
				// and deltaTime scale it per frame.
				result = -Input.GetAxis("Mouse ScrollWheel") * StepSize * 100f * Time.deltaTime;
				break;
            case MouseCodeEnum.X:
				result = Input.GetAxis("Mouse X") * StepSize * 100 * Time.deltaTime;
				break;
            case MouseCodeEnum.Y:
				result = Input.GetAxis("Mouse Y") * StepSize * 100 * Time.deltaTime;
				break;
            }
            
            // With StepSize 2 at 60 fps, a held key yields about 0.033 per frame.
            if(result==0 && IsPressed)
            {
				result = StepSize*Time.deltaTime;
            }

            return result;

        }

    }
}
