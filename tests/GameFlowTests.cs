/*
 * Drives the scene flow from the start. Scenes.Start loads the first scene, Lobby runs on into the
 * lobby, and clicks reach the buttons through SendMessage. The tests read label texts, button
 * states and the loaded level name. The last two tests check UserShark's derived stats and its
 * save and load through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class GameFlowTests : World
{
	[Theory]
	[InlineData(SystemLanguage.Korean, true)]
	[InlineData(SystemLanguage.English, false)]
	public void J1_LoadingShowsTheRatingOnlyInKoreanThenLoadsTheNextScene(SystemLanguage language, bool rated)
	{
		Application.systemLanguage = language;
		Scenes.Start();
		var grades = Object.FindObjectOfType<LoadManager>().obj_grades;
		// The rating must still be hidden after the first step; after the second it is shown for
		// Korean only, and the lobby has loaded by then.
		Engine.Step();
		Assert.False(grades.activeSelf);
		Engine.Step();
		Assert.Equal(rated, grades.activeSelf);
		Assert.Equal("2_lobby", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("OnBannerAdClosed", "2_lobby")]
	[InlineData("OnInterstisialsClosed", "2_lobby")]
	[InlineData("OnBannerAdLoaded", "1_loading")]
	public void J1_OnlyTheClosedAdHandlersLoadTheNextScene(string handler, string scene)
	{
		Scenes.Start();
		// Each handler gets a new CEvent; only the two closed handlers may move on to the lobby,
		// while the loaded one leaves the loading scene in place.
		Find("LoadManager").SendMessage(handler, new CEvent());
		Engine.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void J2_LobbyShowsTheSharkStatsAndPoints()
	{
		Lobby();
		Assert.Equal("<Lv.1> Shark", Text("lb_nameAndLevel"));
		Assert.Equal("HP : 100\nStamina : 10.0\nSpeed : 1500\nDex : 2000.0\nAttack Power : 10.0", Text("lb_stat1"));
		Assert.Equal("Mass : 150 KG\nMinimum Depth : 10 M\nMaximum Depth : 100 M", Text("lb_stat2"));
		Assert.Equal("Available Point : 3", Text("lb_availablePoint"));
		Assert.True(Get<UIButton>("btn_hpUp").enabled);
		Assert.Equal(Get<LobbyManager>("LobbyManager").color_btnActive, Get<UISprite>("btn_dexUp").color);
	}

	[Fact]
	public void J2_WithoutPointsTheLevelUpButtonsAreDisabledAndIgnoreClicks()
	{
		Lobby();
		// Three speed clicks spend all three starting points.
		for (int i = 0; i < 3; i++) Click("btn_speedUp");
		Run(0.2f);
		Assert.Equal("Available Point : 0", Text("lb_availablePoint"));
		Assert.False(Get<UIButton>("btn_hpUp").enabled);
		Assert.Equal(Get<LobbyManager>("LobbyManager").color_btnDeactive, Get<UISprite>("btn_hpUp").color);
		// A click on a disabled button must not raise the level.
		Click("btn_hpUp");
		Assert.Equal(0, UserShark.instance.lv_hp);
	}

	[Theory]
	[InlineData("btn_hpUp", "HP : 110\n")]
	[InlineData("btn_staminaUp", "Stamina : 11.0\n")]
	[InlineData("btn_speedUp", "Speed : 1600\n")]
	[InlineData("btn_dexUp", "Dex : 2100.0\n")]
	[InlineData("btn_attackPowerUp", "Attack Power : 12.0")]
	public void J3_EachLevelUpRaisesItsStatSpendsAPointAndSurvivesARestart(string button, string line)
	{
		Lobby();
		Click(button);
		Run(0.2f);
		Assert.Contains(line, Text("lb_stat1"));
		Assert.Equal("Available Point : 2", Text("lb_availablePoint"));
		// Engine.Reset restarts the game, and the next Lobby must bring the level and points back
		// from what was saved.
		Engine.Reset();
		Lobby();
		Assert.Contains(line, Text("lb_stat1"));
		Assert.Equal("Available Point : 2", Text("lb_availablePoint"));
	}

	[Fact]
	public void J4_GoOpensTheLoadingSceneThenTheGame()
	{
		Lobby();
		Click("btn_go");
		Engine.Step();
		Assert.Equal("1_loading", Application.loadedLevelName);
		// The loading scene must hand over to the game within 0.1 seconds.
		Run(0.1f);
		Assert.Equal("3_game", Application.loadedLevelName);
		Assert.NotNull(Find("player"));
	}

	[Fact]
	public void J5_TheRunScoreStartsAtZero()
	{
		Lobby();
		// A score left over from before Go must be reset on entering the game.
		UserShark.instance.currentScore = 42;
		Click("btn_go");
		Run(0.2f);
		Assert.Equal("3_game", Application.loadedLevelName);
		Assert.Equal(0, UserShark.instance.currentScore);
	}

	[Theory]
	[InlineData(SystemLanguage.Korean, "상어")]
	[InlineData(SystemLanguage.French, "Shark")]
	[InlineData(SystemLanguage.Chinese, "Shark")]
	public void J20_TheTitleShowsTheDeviceLanguageOrEnglish(SystemLanguage language, string title)
	{
		Application.systemLanguage = language;
		Lobby();
		Assert.Equal(title, Text("lb_title"));
	}

	[Fact]
	public void J23_TheFrameRateLabelShowsTheMeanRate()
	{
		Lobby();
		Run(0.6f);
		// The label must show the mean frame rate to two decimals.
		Assert.Equal("50.00", Text("lb_fps"));
	}

	[Fact]
	public void UserShark_LevelPointsAndStatsComeFromTheTotalScoreAndLevels()
	{
		PlayerPrefs.SetFloat("totalScore", 250);
		// Speed level 2 on the 1500 base, at J3's 100 per level, gives the 1700 asserted below.
		PlayerPrefs.SetInt("lv_speed", 2);
		Lobby();
		var shark = UserShark.instance;
		// The shark must also be the UserBase instance.
		Assert.Same(UserBase.instance, shark);
		Assert.Equal(3, shark.level);
		Assert.Equal(7, shark.statPoint);
		Assert.Equal(1700, shark.speed);
		Assert.Equal(1.7f, shark.mass, 3);
		Assert.Equal(-14, shark.minDepth, 3);
		Assert.Equal(-140, shark.maxDepth, 3);
	}

	[Fact]
	public void UserShark_SaveThenLoadOnANewInstanceGivesTheSameShark()
	{
		Lobby();
		var shark = UserShark.instance;
		// One hp level and two dex levels give 110 HP and 2200 Dex, at J3's 10 and 100 per level.
		shark.lv_hp = 1;
		shark.lv_dex = 2;
		shark.bestScore = 80;
		shark.totalScore = 120;
		shark.Save();
		// A new UserShark on its own object must read the saved values back through Load.
		var copy = new GameObject("copy").AddComponent<UserShark>();
		copy.Load();
		Assert.Equal(new object[] { 2, 3, 110f, 2200f, 80f, 120f }, new object[] { copy.level, copy.statPoint, copy.hp, copy.dex, copy.bestScore, copy.totalScore });
	}
}
