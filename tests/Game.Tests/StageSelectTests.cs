using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageSelectTests : StandInTest {
	// Job 2: the saved progress is loaded when the game starts.
	[Fact]
	public void SavedProgressLabelsTheRingAndTurnsTheLastStageToTheFront() {
		Application.genuine = true;
		File.WriteAllText(SaveFile, "{\"clearStage\":5,\"nowStage\":4,\"beforeStage\":4,\"lightMax\":0,\"lightControl\":0}");
		Load("Stage");
		Run(0.1f);
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Object.FindObjectsOfType(typeof(Text)).Select(t => ((Text)t).text));
		Vector3 front = GameObject.Find("4").transform.position;
		Assert.Equal(0, front.x, 2);
		Assert.Equal(2, front.z, 2);
		Assert.False(GameObject.Find("4").transform.FindChild("disableBg").GetComponent<Image>().enabled);
	}
}
