/*
 * Runs components that no scene sets up, on bare GameObjects whose fields each test wires by hand.
 * Input is fed by setting Input state and calling Engine.Step once per frame. Mouse and Fingers
 * are the per-frame input helpers. Touch builds a touch reader for a chosen device type, so
 * SystemInfo.deviceType is set before that component's first step. World's constructor resets the
 * engine before each test, so objects and input never carry over between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The author's components that no scene of the game holds, each on a short setup of its own.
public class ComponentTests : World
{
	/// <summary>
	/// Listener for J27's SendMessage calls; it records method names in arrival order, so the test
	/// can check that down came before up.
	/// </summary>
	class Recorder : MonoBehaviour
	{
		public List<string> heard = new List<string>();
		void Down() { heard.Add("down"); }
		void Up() { heard.Add("up"); }
	}

	/// <summary>
	/// Each call makes a new GameObject, so components share an object only when a test adds them
	/// to the same one.
	/// </summary>
	static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// One frame of mouse input: position and button 0 are set before the step, so components read
	/// them on that frame.
	/// </summary>
	static void Mouse(float x, float y, bool held)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, held);
		Engine.Step();
	}

	[Fact]
	public void J24_AClickFlagStaysUpForOneFrame()
	{
		var checker = Make<JUiButtonChecker>("buttons");
		// The handler sets the flag at once; the single Engine.Step that follows must clear it
		// again.
		checker.OnClick_actionButton();
		Assert.True(checker.isActionButtonClicked);
		Engine.Step();
		Assert.False(checker.isActionButtonClicked);
		checker.OnClick_changeNextWeapon();
		Assert.True(checker.isChangeNextWeaponClicked);
	}

	[Fact]
	public void J25_APressOnLayer8IsAUiPressAndOtherDragsGiveDeltasThatDecay()
	{
		var mouse = Make<Jinput_mouse>("input");
		// Relies on the Jinput_mouse object already carrying a JuiClickCheck once the component is
		// added; the UI camera is a separate new object.
		mouse.GetComponent<JuiClickCheck>().uiCamera = Make<Camera>("uiCamera");
		var button = Make<Collider>("button");
		// Layer 8 is the layer treated as UI here; at z 10 the collider is where the press at
		// 640,360 is expected to hit it.
		button.gameObject.layer = 8;
		button.transform.position = new Vector3(0, 0, 10);
		Mouse(640, 360, true);
		Assert.True(JuiClickCheck.instance.isUiClicked);
		Mouse(900, 360, true);
		// A drag that began on the UI must leave the mouse delta at zero.
		Assert.Equal(0, mouse.delta_forMouseButton1.x);
		Mouse(900, 360, false);
		Assert.False(JuiClickCheck.instance.isUiClicked);
		// This press misses the collider, so the 190 pixel move to 200,10 must give a positive x
		// delta.
		Mouse(10, 10, true);
		Mouse(200, 10, true);
		Assert.True(mouse.delta_forMouseButton1.x > 0.1f);
		Mouse(200, 10, false);
		// After release the delta must fade below 0.01 within 0.2 seconds rather than drop at
		// once.
		Run(0.2f);
		Assert.True(mouse.delta_forMouseButton1.magnitude < 0.01f);
		// Paused, with time scale zero, a drag still gives a delta.
		Time.timeScale = 0;
		Mouse(10, 10, true);
		Mouse(200, 10, true);
		Assert.True(mouse.delta_forMouseButton1.x > 0.1f);
	}

	static Jinput_touch Touch(DeviceType device)
	{
		SystemInfo.deviceType = device;
		var touch = Make<Jinput_touch>("touch");
		touch.dummy_forTouch1 = new GameObject("dummy1").transform;
		touch.dummy_forTouch2 = new GameObject("dummy2").transform;
		Engine.Step();
		return touch;
	}

	static void Fingers(params float[] xs)
	{
		// The list is rebuilt each frame, so the argument count is the number of fingers down; y
		// stays at 100 and only x moves.
		Input.touches.Clear();
		foreach (float x in xs) Input.touches.Add(new UnityEngine.Touch(new Vector2(x, 100)));
		Engine.Step();
	}

	[Fact]
	public void J26_OneAndTwoFingerPansAndThePinchGiveDeltas()
	{
		var touch = Touch(DeviceType.Handheld);
		Fingers(100);
		Fingers(200);
		Assert.True(touch.deltaPos_forOneTouch.x > 0);
		// The first two-finger frame is the reference, and the next frame's 50 pixel shift of both
		// fingers gives the pan delta.
		Fingers(100, 300);
		Fingers(150, 350);
		Assert.True(touch.deltaPos_forTwoTouch.x > 0);
		// The fingers go from 200 to 400 apart, so the distance delta is positive.
		Fingers(50, 450);
		Assert.True(touch.deltaDistacne_forTwoTouch > 0);
	}

	[Fact]
	public void J26_AFingerAlreadyDownWhenItStartsGivesNoDelta()
	{
		// The finger is down before Touch builds the component, so its first frame has no earlier
		// position to compare with.
		Input.touches.Add(new UnityEngine.Touch(new Vector2(300, 100)));
		Assert.Equal(0, Touch(DeviceType.Handheld).deltaPos_forOneTouch.x);
	}

	[Fact]
	public void J26_TouchesCountOnlyOnHandheldDevices()
	{
		var touch = Touch(DeviceType.Desktop);
		Fingers(100);
		Fingers(200);
		Assert.Equal(0, touch.deltaPos_forOneTouch.x);
	}

	[Fact]
	public void J27_TheMouseLooksAroundWithinItsClampsAndSendsDownAndUp()
	{
		var look = Make<JInput_lookAround>("look");
		look.camera = look.gameObject.AddComponent<Camera>();
		look.mouseDelta = look.gameObject.AddComponent<Jinput_mouse>();
		var recorder = Make<Recorder>("listener");
		look.obj_forSendMessage = recorder.gameObject;
		look.method_forMouseDown = "Down";
		look.method_forMouseUp = "Up";
		Mouse(0, 0, true);
		// Twenty frames of 500 pixel steps on both axes run far past the clamps; the last call
		// releases the button so that Up is sent.
		for (int frame = 0; frame < 20; frame++) Mouse(frame * 500, frame * 500, true);
		Mouse(10000, 10000, false);
		Assert.Equal(120, look.transform.eulerAngles.y, 1);
		// eulerAngles keeps angles in 0 to 360, so 320 on x is a pitch of minus 40.
		Assert.Equal(320, look.transform.eulerAngles.x, 1);
		Assert.Equal(new[] { "down", "up" }, recorder.heard);
	}

	[Fact]
	public void J28_PanningMovesTheCameraAndTheTargetTogether()
	{
		var pan = Make<JInput_panning>("pan");
		pan.camera = Make<Camera>("camera");
		pan.camera.transform.position = new Vector3(0, 0, -10);
		pan.target = new GameObject("target").transform;
		Input.mousePosition = Vector3.zero;
		// Button 2 is the middle button; this first step records the press at the origin before
		// the drag starts.
		Input.SetMouseButton(2, true);
		Engine.Step();
		for (int frame = 1; frame <= 10; frame++)
		{
			Input.mousePosition = new Vector3(frame * 100, 0, 0);
			Engine.Step();
		}
		Assert.True(pan.camera.transform.position.x < -0.1f);
		Assert.Equal(pan.camera.transform.position.x, pan.target.position.x, 4);
		// Camera and target must stay their starting 10 units apart, to three places.
		Assert.Equal(10, Vector3.Distance(pan.camera.transform.position, pan.target.position), 3);
	}

	[Theory]
	[InlineData(DeviceType.Handheld, 10)]
	[InlineData(DeviceType.Desktop, 60)]
	public void J29_APinchZoomsTheViewWithinItsLimitsOnHandheldsOnly(DeviceType device, float fov)
	{
		SystemInfo.deviceType = device;
		var zoom = Make<JInput_zoom>("zoom");
		zoom.camera = zoom.gameObject.AddComponent<Camera>();
		var touch = zoom.GetComponent<Jinput_touch>();
		touch.dummy_forTouch1 = new GameObject("dummy1").transform;
		touch.dummy_forTouch2 = new GameObject("dummy2").transform;
		Engine.Step();
		// The fingers start 100 apart and part by 60 more each frame, reaching 2440 by frame 39;
		// the handheld view must stop at 10 degrees, while the desktop view stays at 60.
		for (int frame = 0; frame < 40; frame++) Fingers(500 - frame * 30, 600 + frame * 30);
		Assert.Equal(fov, zoom.camera.fieldOfView);
	}

	[Fact]
	public void J30_AMouseAxisOrAHeldKeyGivesTheStep()
	{
		var control = new CameraControl(TargetEnum.Distance, KeyCode.Space, MouseCodeEnum.ScrollWheel, 1);
		Input.SetAxis("Mouse ScrollWheel", 0.1f);
		// A scroll of 0.1 must give minus 0.2 and a held Space 0.02; with neither, the value is
		// zero.
		Assert.Equal(-0.2f, control.Value, 4);
		Input.SetAxis("Mouse ScrollWheel", 0);
		Assert.Equal(0, control.Value);
		Input.SetKey(KeyCode.Space, true);
		Assert.Equal(0.02f, control.Value, 4);
	}

	[Fact]
	public void J31_TheEdgeEffectPassesTheThresholdSquaredAndBlits()
	{
		var edge = Make<Camera>("camera").gameObject.AddComponent<EdgeDetectEffect>();
		edge.shader = new Shader();
		Engine.Step();
		// 0.04 is 0.2 squared; the material handed to Graphics carries it under _Treshold and uses
		// the effect's own shader.
		Assert.Equal(0.04f, Graphics.lastMaterial.GetFloat("_Treshold"), 5);
		Assert.Same(edge.shader, Graphics.lastMaterial.shader);
		Assert.NotNull(Graphics.lastDestination);
	}

	[Fact]
	public void J32_TheLeftHandGoalAndWeightComeFromTheAnimatorEachPass()
	{
		var animator = Make<Animator>("body");
		var ik = animator.gameObject.AddComponent<IKScript>();
		ik.LHandPos1 = new GameObject("hand").transform;
		ik.LHandPos1.position = new Vector3(1, 2, 3);
		animator.SetFloat("LHandWeight", 0.7f);
		Engine.Step();
		Assert.Equal(new Vector3(1, 2, 3), animator.GetIKPosition(AvatarIKGoal.LeftHand));
		Assert.Equal(0.7f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
	}

	[Fact]
	public void J33_LayerOnesWeightRampsUpThenDown()
	{
		var animator = Make<Animator>("body");
		animator.gameObject.AddComponent<LayerMaskExampleScript>();
		Run(0.7f);
		// xUnit rounds both sides to one decimal place here, so after 0.7 seconds the weight must
		// round to 0.5.
		Assert.Equal(0.49f, animator.GetLayerWeight(1), 1);
		Run(0.74f);
		Assert.Equal(1, animator.GetLayerWeight(1));
		Run(0.7f);
		// After reaching 1, the weight must fall back to between 0.2 and 0.8 within the next 0.7
		// seconds.
		Assert.InRange(animator.GetLayerWeight(1), 0.2f, 0.8f);
	}
}
