using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {

	internal static T Get<T> (string name) where T : Component {
		return Program.Find(name).GetComponent<T>();
	}

	[Fact]
	public void TheIntroLeadsToTheWelcomeScreenWhoseOptionLoadsTheJail () {
		Program.Start("Game01");
		Engine.Run(13.1f);
		Assert.True(Program.Find("WelcomeScreen").activeSelf);
		tk2dTextMesh loadingText = Get<tk2dTextMesh>("LoadingText");
		Assert.True(Engine.Click(Program.Find("Option2")));
		Engine.Run(2f / 60f);
		Assert.Equal("medium", Get<PersistentDataController>("PersistentData").gameLevel);
		Assert.Equal("Caricamento in corso: 100%", loadingText.shownText);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Program.Find("Jail"));
	}
}
