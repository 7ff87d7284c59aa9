using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DoorAndLampTests : StandInTest {
	Transform player;

	void Enter() {
		Data.nowStage = 2;
		Load("Stage_2");
		player = GameObject.Find("Player").transform;
		Run(0.1f);
	}

	int Count(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }

	// TouchDoor toggles; the key unlocks its door and drops; the door opens within 4 and closes beyond.
	[Fact]
	public void KeyUnlocksTheDoorWhichOpensNearAndClosesAway() {
		Enter();
		DoorOpenClose door = Find<DoorOpenClose>("Door");
		BoxCollider block = Find<BoxCollider>("Door");
		Click("Door", "TouchDoor");
		Assert.True(block.isTrigger && Find<Animator>("Door").GetBool("IsOpen"));
		Click("Door", "TouchDoor");
		Assert.False(block.isTrigger || Find<Animator>("Door").GetBool("IsOpen"));
		player.position = new Vector3(0, 0, 6);
		Run(0.1f);
		Assert.False(door.key);
		Assert.Equal(-10, GameObject.Find("Key").transform.position.y);
		Assert.Equal(1, Count("[sound] key"));
		player.position = new Vector3(0, 0, 9);
		Run(0.2f);
		Assert.False(block.enabled);
		Assert.True(Find<Animator>("Door").GetBool("IsOpen"));
		player.position = new Vector3(0, 0, 5);
		Run(0.2f);
		Assert.True(block.enabled);
		Assert.Equal(new[] { 2, 2 }, new[] { Count("[sound] door-open"), Count("[sound] door-close") });
	}

	// The locked door sounds once per approach within 3.5, and a locked door blocks the way.
	[Fact]
	public void LockedDoorSoundsOncePerApproach() {
		Enter();
		player.position = new Vector3(0, 0, 9.5f);
		Run(1);
		Assert.Equal(1, Count("[sound] door-locked"));
		player.GetComponent<Rigidbody>().MovePosition(new Vector3(0, 0, 12));
		Assert.Equal(9.5f, player.position.z);
		player.position = new Vector3(0, 0, 7);
		Run(0.2f);
		player.position = new Vector3(0, 0, 9.5f);
		Run(0.2f);
		Assert.Equal(2, Count("[sound] door-locked"));
	}

	// Lamps flicker at random strengths; the event lamp goes out onTime after its trigger is passed.
	[Fact]
	public void LampsFlickerAndTheEventLampGoesOut() {
		Enter();
		Light lamp = Find<Light>("Lamp");
		float[] seen = Enumerable.Range(0, 20).Select(i => { Run(0.4f); return lamp.intensity; }).ToArray();
		Assert.True(seen.Distinct().Count() > 3 && seen.All(v => v >= 0 && v <= 4.9f));
		Assert.True(GameObject.Find("EventLamp").activeSelf);
		player.position = new Vector3(0, 0, 4.5f);
		Run(2.9f);
		Assert.NotNull(GameObject.Find("EventLamp"));
		Run(0.3f);
		Assert.Null(GameObject.Find("EventLamp"));
	}
}
