/*
 * Tests of the jail level: each rebuilds it with Program.Start, drives it with whole frames and
 * clicks through Engine, and checks the clip names and committed texts that the stub sprites keep,
 * found by object name.
 */
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

public class JailTests {

	// The jail after its first second, when the soldier's opening push is over.
	static Game01JailAreaController Jail () {
		Program.Start("Game01game");
		// One second is 60 frames, which covers the first frame's Awake and Start and the
		// soldier's opening push.
		Engine.Run(1f);
		return Get<Game01JailAreaController>("Jail");
	}

	static string[] Elephants () {
		// Each elephant's last clip; null while none has played.
		return Enumerable.Range(0, 4).Select(i => Get<tk2dAnimatedSprite>("Elephant" + i).clipName).ToArray();
	}

	static void Click (string name) {
		// Fails the test when Engine.Click finds no enabled collider on an active object.
		Assert.True(Engine.Click(Program.Find(name)));
	}

	[Fact]
	public void TheActiveCagesStandInARowCentredOnTheJail () {
		Game01JailAreaController jail = Jail();
		// Four cages are expected 0.3 apart around the jail's centre, Cage0 rightmost.
		Assert.Equal(new[] { 0.45, 0.15, -0.15, -0.45 }, jail.cageObjects.Select(c => Math.Round(c.transform.position.x, 3)));
		// With two cages the pair is expected at plus and minus 0.15, and the unused cages turned
		// off.
		jail.numberOfActiveCages = 2;
		Engine.Frame();
		Assert.Equal(new[] { 0.15, -0.15 }, jail.cageObjects.Take(2).Select(c => Math.Round(c.transform.position.x, 3)));
		Assert.False(jail.cageObjects[2].activeSelf);
		Assert.False(jail.cageObjects[3].GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void ClickedCagesMakeTheNumberUntilClicksAreDisabled () {
		Game01JailAreaController jail = Jail();
		// Cage0 counts 1 and Cage2 counts 4, so the number is 5.
		Click("Cage0");
		Click("Cage2");
		Assert.Equal(5, jail.getTheNumber());
		jail.SetToZero();
		// The clip is replayed in Update, which only notices the change on the next frame.
		Engine.Frame();
		Assert.Equal(0, jail.getTheNumber());
		Assert.Equal("Unselected", Get<tk2dAnimatedSprite>("Cage2").clipName);
		jail.DisabelCageClick();
		// Click returns false here, so disabling clicks must leave the cage without an active
		// object or an enabled collider.
		Assert.False(Engine.Click(Program.Find("Cage1")));
		jail.EnableCageClick();
		Click("Cage1");
		Assert.Equal(2, jail.getTheNumber());
	}

	[Fact]
	public void QuestAnimationsCloseTheCagesWhileTheyRun () {
		Game01JailAreaController jail = Jail();
		jail.StartCoroutine(jail.playNewQuestAnimation());
		Assert.True(Program.Find("Push").activeSelf);
		Engine.Run(0.5f);
		Assert.True(Program.Find("Wait").activeSelf);
		Assert.Equal("Falling", Get<tk2dAnimatedSprite>("Cage3").clipName);
		// After 0.95 seconds the quest animation still runs; after 1.0 it is over, so it lasts
		// between the two.
		Engine.Run(0.45f);
		Assert.True(jail.isAnimating());
		Engine.Run(0.05f);
		Assert.False(jail.isAnimating());
		jail.StartCoroutine(jail.playOldQuestAnimation());
		Engine.Run(0.45f);
		Assert.True(jail.isAnimating());
		Engine.Run(0.05f);
		Assert.False(jail.isAnimating());
	}

	[Fact]
	public void ARightAnswerOpensEveryCageAsRight () {
		Game01JailAreaController jail = Jail();
		jail.StartCoroutine(jail.startRightAnswerAnimations());
		Assert.Equal("Angry", Get<tk2dAnimatedSprite>("Monkey").clipName);
		Assert.True(Program.Find("Bad").activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(new[] { "Happy", "Happy", "Happy", "Happy" }, Elephants());
		Assert.False(jail.isAnimating());
	}

	[Fact]
	public void AWrongAnswerOpensEachCageByItsBit () {
		Game01JailAreaController jail = Jail();
		Click("Cage0");
		Click("Cage2");
		// 6 is 0110, while the clicked cages read 0101; bits differ at Cage0 and Cage1, which turn
		// Sad, and agree at Cage2 and Cage3, which turn Happy.
		jail.StartCoroutine(jail.startWrongAnswerAnimations(6, false));
		Engine.Run(2.9f);
		Assert.Equal(new[] { "Sad", "Sad", "Happy", "Happy" }, Elephants());
		Assert.True(jail.isAnimating());
		Engine.Run(0.1f);
		Assert.False(jail.isAnimating());

		// More bits than cages: 20 is 10100, and the cages read its low four.
		jail = Jail();
		Click("Cage0");
		// Only Cage0 is set, 0001 against 0100: Cage0 and Cage2 differ and turn Sad, Cage1 and
		// Cage3 agree and turn Happy.
		jail.StartCoroutine(jail.startWrongAnswerAnimations(20, false));
		Engine.Run(1.2f);
		Assert.Equal(new[] { "Sad", "Happy", "Sad", "Happy" }, Elephants());

		// All the same: every enabled cage opens as wrong.
		jail = Jail();
		// A disabled cage is left out, so its elephant never plays a clip and reads null.
		Get<Game01ElephantCageController>("Cage3").enabled = false;
		jail.StartCoroutine(jail.startWrongAnswerAnimations(6, true));
		Engine.Run(1.2f);
		Assert.Equal(new[] { "Sad", "Sad", "Sad", null }, Elephants());
	}

	[Fact]
	public void TheCagesShowAndHideTheirPlaceValues () {
		Game01JailAreaController jail = Jail();
		jail.ShowDecimalHint();
		// Each hint text was committed in its cage's Start, so the place values show as soon as
		// the hints are active.
		Assert.Equal(new[] { "1", "2", "4", "8" }, Enumerable.Range(0, 4).Select(i => Get<tk2dTextMesh>("CageHint" + i)).Where(h => h.gameObject.activeSelf).Select(h => h.shownText));
		jail.HideDecimalHint();
		Assert.False(Program.Find("CageHint0").activeSelf);
	}

	[Fact]
	public void TheMachineShowsItsNumber () {
		Jail();
		Get<Game01MachineController>("Machine").displayNumber = 42;
		Engine.Frame();
		Assert.Equal("42", Get<tk2dTextMesh>("Display").shownText);
	}

	[Fact]
	public void TheSoldierPushesOrIsBadOnceThenWaits () {
		Program.Start("Game01game");
		Engine.Frame();
		Assert.True(Program.Find("Push").activeSelf);
		Engine.Run(0.5f);
		Assert.True(Program.Find("Wait").activeSelf);
		// The soldier reacts to its state field in its own Update, so one frame is run before
		// checking.
		Get<Game01MonkeySoldierController>("Soldier").current_state = "bad";
		Engine.Frame();
		Assert.True(Program.Find("Bad").activeSelf);
		Engine.Run(0.5f);
		Assert.True(Program.Find("Wait").activeSelf);
		Assert.False(Program.Find("Bad").activeSelf);
	}

	[Fact]
	public void TheOkButtonCountsEachPushOnceAndScalesByTheCages () {
		Jail();
		Game01OkButtonController okButton = Get<Game01OkButtonController>("OkButton");
		Click("OkButton");
		Assert.True(okButton.isPushed());
		Assert.False(okButton.isPushed());
		okButton.DisableClick();
		Assert.False(Engine.Click(okButton.gameObject));
		Assert.False(okButton.isPushed());
		okButton.ScaleSizeByCages(4);
		// The button is expected to grow by 4 over 2.6 and its OkText to shrink by the inverse, so
		// the text's size on screen stays the same.
		Assert.Equal(4f / 2.6f, okButton.transform.localScale.x, 4);
		Assert.Equal(2.6f / 4f, Program.Find("OkText").transform.localScale.x, 4);
	}

	[Fact]
	public void ThePointsShowWithADotEveryThreeDigits () {
		Jail();
		Game01PointsController points = Get<Game01PointsController>("Points");
		points.currentPoints = 1234567;
		Engine.Frame();
		// 1234567 is expected with a dot between each group of three digits.
		Assert.Equal("1.234.567", Get<tk2dTextMesh>("Points").shownText);
		points.ResetPoints();
		Engine.Frame();
		Assert.Equal("0", Get<tk2dTextMesh>("Points").shownText);
	}

	[Fact]
	public void TheRoundCountsDownAStepASecondThenHides () {
		Jail();
		Game01RoundScreenController roundScreen = Get<Game01RoundScreenController>("RoundScreen");
		// The first call shows round 1 and "...3..."; each later call, a second apart, is expected
		// to move the message one step on, ending at "Via!".
		roundScreen.startCountDown();
		Assert.Equal("1", Get<tk2dTextMesh>("Round").shownText);
		List<string> shown = new List<string> { Get<tk2dTextMesh>("Message").shownText };
		for (int i = 0; i < 3; i++) {
			Engine.Run(1f);
			roundScreen.startCountDown();
			shown.Add(Get<tk2dTextMesh>("Message").shownText);
		}
		Assert.Equal(new[] { "...3...", "...2...", "...1...", "Via!" }, shown);
		Assert.True(roundScreen.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.False(roundScreen.gameObject.activeSelf);
	}

	[Fact]
	public void TheTimerWarnsThenStopsAtZeroUntilReset () {
		Jail();
		Game01TimerController timer = Get<Game01TimerController>("Timer");
		tk2dAnimatedSprite bar = Get<tk2dAnimatedSprite>("Bar");
		timer.isRunning = true;
		// Runs add up to 24.1, 42.1 and 70.1 seconds after the timer starts; the last is past the
		// 60 that ResetTimer restores, so the timer stops at 0.
		Engine.Run(24.1f);
		Assert.Equal("Warning", bar.clipName);
		Engine.Run(18f);
		Assert.Equal("Critical", bar.clipName);
		Engine.Run(28f);
		Assert.True(timer.isOver);
		Assert.Equal(0, timer.GetCurrentTime());
		timer.ResetTimer();
		Assert.Equal(60, timer.GetCurrentTime());
		Assert.False(timer.isOver);
	}

	[Fact]
	public void RestartLoadsTheMenu () {
		Jail();
		Click("Restart");
		// The load is only queued by the click and is built at the end of this frame; index 0 is
		// Game01, the menu, and Find throws if Menu is missing.
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Program.Find("Menu"));
	}
}
