/*
 * Drives the main menu through Example's commands and through raw frames. The tests cover where
 * buttons lie and where they lead, and the restore alert through waiting, success, cancel and
 * failure. They also check the highlight that a held touch gives unless the alert is up.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void OptionsLoadsTheOptionsScreen()
	{
		Example.Run("tap buttonOptions");
		Assert.NotNull(GameObject.Find("MenuOptions"));
		Assert.True(Shown("buttonDone"));
	}

	[Fact]
	public void ButtonsAreLaidOutAndLeadWhereTheySay()
	{
		AssertRect("buttonPlay", 64, 410.4f, 300, 100);
		AssertRect("buttonTutorial", 857.6f, 410.4f, 300, 100);
		AssertRect("buttonRate", 896, 144, 300, 50);
		// The point (1046, 185) lies inside buttonRate, which spans 896 to 1196 by 144 to 194, so
		// this taps it by position.
		Example.Run("tap 1046 185");
		Assert.Equal("https://play.google.com/store/apps/developer?id=Example%20Studio", Application.openedURL);
		Application.openedURL = null;
		// The store is switched only for this tap and set back before the assert.
		Locks.store = Store.Amazon;
		Example.Run("tap buttonMoreGreatGames");
		Locks.store = Store.GooglePlay;
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.selrolin.Airplane&showAll=1", Application.openedURL);
		Example.Run("tap buttonExit");
		Assert.True(Application.quitRequested);
		Example.Run("tap buttonTutorial");
		Assert.NotNull(GameObject.Find("Aircraft"));
		Example.Run("load MainMenu");
		Example.Run("tap buttonPlay");
		Assert.Null(GameObject.Find("Menu"));
		Assert.NotNull(GameObject.Find("Locks"));
	}

	[Fact]
	public void RestoreUnlocksWhatTheStoreHoldsAndShowsSuccessAfterSixSeconds()
	{
		StoreKit.purchasedProducts.Add("com.selrolin.helicopterflightsimulator.bell407");
		Example.Run("tap buttonRestorePurchases");
		Assert.True(Shown("restoreWaitMessage") && Shown("restoreWaitAlertCancel"));
		Assert.False(Find<Menu>("Menu").acceptInput || Find<HighlightButton>("buttonPlay").acceptInput);
		// The slot is already open while the wait message still shows.
		Assert.False(Find<Locks>("Locks").IsLocked(13));
		// The alert blocks menu input, so this tap is expected to change nothing.
		Example.Run("tap buttonOptions");
		// At 1/30 s per frame, 5.8 s rounds to 174 frames and 0.2 s to 6 more, for 180 frames or 6
		// s.
		Example.Run("wait 5.8");
		Assert.True(Shown("restoreWaitMessage"));
		Example.Run("wait 0.2");
		Assert.True(Shown("restoreSuccessMessage") && Shown("restoreWaitAlertOk"));
		Assert.False(Shown("restoreWaitMessage") || Shown("restoreWaitAlertCancel"));
		Example.Run("tap restoreWaitAlertOk");
		Assert.Null(GameObject.Find("Alert"));
		Assert.True(Find<Menu>("Menu").acceptInput && Find<HighlightButton>("buttonExit").acceptInput);
	}

	[Fact]
	public void CancelClosesTheWaitingAlert()
	{
		Example.Run("tap buttonRestorePurchases");
		Example.Run("tap restoreWaitAlertCancel");
		Assert.Null(GameObject.Find("Alert"));
		Assert.True(Find<Menu>("Menu").acceptInput && Find<HighlightButton>("buttonRestorePurchases").acceptInput);
	}

	[Fact]
	public void FailedRestoreShowsTheFailedAlert()
	{
		StoreKit.nextRestoreError = "no network";
		Example.Run("tap buttonRestorePurchases");
		Assert.True(Shown("restoreFailedMessage") && Shown("restoreWaitAlertOk"));
		Assert.False(Shown("restoreWaitMessage") || Shown("restoreSuccessMessage"));
	}

	[Fact]
	public void HeldTouchHighlightsAButtonUnlessAnAlertBlocksInput()
	{
		var play = Find<GUITexture>("buttonPlay");
		// The point (100, 450) lies inside buttonPlay, which spans 64 to 364 by 410.4 to 510.4.
		Input.touches = new[] { new Touch { position = new Vector2(100, 450), phase = TouchPhase.Began } };
		Host.RunFrame();
		Assert.True(play.color.r > .5f);
		Input.touches = new Touch[0];
		Host.RunFrame();
		Assert.Equal(.5f, play.color.r);
		Example.Run("tap buttonRestorePurchases");
		// A held touch on the same point leaves the color at .5 because the alert turns off
		// acceptInput.
		Input.touches = new[] { new Touch { position = new Vector2(100, 450), phase = TouchPhase.Stationary } };
		Host.RunFrame();
		Assert.Equal(.5f, play.color.r);
	}
}
