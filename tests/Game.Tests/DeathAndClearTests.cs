using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathAndClearTests : StandInTest {
	// Job 8: walking into the enemy ends the player's life; red fade, then the same stage again.
	[Fact]
	public void EnemyKillsThePlayerAndTheStageLoadsAgain() {
		Data.nowStage = 3;
		Load("Stage_3");
		GameObject.Find("Enemy").transform.position = new Vector3(0, 0, 4);
		Run(4);
		Input.SetButton("Fire1", true);
		Run(3);
		GameController game = Find<GameController>("GameController");
		Assert.False(game.life);
		Image fader = Find<Image>("Fader");
		Run(6);
		Assert.True(fader.enabled && fader.color.r > 0.8f && fader.color.g < 0.1f);
		Run(2);
		Assert.Single(Regex.Matches(output.ToString(), @"\[sound\] death 1"));
		Assert.Contains("[level] Stage_3", output.ToString());
	}
}
