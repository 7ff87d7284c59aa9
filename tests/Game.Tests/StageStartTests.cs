using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageStartTests : StandInTest {
	// Black for about 2 s, then the fade-in; the title and story line come and go; progress saved.
	[Fact]
	public void StageFadesInShowsItsTitleAndSaves() {
		Application.genuine = true;
		Data.nowStage = 1;
		Load("Stage_1");
		Image fader = Find<Image>("Fader");
		Text title = Find<Text>("Title"), comment = Find<Text>("Comment");
		Run(1.9f);
		Assert.Equal(1f, fader.color.a);
		Assert.Equal("Door . 1", title.text);
		Assert.Equal("I'm gonna escape from this madness tonight.", comment.text);
		Assert.Contains("\"beforeStage\":1", File.ReadAllText(SaveFile));
		Run(1.5f);
		Assert.InRange(fader.color.a, 0.3f, 0.9f);
		Assert.True(title.color.a > 0.9f && comment.color.a > 0.9f);
		Run(6);
		Assert.False(title.enabled || comment.enabled);
		Assert.False(fader.enabled);
	}
}
