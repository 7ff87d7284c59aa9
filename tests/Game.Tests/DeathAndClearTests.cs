/*
 * Plays whole stages through StandIn: Run advances game time, Input sets buttons and axes, and the
 * captured output records sounds and level loads, which the tests match with Regex or Contains.
 * The tests cover a death by the enemy, a heartbeat that follows the enemy's distance, the exit's
 * fades and the next stage, and the scenes reached from the last stages.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathAndClearTests : StandInTest {
	// Walking into the enemy ends the player's life; red fade, then the same stage again.
	[Fact]
	public void EnemyKillsThePlayerAndTheStageLoadsAgain() {
		Data.nowStage = 3;
		Load("Stage_3");
		// The enemy is put ahead of the player at z 4, so after the intro, walking with Fire1 runs
		// into it.
		GameObject.Find("Enemy").transform.position = new Vector3(0, 0, 4);
		Run(4);
		Input.SetButton("Fire1", true);
		Run(3);
		GameController game = Find<GameController>("GameController");
		Assert.False(game.life);
		Image fader = Find<Image>("Fader");
		Run(6);
		// Red fade: high red, almost no green.
		Assert.True(fader.enabled && fader.color.r > 0.8f && fader.color.g < 0.1f);
		Run(2);
		// Exactly one death sound, although many frames pass after the death.
		Assert.Single(Regex.Matches(output.ToString(), @"\[sound\] death 1"));
		Assert.Contains("[level] Stage_3", output.ToString());
	}
}

public class HeartbeatAndClearTests : StandInTest {
	// The nearest enemy within 11 pulses the screen; the band sets the heartbeat's volume and pace.
	[Fact]
	public void HeartbeatFollowsTheNearestEnemysDistance() {
		Data.nowStage = 2;
		Load("Stage_2");
		Transform enemy = GameObject.Find("Enemy").transform;
		Image fader = Find<Image>("Fader");
		Run(4.5f);
		// Each band is distance, volume, beat count; for { 7, 0.8, 2 } the enemy stands at z 8.5,
		// 7 beyond the player at z 1.5, and two heartbeats at volume 0.8 must sound within 3.3 s.
		foreach (float[] band in new[] { new[] { 10, 0.6f, 2 }, new[] { 7, 0.8f, 2 }, new[] { 3, 1f, 5 } }) {
			// At z 13 the enemy is 11.5 from the player, outside the range of 11, so the screen
			// must not pulse.
			enemy.position = new Vector3(0, 0, 13);
			Run(0.1f);
			Assert.False(fader.enabled);
			enemy.position = new Vector3(0, 0, 1.5f + band[0]);
			// Clearing the output limits the counts to this band.
			output.GetStringBuilder().Clear();
			Run(3.3f);
			Assert.True(fader.enabled);
			Assert.Equal((int)band[2], Regex.Matches(output.ToString(), @"\[sound\] heartbeat (\S+)").Count);
			Assert.Contains("[sound] heartbeat " + band[1], output.ToString());
		}
	}

	// In the exit trigger the screen fades white, then black, and the next stage loads.
	[Fact]
	public void ExitFadesWhiteThenBlackAndLoadsTheNextStage() {
		Application.genuine = true;
		// Stage 5 is the scene Stage_34; clearing it loads stage 6, Stage_19, and clearStage
		// follows nowStage up to 6.
		Data.nowStage = Data.clearStage = 5;
		Load("Stage_34");
		Run(9);
		// z 24 puts the player inside the exit trigger.
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 24);
		Image fader = Find<Image>("Fader");
		Run(2);
		// White: both alpha and green are high.
		Assert.True(fader.color.a > 0.7f && fader.color.g > 0.7f);
		Run(1.5f);
		Assert.Equal(Color.black, fader.crossFadeColor);
		Run(1);
		Assert.Contains("[level] Stage_19", output.ToString());
		Assert.Equal(new[] { 6, 6 }, new[] { Data.nowStage, Data.clearStage });
	}

	[Theory]
	[InlineData(false, 8, "Stage_1")]
	[InlineData(true, 26, "Stage_38")]
	[InlineData(true, 27, "Scene_Menu")]
	public void LastStagesLoadTheirOwnScenes(bool genuine, int stage, string next) {
		// Rows: in the demo stage 8 goes back to Stage_1; in the genuine build stage 26 leads to
		// Stage_38 and stage 27 to Scene_Menu.
		Application.genuine = genuine;
		Data.nowStage = stage;
		// The scene name is taken from Data.stageList, so the row's stage number picks the scene.
		Load((string)Data.stageList[stage]);
		Run(0.1f);
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 24);
		Run(12);
		Assert.Contains("[level] " + next, output.ToString());
	}
}
