using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StaffRollTests : StandInTest {
	// Credits scroll at 47/s up to 2000 while the music fades in; at 61 s the image and music
	// fade; at 65 s Stage_37 loads after stage 27.
	[Fact]
	public void CreditsScrollFadeAndLeadToTheLastStage() {
		Data.nowStage = 27;
		Load("Stage_38");
		Assert.Null(GameObject.Find("ExitBtn"));
		AudioSource music = Find<AudioSource>("StaffRoll");
		Transform credits = GameObject.Find("Credits").transform;
		Run(2);
		Assert.Equal(94, credits.localPosition.y, 0);
		Assert.Equal(0.5f, music.volume, 1);
		Run(59.5f);
		Assert.InRange(credits.localPosition.y, 2000, 2001);
		Assert.Equal(0f, Find<Image>("Image").crossFadeAlpha);
		Run(3);
		Assert.True(music.volume < 0.2f);
		Assert.DoesNotContain("[level]", output.ToString());
		Run(0.6f);
		Assert.Contains("[level] Stage_37", output.ToString());
	}

	[Fact]
	public void ExitButtonShowsAtStageZeroAndLeadsToTheStageSelect() {
		Data.nowStage = 0;
		Load("Stage_38");
		Run(0.1f);
		Assert.NotNull(GameObject.Find("ExitBtn"));
		Click("StaffRoll", "exitBtnCallback");
		Run(0.1f);
		Assert.Equal("Stage", Application.loadedLevelName);
	}
}

public class LastStageTests : StandInTest {
	// The TV turns on, three news lines fade in and out, and at 21 s the stage clears.
	[Fact]
	public void NewsPlaysAndTheStageClears() {
		Data.nowStage = 27;
		Load("Stage_37");
		Run(4);
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 3);
		Text news = Find<Text>("News");
		Run(1.5f);
		Assert.Equal(7f, Find<Light>("TVLight").intensity);
		Assert.Contains("[sound] tv 1", output.ToString());
		Assert.StartsWith("A schizophrenic patient", news.text);
		Assert.Equal(1f, news.crossFadeAlpha);
		Run(4);
		Assert.Equal(0f, news.crossFadeAlpha);
		Run(1);
		Assert.StartsWith("The patient tends", news.text);
		Run(5);
		Assert.StartsWith("If you find anybody", news.text);
		Run(1);
		Assert.Equal(1f, Find<Image>("NewsFader").crossFadeAlpha);
		Assert.False(Find<GameController>("GameController").stageClear);
		Run(9);
		Assert.True(Find<GameController>("GameController").stageClear);
	}
}
