/*
 * Checks the stage-select ring against a written save file: its button labels, which stage turns
 * to the front, which buttons are dimmed by their disableBg image, and how gaze, Fire1 and a Fire1
 * drag change the selection or the ring.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageSelectTests : StandInTest {
	// The saved progress is loaded when the game starts.
	[Fact]
	public void SavedProgressLabelsTheRingAndTurnsTheLastStageToTheFront() {
		Application.genuine = true;
		// With five stages cleared and stage 4 current, the ring holds buttons 1 to 5, and stage 4
		// ends up at the front, undimmed.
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

public class StageSelectGazeTests : StandInTest {
	static Image Dim(string button) { return GameObject.Find(button).transform.FindChild("disableBg").GetComponent<Image>(); }
	/// <summary>
	/// Turns the camera, then runs one 0.1 s step so the ring can react to the gaze.
	/// </summary>
	static void Gaze(string button) {
		Look(button);
		StandIn.Run(0.1f);
	}

	// The gaze picks a cleared stage and Fire1 starts it; an uncleared one is not picked.
	[Fact]
	public void GazeSelectsAClearedStageAndFire1StartsIt() {
		Application.genuine = true;
		File.WriteAllText(SaveFile, "{\"clearStage\":3,\"nowStage\":1,\"beforeStage\":1}");
		Load("Stage");
		Run(0.1f);
		Gaze("5");
		// Stage 5 is past clearStage 3, so the selection stays at the saved stage 1 and button 5
		// stays dimmed.
		Assert.Equal(1, Find<StageButtonController>("Ring").selectStage);
		Assert.True(Dim("5").enabled);
		Gaze("2");
		Assert.False(Dim("2").enabled);
		Gaze("3");
		Assert.False(Dim("3").enabled);
		Assert.True(Dim("2").enabled);
		Input.SetButton("Fire1", true);
		Run(0.1f);
		Input.SetButton("Fire1", false);
		Run(0.1f);
		Assert.Equal(3, Data.nowStage);
		Assert.Equal("Stage_3", Application.loadedLevelName);
	}

	[Fact]
	public void Fire1DragTurnsTheRing() {
		Load("Stage");
		Run(0.1f);
		Input.SetButton("Fire1", true);
		Input.SetAxis("Mouse X", 2);
		Run(0.5f);
		Assert.Equal(29, Find<RectTransform>("Ring").rotation.eulerAngles.y, 0);
	}
}
