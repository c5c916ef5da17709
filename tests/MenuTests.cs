/*
 * Tests the Game01 menu scene by starting it with Program.Start, advancing time with Engine.Run or
 * Engine.Frame, and reading objects through Program.Find and Scene.Get. Each test starts the scene
 * afresh, and the assembly runs the tests one at a time.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class MenuTests {

	[Fact]
	public void TheIntroLeadsToTheWelcomeScreenWhoseOptionLoadsTheJail () {
		Program.Start("Game01");
		// 13.1 seconds covers the logo sequence: the second test sees the welcome screen still
		// hidden at 12.9 seconds (2+2+2+6+0.9) and shown at 13.1.
		Engine.Run(13.1f);
		Assert.True(Program.Find("WelcomeScreen").activeSelf);
		// Taken while the welcome scene is loaded, then read after level 1 loads.
		tk2dTextMesh loadingText = Get<tk2dTextMesh>("LoadingText");
		Assert.True(Engine.Click(Program.Find("Option2")));
		// Two frames at 60 per second.
		Engine.Run(2f / 60f);
		Assert.Equal("medium", Get<PersistentDataController>("PersistentData").gameLevel);
		Assert.Equal("Caricamento in corso: 100%", loadingText.shownText);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Program.Find("Jail"));
	}

	[Fact]
	public void TheLogosFadeInAndOutInTurnThenTheWelcomeScreenShowsAtOnceOnASecondVisit () {
		Program.Start("Game01");
		Engine.Run(2f);
		// Precision 1 compares alphas to one decimal place, so a fade need only be near its end
		// value.
		Assert.Equal(1f, Get<tk2dSprite>("Logo1").color.a, 1);
		Assert.Equal(0f, Get<tk2dSprite>("Logo2").color.a, 1);
		Engine.Run(2f);
		Assert.Equal(0f, Get<tk2dSprite>("Logo1").color.a, 1);
		Engine.Run(2f);
		Assert.Equal(1f, Get<tk2dSprite>("Logo2").color.a, 1);
		Engine.Run(6f);
		Assert.Equal(1f, Get<tk2dSprite>("Logo3").color.a, 1);
		Engine.Run(0.9f);
		Assert.False(Program.Find("WelcomeScreen").activeSelf);
		Engine.Run(0.2f);
		Assert.True(Program.Find("WelcomeScreen").activeSelf);
		// Loading the scene again in the same run shows the welcome screen within 0.1 seconds, not
		// after the intro.
		Application.LoadLevel("Game01");
		Engine.Run(0.1f);
		Assert.True(Program.Find("WelcomeScreen").activeSelf);
	}

	[Fact]
	public void SkipIntroInThePlayerPrefsShowsTheWelcomeScreenAtOnce () {
		// Written before the start so the key exists on load; finally deletes it for later tests.
		File.WriteAllText("PlayerPrefs.txt", "Game01SkipIntro=1\n");
		try {
			Program.Start("Game01");
			Engine.Frame();
			Assert.True(Program.Find("WelcomeScreen").activeSelf);
		} finally {
			File.Delete("PlayerPrefs.txt");
		}
	}

	[Fact]
	public void TheMenuClearsTheChoiceAndPlacesTheLastOption () {
		Program.Start("Game01");
		PersistentDataController persistentData = Get<PersistentDataController>("PersistentData");
		persistentData.gameLevel = "hard";
		persistentData.totalScore = 5;
		Engine.Run(13.1f);
		Assert.Equal("none", persistentData.gameLevel);
		Assert.Equal(0, persistentData.totalScore);
		Assert.Equal(2f, Program.Find("Option3").transform.localPosition.z);
		Get<Game01WelcomeScreenController>("WelcomeScreen").lastOptionEnabled = true;
		Engine.Frame();
		Assert.Equal(-2f, Program.Find("Option3").transform.localPosition.z);
	}

	[Fact]
	public void TheMascotBlinksAndSniffsWithoutRestartingAPlayingClip () {
		Program.Start("Game01");
		Game01JimmyJumboWelcomeScreenController mascot = Get<Game01JimmyJumboWelcomeScreenController>("Mascot");
		tk2dAnimatedSprite eyes = Get<tk2dAnimatedSprite>("Eyes");
		mascot.Blink();
		mascot.Sniff();
		Assert.Equal("Blinking", eyes.clipName);
		Assert.Equal("Sniffing", Get<tk2dAnimatedSprite>("Nose").clipName);
		Engine.Run(0.25f);
		// This second Blink comes 0.25 seconds into the first, and the eyes must be stopped 0.3
		// seconds later, 0.55 seconds after the first Blink.
		mascot.Blink();
		Engine.Run(0.3f);
		Assert.False(eyes.Playing);
	}
}
