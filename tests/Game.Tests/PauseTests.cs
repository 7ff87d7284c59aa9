using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : StandInTest {
	// Job 11: the Light buttons reach the label, the player's lamp and the save.
	[Fact]
	public void LightButtonsSetTheLampAndSave() {
		Application.genuine = true;
		Data.nowStage = 2;
		Load("Stage_2");
		Run(0.1f);
		Click("TouchPause", "OnClickLightBtn");
		Assert.Equal(1, Data.lightMax);
		Assert.Equal("Light : 100%", Find<Text>("LightLabel").text);
		Assert.Equal(8f, Find<Light>("PlayerLight").intensity);
		Assert.Contains("\"lightMax\":1", File.ReadAllText(SaveFile));
		Click("TouchPause", "OnClickLightControlBtn");
		Assert.Equal(1, Data.lightControl);
		Assert.Equal("Light Control : Reverse", Find<Text>("LightControlLabel").text);
		Assert.Contains("\"lightControl\":1", File.ReadAllText(SaveFile));
	}
}
