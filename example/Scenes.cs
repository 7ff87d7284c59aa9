using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene's objects with the scripts' inspector values, in code. Clips,
/// fonts and images are blank placeholders. Gameplay layout: the player starts at the origin facing
/// +z; the key lies at z 6, the locked door stands at z 12, the enemy waits at x 4, z 18, and the exit
/// is at z 24, before the wall at z 30.
/// </summary>
public static class Scenes {
	public static bool menuReached;
	/// <summary>Gameplay scenes hold the touch pause menu (PauseFunc) instead of the VR one (PauseController).</summary>
	static bool touchPause;

	/// <summary>
	/// touchPause is set before StandIn.Load because Build reads it while the level is made. Every
	/// later scene load also goes through Build.
	/// </summary>
	public static void Load(string level, bool touch = false) {
		touchPause = touch;
		StandIn.sceneLoader = Build;
		StandIn.Load(level);
	}

	/// <summary>
	/// "Scene_Menu" builds nothing and only raises menuReached. "Stage" and "Stage_38" get their
	/// own scenes, and every other name gets the gameplay layout.
	/// </summary>
	static void Build(string level) {
		if (level == "Scene_Menu") {
			Console.WriteLine("Scene_Menu reached: the menu is not part of these scripts.");
			menuReached = true;
		}
		else if (level == "Stage") StageSelect();
		else if (level == "Stage_38") StaffRoll();
		else Gameplay(level);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates even for a child.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, params Type[] types) {
		GameObject go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AudioClip[] Clips(string prefix, int count) {
		AudioClip[] clips = new AudioClip[count];
		// Names run prefix0 to prefix(count-1), so Clips("step", 13) gives step0 to step12.
		for (int i = 0; i < count; i++) clips[i] = Clip(prefix + i);
		return clips;
	}

	static AudioSource Audio(GameObject go, string clip) {
		AudioSource source = go.AddComponent<AudioSource>();
		if (clip != null) source.clip = Clip(clip);
		return source;
	}

	static T UI<T>(string name, GameObject parent) where T : Component {
		// The RectTransform type makes each of these a UI object.
		return Make(name, 0, 0, 0, parent, typeof(RectTransform)).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text) {
		Text label = UI<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The field names must match SortingLayer's private fields. Otherwise GetField gives null and
	/// SetValue throws.
	/// </summary>
	static GameObject Footprint(string name) {
		GameObject print = Make(name, 0, 0, 0);
		print.AddComponent<Renderer>();
		SortingLayer layer = print.AddComponent<SortingLayer>();
		// Private [SerializeField] values, set as the inspector does.
		typeof(SortingLayer).GetField("layerName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(layer, "Footprint");
		typeof(SortingLayer).GetField("orderInLayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(layer, 1);
		return print;
	}

	static void StageSelect() {
		Make("Main Camera", 0, 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
		GameObject centre = Make("Center", 0, 0, 0);
		GameObject button = StandIn.Prefab(Make("StageButton", 0, 0, 0, null, typeof(RectTransform)));
		Box(button, 50, 50, 50, false);
		UI<Image>("disableBg", button);
		Text label = UI<Text>("StageLabel", null);
		StandIn.Prefab(label.gameObject);
		StageButtonController ring = Make("Ring", 0, 0, 0, null, typeof(RectTransform)).AddComponent<StageButtonController>();
		ring.centerObject = centre;
		ring.tempStageSelectButton = button;
		ring.tempStageSelectText = label.gameObject;
	}

	static void StaffRoll() {
		GameObject roll = Make("StaffRoll", 0, 0, 0);
		AudioSource music = Audio(roll, "staffroll");
		music.volume = 0;
		StaffRollController controller = roll.AddComponent<StaffRollController>();
		controller.staffRollObject = Make("Credits", 0, 0, 0, roll, typeof(RectTransform));
		controller.sanbaeObject = UI<Image>("Image", roll).gameObject;
		controller.exitBtn = UI<Image>("ExitBtn", roll).gameObject;
		controller.exitBtn.SetActive(false);
	}

	static void Gameplay(string level) {
		Font font = new Font { name = "font" };

		GameObject player = Make("Player", 0, 0, 0);
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		// A 1.8 high box centred 0.9 up spans y 0 to 1.8, so the player stands on the floor's top
		// at y 0.
		Box(player, 0.6f, 1.8f, 0.6f, false).center = new Vector3(0, 0.9f, 0);
		Audio(player, null);
		player.AddComponent<NavMeshAgent>();
		PlayerMove move = player.AddComponent<PlayerMove>();
		move.footStep = Clips("step", 13);
		// The last of the 13 clips is renamed, so only step0 to step11 stay step sounds.
		move.footStep[12].name = "start";
		move.footStepLeftImage = new[] { Footprint("FootLeft") };
		move.footStepRightImage = new[] { Footprint("FootRight") };
		Make("PlayerLight", 0, 1.5f, 0.3f, player).AddComponent<Light>();
		Make("SoundListener", 0, 1.6f, 0, player).AddComponent<PlayerSoundListener>();

		GameObject camera = Make("Main Camera", 0, 5, -6);
		camera.tag = "MainCamera";
		// From (0, 5, -6) this direction aims at the floor point (0, 0, 40).
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -5, 46));
		camera.AddComponent<Camera>();
		camera.AddComponent<OVRManager>();

		GameObject canvas = Make("Canvas", 0, 0, 0, null, typeof(RectTransform));
		Image fader = UI<Image>("Fader", canvas);
		fader.color = Color.black;
		fader.gameObject.tag = "Fader";
		SceneFadeInOut fade = fader.gameObject.AddComponent<SceneFadeInOut>();
		fade.text1 = Label("Title", canvas, "").gameObject;
		fade.text2 = Label("Comment", canvas, "").gameObject;
		fade.bgmObject = Make("BGM", 0, 0, 0);
		Audio(fade.bgmObject, "bgm");
		// All three language fonts share one placeholder.
		fade.krFont = fade.enFont = fade.jpFont = font;

		GameObject control = Make("GameController", 0, 0, 0);
		control.tag = "GameController";
		Audio(control, null);
		GameController game = control.AddComponent<GameController>();
		game.audioClip = new[] { Clip("death"), Clip("heartbeat") };
		game.gamePadTutor = UI<Image>("PadHint", canvas).gameObject;

		// The floor is centred at z 20 and is 60 deep, so it spans z -10 to 50 and x -10 to 10,
		// with its top at y 0. The wall then spans z 29.5 to 30.5.
		GameObject floor = Make("Floor", 0, -0.5f, 20);
		floor.layer = LayerMask.NameToLayer("Floor");
		Box(floor, 20, 1, 60, false);
		GameObject wall = Make("Wall", 0, 1.5f, 30);
		wall.layer = LayerMask.NameToLayer("Stage");
		Box(wall, 20, 3, 1, false);

		GameObject enemy = Make("Enemy", 4, 0, 18);
		enemy.tag = "Enemy";
		// Centred 1 up, the trigger spans y 0 to 2, the same height as the player's box.
		Box(enemy, 1, 2, 1, true).center = new Vector3(0, 1, 0);
		enemy.AddComponent<EnemyController>();

		GameObject door = Make("Door", 0, 1.5f, 12);
		door.layer = LayerMask.NameToLayer("Door");
		// The door is 0.5 deep at z 12, so it spans z 11.75 to 12.25 and x -2 to 2.
		Box(door, 4, 3, 0.5f, false);
		door.AddComponent<Animator>();
		Audio(door, null);
		DoorOpenClose doorControl = door.AddComponent<DoorOpenClose>();
		doorControl.sound = new[] { Clip("door-close"), Clip("door-open"), Clip("door-locked") };
		doorControl.key = true;
		GameObject key = Make("Key", 0, 0.5f, 6);
		Box(key, 0.5f, 0.5f, 0.5f, true);
		Audio(key, "key");
		key.AddComponent<Key>().door = door;

		Make("Lamp", 2, 3, 6).AddComponent<Light>().gameObject.AddComponent<Lamp>();
		GameObject eventLamp = Make("EventLamp", 0, 3, 9);
		eventLamp.tag = "EventLamp";
		eventLamp.AddComponent<Light>();
		Lamp lamp = eventLamp.AddComponent<Lamp>();
		lamp.eventLampIs = true;
		lamp.onTime = 3;
		// The trigger spans z 4.25 to 4.75, so a player walking +z crosses it before reaching the
		// key's box at z 5.75 to 6.25.
		GameObject eventTrigger = Make("EventTrigger", 0, 1, 4.5f);
		Box(eventTrigger, 4, 2, 0.5f, true);
		eventTrigger.AddComponent<EventTriggerController>();

		GameObject exit = Make("Exit", 0, 1, 24);
		Box(exit, 6, 2, 1, true);
		exit.AddComponent<StageClearController>();

		// The touch argument of Load picks exactly one of the two pause menus.
		if (!touchPause) {
			GameObject vrPause = Make("VRPause", 0, 5, -3);
			PauseController pause = vrPause.AddComponent<PauseController>();
			pause.camera = camera;
			pause.pauseScreenObject = Make("VRPauseScreen", 0, 5, -3, vrPause);
			Box(Make("ResumeBtn", -1, 5, -3, pause.pauseScreenObject), 0.8f, 0.5f, 0.1f, false);
			Box(Make("ExitBtn", 1, 5, -3, pause.pauseScreenObject), 0.8f, 0.5f, 0.1f, false);
			pause.cursorObject = UI<Image>("Cursor", pause.pauseScreenObject).gameObject;
			pause.loadingObject = UI<Image>("Loading", pause.pauseScreenObject).gameObject;
			pause.resumeDisableObject = UI<Image>("ResumeDisable", pause.pauseScreenObject).gameObject;
			pause.exitDisableObject = UI<Image>("ExitDisable", pause.pauseScreenObject).gameObject;
			// Hidden only after its buttons and images are added as children.
			pause.pauseScreenObject.SetActive(false);
		}
		else {
			// The touch pause screen: PauseFunc finds it by tag when it starts, so it starts active.
			GameObject touchScreen = Make("PauseScreen", 0, 0, 0, canvas, typeof(RectTransform));
			touchScreen.tag = "Pause";
			PauseFunc touch = Make("TouchPause", 0, 0, 0, canvas, typeof(RectTransform)).AddComponent<PauseFunc>();
			touch.cameraObject = camera;
			touch.btn1 = UI<Image>("ResumeButton", touchScreen).gameObject;
			touch.btn2 = UI<Image>("LightButton", touchScreen).gameObject;
			Label("LightLabel", touch.btn2, "Light : 50%");
			touch.btn3 = UI<Image>("LightControlButton", touchScreen).gameObject;
			Label("LightControlLabel", touch.btn3, "Light Control : Direct");
		}

		Label("Clock", canvas, "").gameObject.AddComponent<Sec>();

		// Only these four levels get extra objects; any other level gets just the common layout.
		if (level == "Stage_1") {
			// This trigger spans z 2.75 to 3.25, before the event trigger at z 4.5.
			GameObject flicker = Make("Stage1Event", 0, 1, 3);
			Box(flicker, 4, 2, 0.5f, true);
			Audio(flicker, "flicker");
			flicker.AddComponent<Stage1Event>();
		}
		else if (level == "Stage_12") {
			// The walker starts at x -4 and its hit position is at x 4, both at z 14, between the
			// door and the enemy.
			GameObject walker = Make("EventTarget", -4, 3, 14);
			walker.tag = "EventTarget";
			Audio(walker, null);
			EventTarget target = walker.AddComponent<EventTarget>();
			target.hitPosition = Make("HitPosition", 4, 0, 14);
			target.footPrint = new[] { StandIn.Prefab(Footprint("PrintLeft")), StandIn.Prefab(Footprint("PrintRight")) };
			target.footStep = Clips("event-step", 6);
			GameObject drop = Make("Stage12Event", 0, 1, 3);
			Box(drop, 4, 2, 0.5f, true);
			drop.AddComponent<Stage12Event>();
		}
		else if (level == "Stage_19") {
			Make("Stage19Event", 0, 0, 0).AddComponent<Stage19Event>().tutor1 = UI<Animator>("Tutorial", canvas).gameObject;
		}
		else if (level == "Stage_37") {
			GameObject tv = Make("TV", 0, 1, 3);
			Box(tv, 2, 2, 1, true);
			Audio(tv, "tv");
			// The TV light starts at intensity 0.
			Make("TVLight", 0, 1.5f, 3, tv).AddComponent<Light>().intensity = 0;
			LastStageController news = tv.AddComponent<LastStageController>();
			news.faderObject = UI<Image>("NewsFader", canvas).gameObject;
			news.lastTextObject2 = Label("News", canvas, "").gameObject;
			news.krFont = news.enFont = news.jpFont = font;
		}
	}
}
