using UnityEngine;

/// <summary>
/// An on-screen stick, fed by the press and drag that NGUI delivers to its widget. A press starts
/// the stick where it lands; input is the offset dragged since, within radius, -1 to 1 on each axis.
/// </summary>
public class MultiTouchJoystic : MonoBehaviour 
{
	public float radius = 100;

	[HideInInspector]public Vector2 input;
	[HideInInspector]public float inputPower;
	[HideInInspector]public Vector2 inputDelta; // 이번 프레임의 이동량
	[HideInInspector]public bool isDynamicJoysticPressed;

	Vector2 offset;
	Vector2 lastInput;

	void OnPress( bool isPressed)
	{
		isDynamicJoysticPressed = isPressed;
		offset = Vector2.zero;
		input = Vector2.zero;
		lastInput = Vector2.zero;
		inputDelta = Vector2.zero;
		inputPower = 0;
	}

	void OnDrag( Vector2 delta)
	{
		offset += delta;
		input = Vector2.ClampMagnitude( offset, radius) / radius;
		inputPower = input.magnitude;
	}

	void Update()
	{
		inputDelta = input - lastInput;
		lastInput = input;
	}
}
