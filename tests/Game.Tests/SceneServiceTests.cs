using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneServiceTests : StandInTest {
	// The clock shows the elapsed time as "m : s".
	[Fact]
	public void ClockShowsMinutesAndSeconds() {
		Data.nowStage = 2;
		Load("Stage_2");
		Run(75.5f);
		Assert.Equal("1 : 15", Find<Text>("Clock").text);
	}

	// The footprints' renderers take their sorting layer and order.
	[Fact]
	public void SortingLayerReachesTheRenderers() {
		Data.nowStage = 2;
		Load("Stage_2");
		Renderer print = Find<Renderer>("FootLeft");
		Assert.Equal("Footprint", print.sortingLayerName);
		Assert.Equal(1, print.sortingOrder);
	}

	// One DataManager, found in the scene or created, kept across level loads.
	[Fact]
	public void SingletonIsFoundOrCreatedAndKept() {
		DataManager placed = new GameObject("Data").AddComponent<DataManager>();
		Assert.Same(placed, Data);
		StandIn.Reset();
		DataManager created = Data;
		Assert.NotSame(placed, created);
		Assert.Same(created, Data);
		Data.nowStage = 2;
		Load("Stage_2");
		Application.LoadLevel("Stage_3");
		Run(0.1f);
		Assert.Same(created, Data);
		Assert.Single(Object.FindObjectsOfType(typeof(DataManager)));
	}
}
