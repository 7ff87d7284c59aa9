/*
 * Checks both pause menus in Stage_2. Loaded with true, the stage uses the touch menu PauseScreen,
 * driven by clicks on TouchPause; loaded without it, it uses the gaze menu VRPauseScreen, where
 * looking at a button fills the Loading ring. The tests follow Time.timeScale through pause and
 * resume, the saved light settings, and the levels loaded by Restart, Stage and Exit.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : StandInTest {
	// The Light buttons reach the label, the player's lamp and the save.
	[Fact]
	public void LightButtonsSetTheLampAndSave() {
		Application.genuine = true;
		Data.nowStage = 2;
		Load("Stage_2", true);
		Run(0.1f);
		// The first click sets lightMax to 1, which shows as 100% and raises the player's lamp to
		// 8.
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

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	// Pause and resume (time back 0.2 s later), the back key toggles, a focus change pauses,
	// Restart loads the stage again and Stage the stage select.
	[Fact]
	public void TouchMenuPausesResumesAndLeaves() {
		Data.nowStage = 2;
		Load("Stage_2", true);
		Run(0.1f);
		// Losing focus must pause the game, as the back key does.
		StandIn.Broadcast("OnApplicationFocus", false);
		Assert.True(Shown("PauseScreen") && Time.timeScale == 0);
		Click("TouchPause", "OnClickResumeBtn");
		Run(0.1f);
		Assert.False(Shown("PauseScreen"));
		// Only 0.1 s after resuming, time is still stopped; at 0.25 s it runs again.
		Assert.Equal(0f, Time.timeScale);
		Run(0.15f);
		Assert.Equal(1f, Time.timeScale);
		// A press followed by a release, because the menu reacts on release.
		Input.SetButton("Escape", true); Run(0.1f);
		Input.SetButton("Escape", false); Run(0.1f);
		Assert.True(Shown("PauseScreen"));
		Input.SetButton("Escape", true); Run(0.1f);
		Input.SetButton("Escape", false); Run(0.1f);
		Assert.False(Shown("PauseScreen"));
		Click("TouchPause", "OnClickRestartBtn");
		Run(0.1f);
		Assert.Contains("[level] Stage_2", output.ToString());
		Assert.Equal(1f, Time.timeScale);
		Click("TouchPause", "OnClickStageBtn");
		Run(0.1f);
		// The Stage button loads the stage select scene named Stage.
		Assert.Equal("Stage", Application.loadedLevelName);
	}

	void PauseAndGaze(string button) {
		Data.nowStage = 2;
		Load("Stage_2");
		Run(0.1f);
		Input.SetButton("Escape", true); Run(0.1f);
		Input.SetButton("Escape", false); Run(0.1f);
		Look(button);
	}

	// Escape released pauses; gazing at ResumeBtn fills the ring and resumes.
	[Fact]
	public void GazeAtResumeFillsTheRingAndResumes() {
		PauseAndGaze("ResumeBtn");
		Assert.True(Shown("VRPauseScreen"));
		Assert.Equal(0f, Time.timeScale);
		Run(1);
		// After 1 s the ring is roughly half full, and by 2.05 s resume has taken effect.
		Assert.InRange(Find<Image>("Loading").fillAmount, 0.4f, 0.7f);
		Assert.False(Find<Image>("ResumeDisable").enabled);
		Run(1.05f);
		Assert.False(Shown("VRPauseScreen"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LookingAwayEmptiesTheRingAndFire1AtExitLeaves() {
		PauseAndGaze("ResumeBtn");
		Image loading = Find<Image>("Loading"), resumeDisable = Find<Image>("ResumeDisable");
		Run(0.5f);
		// Turning the camera back to identity moves the gaze off the button.
		Camera.main.transform.rotation = Quaternion.identity;
		Run(0.1f);
		Assert.Equal(0f, loading.fillAmount);
		Assert.True(resumeDisable.enabled);
		Look("ExitBtn");
		// Fire1 pressed and released while gazing at ExitBtn leaves for the menu.
		Input.SetButton("Fire1", true); Run(0.1f);
		Input.SetButton("Fire1", false); Run(0.1f);
		Assert.Contains("[level] Scene_Menu", output.ToString());
		Assert.Equal(1f, Time.timeScale);
	}
}
