using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads the scene named on the command line ("Stage", the stage select, when none is;
/// a second argument "touch" gives the stages the touch pause menu instead of the VR one),
/// then runs frames and sets input from one command a line on standard input, until its end.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		string level = args.Length > 0 ? args[0] : "Stage";
		// A stage started by name is entered as the stage select enters it.
		int stage = Singleton<DataManager>.Instance.stageList.IndexOf(level);
		if (stage > 0) Singleton<DataManager>.Instance.nowStage = stage;
		Scenes.Load(level, args.Length > 1 && args[1] == "touch");
		string line;
		while (!Scenes.menuReached && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Command(words); }
			catch (Exception) { Console.WriteLine("? " + line); }
		}
	}

	static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

	static void Command(string[] w) {
		switch (w[0]) {
			case "wait": StandIn.Run(Number(w[1])); break;
			case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Number(w[w.Length - 1])); break;
			case "press": Input.SetButton(w[1], true); break;
			case "release": Input.SetButton(w[1], false); break;
			case "pad": Input.joystickNames = w.Skip(1).ToArray(); break;
			case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
			case "look":
				Transform eye = Camera.main.transform;
				eye.rotation = Quaternion.LookRotation(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])) - eye.position);
				break;
			case "click": GameObject.Find(w[1]).SendMessage(w[2]); break;
			case "focus": StandIn.Broadcast("OnApplicationFocus", bool.Parse(w[1])); break;
			case "show": Console.WriteLine(Show()); break;
			default: Console.WriteLine("? " + string.Join(" ", w)); break;
		}
	}

	/// <summary>One line of state.</summary>
	public static string Show() {
		DataManager data = Singleton<DataManager>.Instance;
		string state = string.Format("level {0} nowStage {1} clearStage {2} beforeStage {3} timeScale {4}",
			Application.loadedLevelName, data.nowStage, data.clearStage, data.beforeStage, Time.timeScale);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null) state += " player " + player.transform.position;
		GameObject fader = GameObject.FindGameObjectWithTag("Fader");
		if (fader != null) {
			Image image = fader.GetComponent<Image>();
			state += string.Format(" fader {0} {1} title \"{2}\" comment \"{3}\"", image.color, image.enabled ? "on" : "off",
				GameObject.Find("Title").GetComponent<Text>().text, GameObject.Find("Comment").GetComponent<Text>().text);
		}
		state += " paused:" + (GameObject.Find("VRPauseScreen") != null ? " vr" : "") + (GameObject.FindGameObjectWithTag("Pause") != null ? " touch" : "");
		return state;
	}
}
