using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty stand-in, its own save folder and English, and reads what it prints.</summary>
public abstract class StandInTest : IDisposable {
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

	protected StandInTest() {
		StandIn.Reset();
		Application.persistentDataPath = dataPath;
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
		Console.SetOut(output);
	}

	/// <summary>Loads a level through the example's scene builder, as the program does; touch gives it the touch pause menu.</summary>
	protected static void Load(string level, bool touch = false) { Scenes.Load(level, touch); }
	protected static void Run(float seconds) { StandIn.Run(seconds); }
	protected static void Click(string name, string method) { GameObject.Find(name).SendMessage(method); }
	/// <summary>Turns the main camera to gaze at the named object, as the example's look does.</summary>
	protected static void Look(string name) {
		Transform eye = Camera.main.transform;
		eye.rotation = Quaternion.LookRotation(GameObject.Find(name).transform.position - eye.position);
	}
	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	protected string SaveFile { get { return Path.Combine(Application.persistentDataPath, "playerInfo.dat"); } }

	public void Dispose() {
		Console.SetOut(console);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
