/*
 * Drives the menu-side code through its public entry points and checks what the shared GUI record,
 * audio record and saved preferences hold afterwards. Each test inherits from Play, so saved
 * progress is wiped and the random seed is fixed before it runs. The font and popup tests start a
 * fresh scene. The purchase test plays frames so that delayed work, such as tap points arriving,
 * has time to show up.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void bitmapTextLaysItsDigitsOutAlignedAndDrawsEachFromItsPlaceInTheFont() {
		Engine.NewScene();
		BitmapFont font = new RedYellowCircusFont(Scenes.texture("circusDigits"));
		// The expected x is picked with (int) align, so this order only works if the enum's left,
		// center and right have the values 0, 1 and 2.
		foreach (BitmapText.Align align in new[] { BitmapText.Align.left, BitmapText.Align.center, BitmapText.Align.right }) {
			// The drawn list is cleared on each pass, so indexes 0 to 2 always refer to the three
			// glyphs of "907".
			GUI.drawn.Clear();
			BitmapText text = new BitmapText(font, align);
			text.setText("907");
			text.GUIDrawAt(0.5f, 0.25f);
			GUIEntry first = GUI.drawn[0], last = GUI.drawn[2];
			float left = first.rect.x, right = last.rect.x + last.rect.width;
			// The anchor of 0.5 is expected to land on x 512. Left alignment puts the first
			// glyph's left edge there, center puts the middle of the string there, and right puts
			// the last glyph's right edge there.
			Assert.Equal(512f, new[] { left, (left + right) / 2f, right }[(int) align], 3);
			Assert.Equal(192f, first.rect.y);
			Assert.Equal(76.8f, first.rect.height, 3);
			// The glyph's width is its height scaled by the source rect's width-to-height ratio:
			// 76.8 × 0.1796875 / 0.2421875 ≈ 56.98.
			Assert.Equal(76.8f * 0.1796875f / 0.2421875f, first.rect.width, 3);
			Assert.Equal(new Rect(0.8125f, 0.5f, 0.1796875f, 0.2421875f), first.source);
			Assert.Equal(new Rect(0f, 0.7578125f, 0.2421875f, 0.2421875f), GUI.drawn[1].source);
			Assert.Equal("circusDigits", first.text);
			// The HUD keeps the whole string, while the GUI entries are drawn one per glyph.
			Assert.Equal(new[] { "907" }, Scenes.hud());
		}
	}
	
	[Fact]
	public void savedProgressUnlocksGroupsLevelsPrizesAndBallsAndKeepsBadgesAndScores() {
		Assert.Equal(1, DataAdapter.getLowestLockedGroup());
		DataAdapter.unlockGroup(1);
		Assert.Equal(2, DataAdapter.getLowestLockedGroup());
		Assert.False(DataAdapter.allLevelGroupsAreUnlocked());
		DataAdapter.unlockGroup(2);
		// Once both groups are unlocked, the lowest locked group is reported as 0 rather than as a
		// group number.
		Assert.Equal(0, DataAdapter.getLowestLockedGroup());
		Assert.True(DataAdapter.allLevelGroupsAreUnlocked());
		
		Assert.False(DataAdapter.isLevelUnlocked(5) || DataAdapter.starBadgeAwarded(5) || DataAdapter.timeBadgeAwarded(5) || DataAdapter.isPrizeUnlocked(5));
		DataAdapter.unlockLevel(5);
		DataAdapter.awardStarBadge(5);
		DataAdapter.awardTimeBadge(5);
		DataAdapter.unlockPrize(5);
		DataAdapter.setHighScore(5, 120);
		Assert.True(DataAdapter.isLevelUnlocked(5) && DataAdapter.starBadgeAwarded(5) && DataAdapter.timeBadgeAwarded(5) && DataAdapter.isPrizeUnlocked(5));
		// Level 6 is checked to prove that the unlocks, badges and prize were stored for level 5
		// alone.
		Assert.False(DataAdapter.isLevelUnlocked(6) || DataAdapter.starBadgeAwarded(6) || DataAdapter.timeBadgeAwarded(6) || DataAdapter.isPrizeUnlocked(6));
		Assert.Equal(120, DataAdapter.getHighScore(5));
		Assert.Equal(0, DataAdapter.getHighScore(6));
		
		Assert.True(DataAdapter.isBallUnlocked(0));
		Assert.False(DataAdapter.isBallUnlocked(2));
		DataAdapter.unlockBall(2);
		DataAdapter.setCurrentBall(2);
		Assert.True(DataAdapter.isBallUnlocked(2));
		Assert.Equal(2, DataAdapter.getCurrentBall());
	}
	
	[Fact]
	public void peanutsKeepTheirLifetimeCountAndTicketsAndSettingsTheirDefaultsUntilSet() {
		// Lifetime peanuts count only what is added. Adding 100 and subtracting 30 leaves 70 now
		// but 100 lifetime, and the 0 tap points change neither.
		DataAdapter.addPeanuts(100);
		DataAdapter.subtractPeanuts(30);
		DataAdapter.tapPointsReceived(0);
		Assert.Equal(70, DataAdapter.getCircusPeanuts());
		Assert.Equal(100, DataAdapter.getLifetimeCircusPeanuts());
		DataAdapter.addTickets(5);
		DataAdapter.subtractTickets(2);
		Assert.Equal(3, DataAdapter.getTickets());
		
		Assert.Equal(0.75f, DataAdapter.getVolumeLevel());
		Assert.Equal(0.75f, DataAdapter.getTiltSensitivity());
		Assert.False(DataAdapter.getAutoPivot());
		Assert.True(DataAdapter.getAutoCalibrate());
		DataAdapter.setVolumeLevel(0.5f);
		DataAdapter.setTiltSensitivity(0.25f);
		DataAdapter.setAutoPivot(true);
		DataAdapter.setAutoCalibrate(false);
		// A stored volume of 0.5 is expected to give a sensory level of 0.0625, so the sensory
		// level is derived from the setting rather than equal to it.
		Assert.Equal(0.0625f, DataAdapter.getSensoryVolumeLevel());
		Assert.Equal(0.25f, DataAdapter.getTiltSensitivity());
		Assert.True(DataAdapter.getAutoPivot());
		Assert.False(DataAdapter.getAutoCalibrate());
	}
	
	[Fact]
	public void thePurchaseMenuSellsPeanutsOnlyWhenPaidTakesTapPointsAndGoesBack() {
		DataAdapter.setCircusPeanuts(7);
		Scenes.purchaseMenu();
		Engine.Frame();
		Assert.True(shows("You have 7 CIRCUS PEANUTS"));
		// With purchases not approved, the tap only plays the click and the count stays at 7.
		Scenes.tapAt(526f, 300f);
		Assert.Equal(7, DataAdapter.getCircusPeanuts());
		Assert.Equal(1, heard("buttonClick"));
		
		IABAndroid.approvePurchases(true);
		// With approval on, these two taps raise the count by 350, from 7 to 357.
		Scenes.tapAt(526f, 300f);
		Scenes.tapAt(526f, 480f);
		IABAndroid.approvePurchases(false);
		Engine.Frame();
		Assert.True(shows("You have 357 CIRCUS PEANUTS"));
		
		AndroidTapjoyHelper.awardTapPoints(30);
		Engine.Frames(250);
		Assert.True(shows("You have 387 CIRCUS PEANUTS"));
		Engine.Frames(250);
		Assert.Equal(387, DataAdapter.getCircusPeanuts());
		// Lifetime is 350 + 30 = 380. The 7 peanuts set directly at the start are not counted as
		// earned.
		Assert.Equal(380, DataAdapter.getLifetimeCircusPeanuts());
		Scenes.tapAt(100f, 636f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void theTicketsEarnedPopupShowsTheTicketsAfterHalfASecondForThreeSeconds() {
		Engine.NewScene();
		TicketsEarnedPopup popup = Scenes.place("Popup", Vector3.zero).AddComponent<TicketsEarnedPopup>();
		popup.ticketsEarnedPopup = Scenes.texture("ticketsEarnedPopup");
		popup.gray = Scenes.texture("gray");
		Engine.Frame();
		// One frame has already played before the award. The later checks bracket each change:
		// hidden at 20 frames, shown by 30, still shown at 175, and gone with finished set by 185.
		popup.setTicketsAwarded(12);
		Engine.Frames(20);
		Assert.False(shows("12"));
		Engine.Frames(10);
		Assert.True(shows("ticketsEarnedPopup") && shows("12") && !popup.finished);
		Engine.Frames(145);
		Assert.True(shows("12"));
		Engine.Frames(10);
		Assert.True(!shows("12") && popup.finished);
	}
}
