/*
 * Tests of the second level's binary display and door: each builds the level with Program.Start
 * and runs one frame so every Start has run, then calls the controllers directly and reads
 * committed texts and positions.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class Game02Tests {

	static string[] Digits () {
		// Committed texts of Digit0 to Digit3, lowest place first.
		return Enumerable.Range(0, 4).Select(i => Get<tk2dTextMesh>("Digit" + i).shownText).ToArray();
	}

	[Fact]
	public void TheDisplayShowsTheBitsOfAValueLowestFirst () {
		Program.Start("Game02");
		Engine.Frame();
		Game02DisplayController display = Get<Game02DisplayController>("Display");
		// 5 is 0101 in binary, so read lowest first the digits are 1, 0, 1, 0, and only Digit2
		// (value 4) and Digit0 (value 1) count.
		display.UpdateDisplay(5);
		Assert.Equal(new[] { "1", "0", "1", "0" }, Digits());
		Assert.Equal(4, Get<Game02DisplayDigitController>("Digit2").getDecimalValue());
		Assert.Equal(0, Get<Game02DisplayDigitController>("Digit1").getDecimalValue());
		// More bits than digits: the low four stay.
		display.UpdateDisplay(21);
		Assert.Equal(new[] { "1", "0", "1", "0" }, Digits());
	}

	[Fact]
	public void TheDisplayLaysOutItsDigitsAndShowsTheirHints () {
		Program.Start("Game02");
		Engine.Frame();
		Game02DisplayController display = Get<Game02DisplayController>("Display");
		display.SetNumberOfDigits(3);
		// Digit0 is expected at x 1.2 and Digit2 at -1.2, so the lowest place sits rightmost, as
		// binary is written.
		Assert.Equal(new[] { 1.2, 0.0, -1.2 }, display.digits.Take(3).Select(d => Math.Round(d.transform.localPosition.x, 3)));
		Assert.False(Program.Find("Digit3").activeSelf);
		display.HideHints();
		Assert.False(Program.Find("DigitHint2").activeSelf);
		display.ShowHints();
		Assert.True(Program.Find("DigitHint2").activeSelf);
		Assert.Equal("4", Get<tk2dTextMesh>("DigitHint2").shownText);
	}

	[Fact]
	public void TheDoorOpensInStepsWithItsLightAndCloses () {
		Program.Start("Game02");
		Engine.Frame();
		Game02DoorController door = Get<Game02DoorController>("Door");
		// StartCoroutine runs the routine to its first yield at once, so the first shutter step
		// and the light are already set before any frame.
		door.StartCoroutine(door.OpenTo(1f));
		Assert.Equal(-0.01f, door.leftShutter.transform.localPosition.x, 3);
		Assert.Equal("lighton", Get<tk2dSpriteAnimator>("DoorLight").clipName);
		Engine.Run(0.5f);
		Assert.Equal(-0.2f, door.leftShutter.transform.localPosition.x, 3);
		Assert.Equal(0.2f, door.rightShutter.transform.localPosition.x, 3);
		Assert.Equal(0.06f, door.rightShutter.transform.localPosition.y, 3);
		door.StartCoroutine(door.OpenTo(0f));
		Engine.Run(0.5f);
		Assert.Equal(0f, door.rightShutter.transform.localPosition.x, 3);
		Assert.Equal(0f, door.rightShutter.transform.localPosition.y, 3);
	}
}
