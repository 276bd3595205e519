/*
 * Builds every scene's objects in code. Start registers the three scene builders, makes the
 * objects meant to outlive scenes, then loads the loading scene. Engine.Load clears the root
 * objects not kept, runs the registered builder and only then wakes the new components, so a
 * builder can wire fields between components before any Awake runs. Obj, Label, Button, Sphere and
 * Clip are the shared makers. Game also makes creature prefabs through Creature and its wrappers,
 * and these stay out of the running scene until Instantiate copies them.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with the names, tags, children and inspector values that the
/// scripts look up; art, sound and animation are blank placeholders.
/// </summary>
public static class Scenes
{
	// The objects kept across scenes, made once, then the loading scene.
	public static void Start()
	{
		// Builders must be registered before Load, which logs an error and loads nothing for a
		// scene name it does not know.
		Engine.Register( "1_loading", Loading);
		Engine.Register( "2_lobby", Lobby);
		Engine.Register( "3_game", Game);
		new GameObject( "AppInfo").AddComponent<AppInfo>();
		// Preset to the scene that follows the loading scene, the same value UserBase.LoadLevel
		// stores before it opens "1_loading".
		new GameObject( "UserShark").AddComponent<UserShark>().nextSceneName = "2_lobby";
		new GameObject( "0_JNative").AddComponent<JGoogleNative>();
		Engine.Load( "1_loading");
	}

	/// <summary>
	/// A child is placed at its parent's origin, so its world position follows the parent's; Popup
	/// relies on this to move a whole panel with its labels.
	/// </summary>
	static GameObject Obj( string name, GameObject parent = null)
	{
		var go = new GameObject( name);
		if( parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>
	/// Text defaults to empty, and Program.Show lists no label whose text is empty, so such a label
	/// stays unseen until its text is set.
	/// </summary>
	static UILabel Label( string name, GameObject parent, string text = "")
	{
		var label = Obj( name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The sprite gives the button a widget; with a null onClick the click list stays empty, so an
	/// OnClick on that object does nothing.
	/// </summary>
	static UIButton Button( string name, GameObject parent, Action onClick)
	{
		var button = Obj( name, parent).AddComponent<UIButton>();
		button.gameObject.AddComponent<UISprite>();
		if( onClick != null)
			button.onClick.Add( onClick);
		return button;
	}

	/// <summary>
	/// Two of these spheres meet in Physics.Step only when at least one is a trigger and they do
	/// not hang under the same Rigidbody.
	/// </summary>
	static Collider Sphere( GameObject go, float radius, bool isTrigger)
	{
		var c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = isTrigger;
		return c;
	}

	static AudioClip Clip( string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static void Loading()
	{
		var load = Obj( "LoadManager").AddComponent<LoadManager>();
		load.obj_grades = Obj( "obj_grades");
		// Inactive from the start, so none of its components wake or run until the object is
		// activated.
		load.obj_grades.SetActive( false);
	}

	static void Lobby()
	{
		var root = Obj( "UI Root");
		root.AddComponent<UIRoot>();
		root.AddComponent<JUiRootAutoResolutionFit>();

		var lobby = Obj( "LobbyManager").AddComponent<LobbyManager>();
		lobby.lb_nameAndLevel = Label( "lb_nameAndLevel", root);
		lobby.lb_stat1 = Label( "lb_stat1", root);
		lobby.lb_stat2 = Label( "lb_stat2", root);
		lobby.lb_availablePoint = Label( "lb_availablePoint", root);
		lobby.color_btnActive = new Color( 1, 0.8f, 0.2f);
		lobby.color_btnDeactive = new Color( 0.5f, 0.5f, 0.5f);
		// Each handler is bound to this LobbyManager when its button is made, so Program's click
		// command on a button's name reaches that handler through UIButton's list.
		lobby.btns_levelUp = new[] {
			Button( "btn_hpUp", root, lobby.OnClick_hpUp),
			Button( "btn_staminaUp", root, lobby.OnClick_staminaUp),
			Button( "btn_speedUp", root, lobby.OnClick_SpeedUp),
			Button( "btn_dexUp", root, lobby.OClikc_dexUp),
			Button( "btn_attackPowerUp", root, lobby.OnClick_attackPowerUp)
		};
		Button( "btn_go", root, lobby.OnClick_go);

		var title = Label( "lb_title", root);
		var texts = title.gameObject.AddComponent<JLangPrefab>();
		texts.eng = "Shark";
		texts.kor = "상어";
		texts.jap = "サメ";
		texts.spa = "Tiburón";
		title.gameObject.AddComponent<JLangSimple>().jlangPrefab = texts;

		Label( "lb_fps", root).gameObject.AddComponent<JFramePerSecond>();
	}

	static GameObject Popup( string name, GameObject parent, JPopup popup, params string[] buttons)
	{
		var go = Obj( name, parent);
		go.AddComponent<UILabel>();
		Label( "lb_title", go);
		foreach( string button in buttons)
			Button( button, go, button == "btn_no" ? (Action)popup.OnClick_no : popup.OnClick_Ok);
		// With UI Root at the origin, the popup and the labels under it sit at world x = 1500,
		// which Program.Show treats as hidden, so a popup is listed only once it is moved below
		// 1500.
		go.transform.localPosition = new Vector3( 1500, 0, 0);
		return go;
	}

	static void Game()
	{
		Obj( "GameManager").AddComponent<GameManager>();

		var ui = Obj( "UI Root");
		ui.AddComponent<UIRoot>();
		var jui = Obj( "JUi", ui).AddComponent<JUi>();
		jui.lb_message = Label( "lb_message", ui);
		jui.lb_gameMsg_lower = Label( "lb_gameMsg_lower", ui);
		jui.lb_gameMsg_upper = Label( "lb_gameMsg_upper", ui);
		jui.lb_warnig = Label( "lb_warnig", ui);
		// Program.Show leaves out a disabled label even when it has text.
		jui.lb_warnig.enabled = false;

		var popup = Obj( "JPopup", ui).AddComponent<JPopup>();
		popup.popups = new[] {
			Popup( "popup_ok", ui, popup, "btn_ok"),
			Popup( "popup_yesOrNo", ui, popup, "btn_yes", "btn_no"),
			Popup( "popup_textField", ui, popup, "btn_ok", "btn_no")
		};
		// Index 2 is popup_textField, so the text field label hangs under that popup and moves
		// with it.
		popup.lb_textField = Label( "lb_textField", popup.popups[2]);

		Obj( "slder_hp", ui).AddComponent<UISlider>();
		Obj( "slider_stamina", ui).AddComponent<UISlider>();
		Obj( "texture_blood", ui).AddComponent<UITexture>().alpha = 0;
		Label( "lb_score", ui, "Survival Score : 0");
		// No click handler; the start position (500, -250) is set before
		// JUiAutoPositionForMultiResolution is added, and that component wakes only after the
		// builder returns.
		var accel = Button( "btn_accel", ui, null);
		accel.transform.localPosition = new Vector3( 500, -250, 0);
		accel.gameObject.AddComponent<JUiAutoPositionForMultiResolution>();
		// Both sticks take OnPress and OnDrag as messages, so Program's press and drag commands
		// drive them by these names.
		Obj( "joystick_touch_left", ui).AddComponent<MultiTouchJoystic>();
		Obj( "joystick_touch_right", ui).AddComponent<MultiTouchJoystic>();

		// A single prefab, used as the blood effect by the player's hitBox and by every creature's
		// hitZone.
		var blood = Engine.Prefab( "ptc_bloodLoop");
		blood.AddComponent<ParticleSystem>().emissionRate = 50;

		var player = Obj( "player");
		player.tag = "Player";
		// Depths are negative y, and -20 lies between UserShark's level-1 minDepth of -10 and
		// maxDepth of -100.
		player.transform.position = new Vector3( 0, -20, 0);
		player.AddComponent<Rigidbody>();
		Sphere( player, 1, false);
		player.AddComponent<AudioSource>();
		player.AddComponent<BasicStat>().objName = "Shark";
		player.AddComponent<PlayerBasicController>().audio_bites = new[] { Clip( "bite1", 0.4f), Clip( "bite2", 0.5f) };
		var movement = player.AddComponent<PlayerMovementController>();
		player.AddComponent<PlayerInputController>();
		var effect = player.AddComponent<PlayerEffectController>();
		movement.ani = Obj( "root_sharkObj", player).AddComponent<Animation>();
		Obj( "cam_forPlayer", player).AddComponent<Camera>();
		var mouth = Obj( "pos_mouth", player);
		mouth.transform.localPosition = new Vector3( 0, 0, 2);
		// The mouth is 2 ahead on z with radius 0.5, so it meets a creature's hitZone of radius
		// 1.2 once their centres are within 1.7 of each other.
		Sphere( mouth, 0.5f, true);
		mouth.AddComponent<DamageSender>();
		var hitBox = Obj( "hitBox", player);
		// The mouth and the hitBox both hang under the player's Rigidbody, so Physics.Step never
		// pairs the player's mouth with its own hitBox.
		hitBox.tag = "PlayerHitBox";
		Sphere( hitBox, 1.2f, true);
		hitBox.AddComponent<DamageController>().p_ptcBloodLoop = blood;
		effect.amlightColor_seaSurface = new Color( 0.4f, 0.6f, 0.8f);
		effect.amlightColor_deepSea = new Color( 0, 0.05f, 0.15f);
		effect.amlightColor_land = new Color( 1, 1, 1);
		effect.ptc_splash = Obj( "ptc_splash", player).AddComponent<ParticleSystem>();
		effect.ptc_waterDust = Obj( "ptc_waterDust", player).AddComponent<ParticleSystem>();
		effect.audio_underWater = Clip( "underWater", 10);
		effect.audio_land = Clip( "land", 10);
		effect.audioSource_splash = Obj( "audio_splash", player).AddComponent<AudioSource>();

		var terrain = Obj( "Terrain").AddComponent<Terrain>();
		// The terrain is flat, so SampleHeight gives 2800 at every point.
		terrain.height = 2800;
		var spawner = Obj( "ObjSpawner").AddComponent<ObjSpawner>();
		spawner.player = player.transform;
		spawner.terrain = terrain;
		spawner.spawnObjInfos = new[] {
			Spawn( Fish( "fish_eatable", FishAi.Type.Eatable, 10, 0, 10), 10),
			Spawn( Fish( "fish_hostile", FishAi.Type.Hostile, 40, 15, 30), 5),
			Spawn( JellyFish( blood), 5),
			Spawn( Boat( blood), 2),
			Spawn( Swimmer( blood), 3)
		};

		// A local function that uses blood from Game. Every fish tags its hitZone Eatable, and
		// only a positive attackPower gives it a mouth: the eatable fish (0) has none, the hostile
		// fish (15) has one.
		GameObject Fish( string name, FishAi.Type type, float hp, float attackPower, float points)
		{
			var fish = Creature( name, "Eatable", hp, attackPower, points, 2, blood, attackPower > 0);
			var ai = fish.AddComponent<FishAi>();
			ai.type = type;
			ai.swimAniName = "swim";
			Obj( "model", fish).AddComponent<Animation>();
			return fish;
		}
	}

	static SpawnObjInfo Spawn( GameObject prefab, int maxSpawnCount)
	{
		return new SpawnObjInfo { prefab = prefab, maxSpawnCount = maxSpawnCount };
	}

	// A creature's prefab: stats, body, hit zone, removal when far, and a biting mouth if it bites.
	static GameObject Creature( string name, string tag, float hp, float attackPower, float points, float mass, GameObject blood, bool bites)
	{
		// Made through Engine.Prefab, so the scene neither runs it nor lets Find see it.
		var go = Engine.Prefab( name);
		go.AddComponent<Rigidbody>();
		Sphere( go, 1, false);
		var stat = go.AddComponent<BasicStat>();
		stat.objName = name;
		stat.hp = hp;
		stat.attackPower = attackPower;
		stat.expPoint = points;
		stat.mass = mass;
		// Speed, dex and the depth band from -5 to -3000 are the same for every creature; only the
		// arguments differ between them.
		stat.speed = 500;
		stat.dex = 50;
		stat.minDepth = -5;
		stat.maxDepth = -3000;
		var hitZone = Obj( "hitZone", go);
		// The tag goes on the hitZone child, not on the root, and that child's trigger is the one
		// other colliders meet.
		hitZone.tag = tag;
		Sphere( hitZone, 1.2f, true);
		hitZone.AddComponent<DamageController>().p_ptcBloodLoop = blood;
		go.AddComponent<AutoDestroyFarObj>();
		if( bites)
		{
			var mouth = Obj( "mouth", go);
			// Closer to the centre than the player's mouth: z = 0.4 with radius 0.6.
			mouth.transform.localPosition = new Vector3( 0, 0, 0.4f);
			Sphere( mouth, 0.6f, true);
			mouth.AddComponent<DamageSender>();
		}
		return go;
	}

	static GameObject JellyFish( GameObject blood)
	{
		var go = Creature( "jellyfish", "Eatable", 5, 5, 5, 0.5f, blood, true);
		go.AddComponent<JellyFishAi>();
		return go;
	}

	static GameObject Boat( GameObject blood)
	{
		// Only boats tag their hitZone Attackable, and with bites false they get no mouth.
		var go = Creature( "boat", "Attackable", 60, 0, 50, 20, blood, false);
		go.AddComponent<BoatAi>();
		return go;
	}

	static GameObject Swimmer( GameObject blood)
	{
		var go = Creature( "swimmer", "Eatable", 10, 0, 20, 1, blood, false);
		go.AddComponent<HumanAi>();
		// Swimmers animate through an Animator on their model, where fish use Animation.
		Obj( "model", go).AddComponent<Animator>();
		return go;
	}
}
