using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayerTests : StandInTest {
	Transform player;

	void Enter(int stage, string level) {
		Data.nowStage = stage;
		Load(level);
		player = GameObject.Find("Player").transform;
	}

	void DoublePress() {
		Input.SetButton("Fire1", true); Run(0.05f);
		Input.SetButton("Fire1", false); Run(0.05f);
		Input.SetButton("Fire1", true); Run(0.05f);
	}

	// The intro walk, then Fire1 walks toward the wall ahead, a double press runs; the body,
	// lamp and footprints follow.
	[Fact]
	public void IntroWalkThenFire1WalksAndADoublePressRuns() {
		Enter(2, "Stage_2");
		Run(1.9f);
		Assert.Equal(0, player.position.z);
		Run(1.7f);
		Assert.Equal(1.5f, player.position.z, 2);
		Assert.Contains("[sound] start 1", output.ToString());
		Assert.Equal(6f, Find<Light>("PlayerLight").intensity);
		Input.SetButton("Fire1", true);
		Run(1);
		Assert.InRange(player.position.z, 2.5f, 2.7f);
		Assert.InRange(GameObject.Find("FootLeft").transform.position.z, 1, 2.7f);
		Assert.Matches(@"\[sound\] step[6-9] 0.5", output.ToString());
		Input.SetButton("Fire1", false);
		Run(0.5f);
		DoublePress();
		float z = player.position.z;
		Run(1);
		Assert.InRange(player.position.z - z, 2.7f, 2.8f);
		Input.mousePosition = new Vector3(800, 200, 0);
		Run(0.1f);
		Assert.True(player.forward.x > 0.3f);
		Assert.True(Find<Light>("PlayerLight").transform.forward.x > 0.3f);
	}

	[Fact]
	public void NoRunningAfterStage26() {
		Enter(27, "Stage_37");
		Run(4);
		DoublePress();
		float z = player.position.z;
		Run(1);
		Assert.InRange(player.position.z - z, 1.05f, 1.15f);
	}

	// With a pad, the axes walk at 1 a second and run at 2.5 with Fire1 held.
	[Fact]
	public void PadAxesWalkAndFire1Runs() {
		Input.joystickNames = new[] { "Gamepad" };
		Enter(2, "Stage_2");
		Run(4);
		Input.SetAxis("Vertical", 1);
		Run(1);
		Assert.InRange(player.position.z, 2.45f, 2.55f);
		Input.SetButton("Fire1", true);
		Run(1);
		Assert.InRange(player.position.z, 4.9f, 5.05f);
	}

	// A named pad sets gamePadIs, and the pad hint shows for 6 s the first time in a run.
	[Fact]
	public void PadHintShowsOnceForSixSeconds() {
		Input.joystickNames = new[] { "", "Gamepad" };
		Enter(2, "Stage_2");
		UnityEngine.UI.Image hint = Find<UnityEngine.UI.Image>("PadHint");
		Run(4.5f);
		Assert.True(Data.gamePadIs);
		Assert.Equal(1f, hint.crossFadeAlpha);
		Run(6);
		Assert.Equal(0f, hint.crossFadeAlpha);
		Application.LoadLevel("Stage_2");
		Run(5);
		Assert.Equal(0f, Find<UnityEngine.UI.Image>("PadHint").crossFadeAlpha);
		Input.joystickNames = new[] { "" };
		Run(2);
		Assert.False(Data.gamePadIs);
	}

	// Fire3 recenters; Escape pressed briefly returns to the launcher, held opens the global menu.
	[Fact]
	public void SystemKeysRecenterAndLeave() {
		Enter(2, "Stage_2");
		Input.SetButton("Fire3", true);
		Run(0.1f);
		Assert.Contains("[vr] Recenter", output.ToString());
		Input.SetButton("Escape", true); Run(0.2f);
		Input.SetButton("Escape", false); Run(0.1f);
		Assert.Contains("[ovr] ReturnToLauncher", output.ToString());
		Assert.DoesNotContain("ReturnToGlobalMenu", output.ToString());
		Input.SetButton("Escape", true); Run(1);
		Input.SetButton("Escape", false); Run(0.1f);
		Assert.Contains("[ovr] ReturnToGlobalMenu", output.ToString());
		Assert.Single(Regex.Matches(output.ToString(), "ReturnToLauncher"));
	}

	// The listener's rotation is reset every fixed step, whatever the player faces.
	[Fact]
	public void SoundListenerStaysUnrotated() {
		Enter(2, "Stage_2");
		Input.mousePosition = new Vector3(200, 200, 0);
		Run(4);
		Assert.True(player.forward.x < -0.3f);
		Assert.Equal(Vector3.forward, GameObject.Find("SoundListener").transform.forward);
	}
}
