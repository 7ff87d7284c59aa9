using System.Linq;
using UnityEngine;
using Xunit;

public class StageEventTests : StandInTest {
	// The event target walks to its hitPosition at 3 a second, leaving fading footprints and steps.
	[Fact]
	public void EventTargetWalksToItsHitPositionLeavingFootprints() {
		Load("Stage_12");
		Transform target = GameObject.Find("EventTarget").transform;
		Run(1);
		Assert.Equal(-1, target.position.x, 1);
		Assert.Equal(3, target.position.y);
		GameObject[] prints = Object.FindObjectsOfType(typeof(Renderer)).Select(r => ((Renderer)r).gameObject).Where(g => g.name.StartsWith("Print")).ToArray();
		Assert.Equal(new[] { "PrintLeft", "PrintRight", "PrintLeft" }, prints.Select(p => p.name));
		Assert.True(prints[0].GetComponent<Renderer>().material.color.a < prints[2].GetComponent<Renderer>().material.color.a);
		Assert.Contains("[sound] event-step", output.ToString());
		Run(2);
		Assert.Equal(new Vector3(4, 3, 14), target.position);
	}
}

public class StageTriggerTests : StandInTest {
	// Entering stage 1's trigger flickers the lamp and resets progress to stage 1; stage 12's
	// trigger drops the event target to the ground; stage 19 shows tutorial step 3.
	[Fact]
	public void StageEventsFlickerDropAndTeach() {
		Data.nowStage = 1; Data.clearStage = 5; Data.beforeStage = 4;
		Load("Stage_1");
		Run(4);
		Assert.Equal(new[] { 1, 1 }, new[] { Data.clearStage, Data.beforeStage });
		Light lamp = Find<Light>("PlayerLight");
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 3);
		float[] seen = new[] { 0.15f, 0.1f, 0.15f, 0.25f, 0.25f }.Select(t => { Run(t); return lamp.intensity; }).ToArray();
		Assert.Equal(new[] { 4f, 1f, 3f, 0f, 5f }, seen);
		Run(0.3f);
		Assert.Null(GameObject.Find("Stage1Event"));

		Load("Stage_12");
		Run(0.1f);
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 3);
		Run(0.1f);
		Assert.Equal(0, GameObject.Find("EventTarget").transform.position.y);

		Load("Stage_19");
		Run(0.1f);
		Assert.Equal(3, Find<Animator>("Tutorial").GetInteger("tutorNo"));
	}
}
