/*
 * Tests the player in a started game with spawning off. Each test moves the player or a creature
 * by hand, or works the on-screen controls through SendMessage, or calls the movement methods
 * directly. It then runs time and checks stats, sliders, labels, popups, physics and audio.
 * Creatures spawned at Mouth() sit on the player's mouth point, so a bite or a meal follows within
 * the next frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
	/// <summary>
	/// Sets the position directly, outside physics, so a depth change shows on the next step.
	/// </summary>
	static void Move(GameObject go, Vector3 position) { go.transform.position = position; }

	[Fact]
	public void J6_HpDrainsOntoItsSliderAndTheStaminaSliderFollows()
	{
		var player = Game();
		var stat = player.GetComponent<BasicStat>();
		float hp = stat.currentHp;
		Run(2);
		// Two seconds must drain close to 1 hp, and the hp slider must show current over maximum
		// hp.
		Assert.InRange(hp - stat.currentHp, 0.9f, 1.1f);
		Assert.Equal(stat.currentHp / stat.hp, Get<UISlider>("slder_hp").value, 3);
		player.GetComponent<PlayerMovementController>().Accel();
		Run(0.5f);
		// Half a second of Accel must take the stamina slider to about 0.7, rounded to one
		// decimal.
		Assert.Equal(0.7f, Get<UISlider>("slider_stamina").value, 1);
	}

	[Fact]
	public void J6_BelowTheMaximumDepthItLosesHpWithAWarningAndBloodUntilItRises()
	{
		var player = Game();
		var stat = player.GetComponent<BasicStat>();
		// A depth of 150 is past the 100 metre maximum depth shown in the lobby.
		Move(player, new Vector3(0, -150, 0));
		Run(3.1f);
		Assert.True(stat.currentHp < stat.hp - 3);
		var warning = Get<UILabel>("lb_warnig");
		Assert.True(warning.enabled);
		Assert.Equal("Too Deep!", warning.text);
		Assert.True(Get<UITexture>("texture_blood").alpha > 0.5f);
		Move(player, new Vector3(0, -20, 0));
		// After rising to depth 20, the warning must be gone within 4.2 seconds.
		Run(4.2f);
		Assert.False(warning.enabled);
	}

	[Fact]
	public void J6_AtZeroHpTheGameOverPopupsOkReturnsToTheLobby()
	{
		var player = Game();
		player.GetComponent<BasicStat>().currentHp = 0;
		Run(3.1f);
		Assert.True(Shown("popup_ok"));
		Assert.Equal("Score : 0\nYour Best : 0", Text("popup_ok"));
		Assert.False(player.GetComponent<PlayerMovementController>().isAlive);
		Click("btn_ok");
		Run(0.2f);
		Assert.Equal("2_lobby", Application.loadedLevelName);
	}

	static void DieWithANewBest(GameObject player)
	{
		// Eating an eatable fish scores 10, a new best over zero, before the hp is set to zero.
		Spawn(0, Mouth());
		Run(1);
		player.GetComponent<BasicStat>().currentHp = 0;
		Run(3.1f);
	}

	[Fact]
	public void J6_ANewBestScoreOffersTheRankingAndNoReturnsToTheLobby()
	{
		DieWithANewBest(Game());
		Assert.True(Shown("popup_yesOrNo"));
		// A new best shows the yes or no popup instead of the ok one.
		Assert.False(Shown("popup_ok"));
		Assert.Contains("Your Best : 10\nYou break your best.", Text("popup_yesOrNo"));
		Click("btn_no");
		Run(0.2f);
		Assert.Equal("2_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void J21_YesOnTheBestScorePopupReportsTheScoreAndShowsTheRanking()
	{
		DieWithANewBest(Game());
		Click("btn_yes");
		// Yes must report the score of 10 and then open the leaderboard, in that order.
		Assert.Equal(new[] { "ReportScore 10 to leaderboard_bestScore", "ShowLeaderboardUI" }, Social.requests);
	}

	[Fact]
	public void J7_EatingScoresHoldsThePreyHealsThenDestroysIt()
	{
		var player = Game();
		var stat = player.GetComponent<BasicStat>();
		stat.currentHp = 50;
		var fish = Spawn(0, Mouth());
		Run(0.1f);
		Assert.Equal("You killed [99ff00]fish_eatable[-]. \n+10 Points", Text("lb_gameMsg_upper"));
		Assert.Equal("Survival Score : 10", Text("lb_score"));
		// The 10 points go into both the total and the best score, and the best is saved to
		// PlayerPrefs at once.
		Assert.Equal(new[] { 10f, 10f, 10f }, new[] { UserShark.instance.totalScore, UserShark.instance.bestScore, PlayerPrefs.GetFloat("bestScore") });
		// The prey is parented to the player while it is held.
		Assert.Same(player.transform, fish.transform.parent);
		Run(0.7f);
		// The healing comes in over time, more than 1 hp within 0.7 seconds, and the prey is
		// destroyed 0.5 seconds later.
		Assert.True(stat.currentHp > 51);
		Run(0.5f);
		Assert.True(fish == null);
	}

	[Fact]
	public void J7_ASecondMealFinishesTheFirstPreyAndKeepsItsHealing()
	{
		var player = Game();
		var stat = player.GetComponent<BasicStat>();
		stat.currentHp = 50;
		var first = Spawn(0, Mouth());
		// The first prey's hp is raised before it is eaten; the second meal must still remove it
		// and leave the player above 55 hp.
		first.GetComponent<BasicStat>().hp = 100;
		Run(0.1f);
		Spawn(0, Mouth());
		Run(3);
		Assert.True(first == null);
		Assert.True(stat.currentHp > 55);
	}

	[Fact]
	public void J7_DestroyingAnAttackableObjectScores()
	{
		Game();
		var boat = Spawn(3, Mouth());
		// With 5 hp left, the lobby's attack power of 10 destroys the boat in one bite, worth 50
		// points.
		boat.GetComponent<BasicStat>().currentHp = 5;
		Run(0.1f);
		Assert.Equal("You destroy [99ff00]boat[-]. \n+50 Points", Text("lb_gameMsg_upper"));
		Assert.Equal(50, UserShark.instance.currentScore);
	}

	[Fact]
	public void J8_TheLeftStickSteersAndRollsWhileThrustDrivesItForwardUnderWater()
	{
		var player = Game();
		var movement = player.GetComponent<PlayerMovementController>();
		Vector3 start = player.transform.position;
		Press("joystick_touch_left", true);
		// A drag of 50 to the right on the left stick, held for one second, must turn the yaw to
		// between 15 and 25 degrees.
		Find("joystick_touch_left").SendMessage("OnDrag", new Vector2(50, 0));
		Run(1);
		Assert.InRange(player.transform.eulerAngles.y, 15, 25);
		Assert.NotEqual(0, Find("root_sharkObj").transform.localEulerAngles.z);
		Assert.True(Vector3.Distance(start, player.transform.position) > 2);
		// Under water the drag is 5 and Quick Swim runs at speed 1; moved to y 1, above the water,
		// the drag must fall to 0.1.
		Assert.Equal(5, player.GetComponent<Rigidbody>().drag);
		Assert.Equal(1, movement.ani["Quick Swim"].speed);
		Move(player, new Vector3(0, 1, 0));
		Run(0.1f);
		Assert.Equal(0.1f, player.GetComponent<Rigidbody>().drag);
	}

	[Fact]
	public void J8_TheRightStickOrbitsTheCamera()
	{
		Game();
		var cam = Find("cam_forPlayer").transform;
		Press("joystick_touch_right", true);
		Find("joystick_touch_right").SendMessage("OnDrag", new Vector2(40, 0));
		Run(0.5f);
		Assert.True(cam.localEulerAngles.y > 1);
		Press("joystick_touch_right", false);
		Run(0.1f);
		// Releasing the stick must bring the camera back to zero yaw within 0.1 seconds.
		Assert.Equal(0, cam.localEulerAngles.y);
	}

	[Fact]
	public void J8_AccelSpendsStaminaForTwiceTheSpeedAndAWiderViewDecelReturns()
	{
		var player = Game();
		var movement = player.GetComponent<PlayerMovementController>();
		var cam = Get<Camera>("cam_forPlayer");
		movement.Accel();
		Run(0.6f);
		// This is twice the 1500 base speed; Quick Swim runs at twice its speed, and stamina,
		// which starts at 10, must fall below 7.
		Assert.Equal(3000, movement.currentSpeed);
		Assert.Equal(2, movement.ani["Quick Swim"].speed, 2);
		Assert.True(movement.currentStamina < 7);
		float wide = cam.fieldOfView;
		Assert.True(wide > 80);
		movement.Decel();
		Run(1.1f);
		// After Decel the speed must be back at the base and the view at least 10 degrees
		// narrower.
		Assert.True(movement.currentSpeed <= 1500);
		Assert.True(cam.fieldOfView < wide - 10);
	}

	[Fact]
	public void J8_DecelStopsAtASmallBaseSpeed()
	{
		var player = Game(spawner =>
		{
			spawner.maxObjCount = 0;
			// The setup runs after the game scene loads and before its first step, so it can also
			// set the player's base speed to 10.
			Find("player").GetComponent<BasicStat>().speed = 10;
		});
		var movement = player.GetComponent<PlayerMovementController>();
		movement.Accel();
		Run(0.1f);
		movement.Decel();
		Run(0.1f);
		// Decel must settle on the base of 10, not on the default 1500.
		Assert.Equal(10, movement.currentSpeed);
	}

	[Fact]
	public void J9_SpaceAndTheAccelButtonAccelerateAndReleaseDecelerates()
	{
		var movement = Game().GetComponent<PlayerMovementController>();
		// Holding Space acts as Accel and releasing it as Decel; the accel button does the same
		// through OnPress.
		Input.SetKey(KeyCode.Space, true);
		Run(0.1f);
		Assert.True(movement.currentSpeed > 1500);
		Input.SetKey(KeyCode.Space, false);
		Run(1.1f);
		Assert.True(movement.currentSpeed <= 1500);
		Press("btn_accel", true);
		Run(0.1f);
		float fast = movement.currentSpeed;
		Assert.True(fast > 1500);
		Press("btn_accel", false);
		Run(0.1f);
		Assert.True(movement.currentSpeed < fast);
	}

	[Fact]
	public void J10_DepthSetsTheLightTheSoundAndTheParticles()
	{
		var player = Game();
		var effect = player.GetComponent<PlayerEffectController>();
		// At depth 250 the ambient light, the underwater sound and the dust must be on and the
		// splash off; just under the surface at minus 0.2 the dust goes off, and the splash runs
		// at 300 with volume 0.94.
		Move(player, new Vector3(0, -250, 0));
		Engine.Step();
		Assert.Equal(0.3f, RenderSettings.ambientLight.r, 2);
		Assert.Same(effect.audio_underWater, player.GetComponent<AudioSource>().lastPlayed);
		Assert.True(effect.ptc_waterDust.gameObject.activeSelf);
		Assert.Equal(0, effect.ptc_splash.emissionRate);
		Assert.False(effect.audioSource_splash.enabled);
		Move(player, new Vector3(0, -0.2f, 0));
		Engine.Step();
		Assert.False(effect.ptc_waterDust.gameObject.activeSelf);
		Assert.Equal(300, effect.ptc_splash.emissionRate);
		Assert.Equal(0.94f, effect.audioSource_splash.volume, 2);
		Move(player, new Vector3(0, 2, 0));
		Engine.Step();
		// Above the water at y 2, the land sound must be the last one played.
		Assert.Same(effect.audio_land, player.GetComponent<AudioSource>().lastPlayed);
	}

	[Fact]
	public void J11_ABiteTakesTheAttackPowerWithBloodAttackAndAttacked()
	{
		var player = Game();
		var fish = Spawn(1, Mouth());
		Run(0.1f);
		var stat = fish.GetComponent<BasicStat>();
		Assert.Equal(30, stat.currentHp);
		Assert.NotNull(fish.transform.Find("ptc_bloodLoop(Clone)"));
		// The bitten hostile fish must switch to Chase and carry a looping blood particle, and the
		// player must have played one bite sound.
		Assert.Equal(FishAi.State.Chase, fish.GetComponent<FishAi>().state);
		Assert.Equal(1, player.GetComponent<AudioSource>().oneShots);
		Assert.Contains(player.GetComponent<AudioSource>().lastPlayed, player.GetComponent<PlayerBasicController>().audio_bites);
	}

	[Fact]
	public void J11_ASecondBiteWithinTheUntouchableSecondIsIgnored()
	{
		Game();
		var fish = Spawn(1, Mouth());
		var stat = fish.GetComponent<BasicStat>();
		Run(0.1f);
		// The fish leaves the mouth and comes back twice; after 0.5 seconds the bite is ignored
		// and after 1.1 it counts, so one bite of 10 takes it from 30 to 20.
		foreach (float wait in new[] { 0.5f, 1.1f })
		{
			Move(fish, Mouth() + new Vector3(0, 50, 0));
			Run(wait);
			Move(fish, Mouth());
			Run(0.04f);
		}
		Assert.Equal(20, stat.currentHp);
	}

	[Fact]
	public void J11_AHostileBiteOnThePlayerHitBoxHurtsAndAKillingOneEndsTheGame()
	{
		var player = Game();
		var stat = player.GetComponent<BasicStat>();
		float hp = stat.currentHp;
		// The fish is placed 2 units behind the player and faces the same way, so it bites the
		// player's hit box from behind.
		var first = Spawn(1, player.transform.position - player.transform.forward * 2, player.transform.eulerAngles.y);
		Run(0.04f);
		// Rounded to whole numbers, the bite must take 15 hp.
		Assert.Equal(hp - 15, stat.currentHp, 0);
		Assert.True(Get<UITexture>("texture_blood").alpha > 0.9f);
		Object.Destroy(first);
		stat.currentHp = 10;
		// The 1.1 second wait clears the player's untouchable second before the second fish bites
		// a player left with 10 hp.
		Run(1.1f);
		Spawn(1, player.transform.position - player.transform.forward * 2, player.transform.eulerAngles.y);
		Run(0.04f);
		Assert.True(Shown("popup_ok"));
	}
}
