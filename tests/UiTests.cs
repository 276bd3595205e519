/*
 * Calls JUi and JPopup directly in a started game and checks texts, scales, alpha and which
 * buttons stay enabled. Shown treats a widget at local x 0 as on screen, so hiding means moving it
 * off that position.
 */
using UnityEngine;
using Xunit;

public class UiTests : World
{
	[Fact]
	public void J18_AnInGameMessagePopsWithAnOvershootThenFades()
	{
		Game();
		var lower = Get<UILabel>("lb_gameMsg_lower");
		JUi.instance.PopInGameMessage("lower", 1);
		Assert.Equal("lower", lower.text);
		// The message starts at half scale, must overshoot past 1.02 within 30 frames and settle
		// at 1 with full alpha, then fade to zero within the 1 second passed.
		Assert.Equal(0.5f, lower.transform.localScale.x);
		float peak = 0;
		for (int frame = 0; frame < 30; frame++)
		{
			Engine.Step();
			peak = Mathf.Max(peak, lower.transform.localScale.x);
		}
		Assert.True(peak > 1.02f);
		Assert.Equal(1, lower.transform.localScale.x, 3);
		Assert.Equal(1, lower.alpha);
		Run(1);
		Assert.Equal(0, lower.alpha);
	}

	[Fact]
	public void J18_AMessageTurnsTheButtonsOffUntilItGoesOrIsHidden()
	{
		Game();
		var accel = Get<UIButton>("btn_accel");
		JUi.instance.PopMessage("hello");
		Assert.Equal("hello", Text("lb_message"));
		Assert.False(accel.enabled);
		Run(0.3f);
		// A popped message disables the buttons and gives them back within 0.3 seconds; Show_msg
		// keeps them off until Hide_msg is called.
		Assert.True(accel.enabled);
		JUi.instance.Show_msg("wait");
		Assert.False(accel.enabled);
		JUi.instance.Hide_msg();
		Assert.True(accel.enabled);
		// The hidden message label sits at x 1500.
		Assert.Equal(1500, Find("lb_message").transform.localPosition.x);
	}

	[Fact]
	public void J18_ShownUiKeepsOnlyItsOwnButtonsAndHidingTurnsAllBackOn()
	{
		Game();
		var accel = Get<UIButton>("btn_accel");
		JUi.instance.Show_obj(Find("popup_yesOrNo"));
		Assert.True(Shown("popup_yesOrNo"));
		// The shown popup's own buttons stay enabled while the others are turned off, whether it
		// is shown as an object or as a widget.
		Assert.True(Get<UIButton>("btn_yes").enabled);
		Assert.False(accel.enabled);
		JUi.instance.Hide_obj(Find("popup_yesOrNo"));
		Assert.True(accel.enabled);
		JUi.instance.Show_widget(Get<UILabel>("popup_ok"));
		Assert.True(Get<UIButton>("btn_ok").enabled);
		Assert.False(accel.enabled);
		JUi.instance.Hide_widget(Get<UILabel>("popup_ok"));
		Assert.False(Shown("popup_ok"));
		Assert.True(accel.enabled);
	}

	[Fact]
	public void J18_TheWarningBlinksKeepsItsFirstTextAndFadesWhenHidden()
	{
		Game();
		var warning = Get<UILabel>("lb_warnig");
		JUi.instance.ShowWarning("first");
		JUi.instance.ShowWarning("second");
		// A second warning while one is shown must keep the first text.
		Assert.Equal("first", warning.text);
		Run(0.5f);
		// The blink runs from nearly full alpha at half a second to nearly zero at one second.
		Assert.True(warning.alpha > 0.9f);
		Run(0.5f);
		Assert.True(warning.alpha < 0.1f);
		Run(0.5f);
		JUi.instance.HideWaring();
		// After HideWaring the label must fade out and be disabled within 1.1 seconds.
		Run(1.1f);
		Assert.False(warning.enabled);
		Assert.Equal(0, warning.alpha);
	}

	[Fact]
	public void J19_PopupsShowTheirTextsRunTheirCallbacksAndHide()
	{
		Game();
		var popup = JPopup.instance;
		string said = "";
		popup.ShowPopupOk("Title", "Message", () => said += "ok ");
		Assert.True(Shown("popup_ok"));
		Assert.Equal("Message", Text("popup_ok"));
		Assert.Equal("Title", Find("popup_ok").transform.Find("lb_title").GetComponent<UILabel>().text);
		// Each click runs the callback that was passed to the popup, and the explicit Hide call
		// then hides it.
		Click("btn_ok");
		popup.Hide_popupOk();
		Assert.False(Shown("popup_ok"));
		popup.ShowPopupYesNo("Sure?", "", () => said += "yes ", () => said += "no ");
		Click("btn_yes");
		Click("btn_no");
		popup.Hide_popupYesNo();
		Assert.False(Shown("popup_yesOrNo"));
		popup.ShowTextField("Name", "shark", null, null);
		Assert.Equal("shark", Text("lb_textField"));
		popup.lb_textField.text = "orca";
		// OnChange_textField copies the label's text into textInTextField.
		popup.OnChange_textField();
		Assert.Equal("orca", popup.textInTextField);
		popup.Hide_textField();
		Assert.False(Shown("popup_textField"));
		Assert.Equal("ok yes no ", said);
	}

	[Fact]
	public void J22_TheUiRootScalesAndAButtonMovesByTheAspectRatio()
	{
		Screen.width = 2340;
		Screen.height = 1080;
		Lobby();
		var root = Find("UI Root");
		Assert.False(root.GetComponent<UIRoot>().enabled);
		// At 2340 by 1080, with UIRoot turned off, the root must scale on x only, and the game's
		// accel button then sits at x 609.4.
		Assert.Equal(1.219f, root.transform.localScale.x, 3);
		Assert.Equal(1, root.transform.localScale.y);
		Game();
		Assert.Equal(609.4f, Find("btn_accel").transform.localPosition.x, 1);
	}

	[Fact]
	public void J22_WithAScrollViewTheUiRootScalesOnEveryAxis()
	{
		Screen.width = 1440;
		Screen.height = 900;
		var root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		root.AddComponent<JUiRootAutoResolutionFit>().hasScrollView = true;
		Engine.Step();
		// With hasScrollView set, the 0.9 scale must apply to y and z as well.
		Assert.Equal(0.9f, root.transform.localScale.y, 3);
		Assert.Equal(0.9f, root.transform.localScale.z, 3);
	}
}
