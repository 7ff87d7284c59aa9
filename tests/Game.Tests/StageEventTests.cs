using System.Linq;
using UnityEngine;
using Xunit;

public class StageEventTests : StandInTest {
	// Job 16: the event target walks to its hitPosition at 3 a second, leaving fading footprints and steps.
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
