/*
 * Holds the game's scene-independent state as one shared object: stage progress, lamp and steering
 * options, gamepad presence and the story lines shown for each stage. Awake fills the story list
 * in Korean, Japanese or English by system language, sets demo mode, builds the ordered scene-name
 * list (shorter in demo mode), then calls Load, so saved progress is in the fields once Awake
 * returns. Save and Load round-trip the five progress fields through PlayerData as JSON in a file
 * under persistentDataPath, and demo mode never writes. Start launches a polling coroutine that
 * keeps gamePadIs current, and Update recenters VR tracking while Fire3 is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using System.IO;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.VR;



/// <summary>
/// Plain serializable copy of the five progress fields; JsonUtility matches its public fields by
/// name, so renaming one makes existing save files load that field as 0.
/// </summary>
[Serializable]
class PlayerData {
    public int clearStage;
    public int nowStage;
    public int beforeStage;
    public int lightMax;
    public int lightControl;
}


/// <summary>
/// Reached through Singleton&lt;DataManager&gt;.Instance, which returns the one already in the
/// scene or, if none exists, creates it on a new GameObject kept across scene loads.
/// </summary>
public class DataManager : Singleton<DataManager> {

    /// <summary>
    /// Set true in demoChk when Application.genuine is false, and nothing in this class sets it
    /// back; it picks the short stage list and stops Save from writing.
    /// </summary>
    public bool demoIs;
    public bool englishIs;

    public int nowStage;

    /// <summary>
    /// GameController copies nowStage here and saves at every play-scene start, so it holds the
    /// value nowStage had when the last play scene began.
    /// </summary>
    public int beforeStage;

    public int maxStage = 20;         //Maxium Number of STage

    public int clearStage = 1;              // Now Max Clear Stage Number


    public int lightMax;           // Lamp strength: 0 is 50%, 1 is 100%
    public int lightControl;       // Steering: 0 is Direct, 1 is Reverse

    /// <summary>
    /// Rewritten every two seconds by gamePadDetect; true while at least one joystick slot reports
    /// a non-empty name.
    /// </summary>
    public bool gamePadIs;
    /// <summary>
    /// Not part of PlayerData, so it starts false each session; GameController sets it the first
    /// time a pad is seen during play.
    /// </summary>
    public bool firstPadOnIs;

    /// <summary>
    /// Scene names in play order, with filler at index 0 so that stage n sits at index n.
    /// </summary>
    public ArrayList stageList = new ArrayList();
    /// <summary>
    /// Story lines indexed like stageList, filler at index 0; Awake and changeEnglish each fill it
    /// with 28 entries.
    /// </summary>
    public ArrayList stageNameList = new ArrayList();
    public string[] stageNameListString = new string[30];

    [DllImport("__Internal")]
    public static extern void _ReportAchievement(string achievementID, float progress);

    /// <summary>
    /// Protected so other code uses Singleton&lt;DataManager&gt;.Instance, which creates the
    /// component with AddComponent, instead of calling new on a MonoBehaviour.
    /// </summary>
    protected DataManager() {
        
    }



    /// <summary>
    /// Order matters: demoChk must run before the stage list is built because demoIs picks the
    /// list, and Load comes last.
    /// </summary>
    void Awake() {

        string stageStr = "Stage_";

        // Only Korean and Japanese get their own lines; every other system language falls through
        // to English.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            stageNameList.Add("공백");  // 1
            stageNameList.Add("오늘 밤 이곳에서 탈출한다");
            stageNameList.Add("그것들로부터 도망치려 한다");
            stageNameList.Add("그것이 사람을 잡아먹는 장면을 목격했다");
            stageNameList.Add("탈출을 위해 약을 끊었다");
            stageNameList.Add("여긴 그것들로 가득차 있다");
            stageNameList.Add("누군가 나를 여기로 끌고 왔다");
            // 2

            stageNameList.Add("처음엔 병원이라고 생각했다");
            stageNameList.Add("처음부터 그것들이 있던건 아니었다");
            stageNameList.Add("사람들이 이상한 행동을 보이기 시작했다");
            // 3

            stageNameList.Add("105호실에서 이상 환자가 나타났다고 들었다"); // 4
            stageNameList.Add("105호실은 내가 있던 병실이다");
            stageNameList.Add("그것은 마치 좀비와 같았다");
            stageNameList.Add("의사에게 도움을 요청했다");
            // 5
            stageNameList.Add("105호실에는 나 혼자 남았다");
            stageNameList.Add("다른 병실에도 그것들은 계속 늘어났다");
            stageNameList.Add("그것들이 사람을 먹고있었다");
            stageNameList.Add("의사에게 도움을 요청했다");
            stageNameList.Add("R 이라고 적힌 약을 줄 뿐이었다"); // 6

            stageNameList.Add("약을 먹으면 그것들이 보이지 않는다"); // 7
            stageNameList.Add("문득 결론에 도달했다");
            stageNameList.Add("여긴 실험실이다");
            stageNameList.Add("영화나 게임에서 말하는 좀비 실험이다");
            stageNameList.Add("단순히 음모론이라고 생각했다");

            stageNameList.Add("이런데서 이런 이유로 죽을 순 없다"); // 8

            // 9
            stageNameList.Add("출구가 보이는 듯 하다");
            stageNameList.Add("이미 밖은 그것들로 가득 차있었다");

            stageNameList.Add("이제 그것들과의 전쟁이다"); // 10
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese) {
            stageNameList.Add("공백");  // 1
            stageNameList.Add("今夜、ここから脱出する。");
            stageNameList.Add("ソイツラから逃げるつもりだ。");
            stageNameList.Add("ソレが人を食う姿を目撃した。");
            stageNameList.Add("脱出する為、薬をやめた。");
            stageNameList.Add("ここはソイツラで溢れている。");
            stageNameList.Add("誰かが俺をここに連れて来た。");
            // 2

            stageNameList.Add("最初は、病院だと思った。");
            stageNameList.Add("ソイツラは急に現れた");
            stageNameList.Add("人々が奇妙な行動をやり始めた。");
            // 3

            stageNameList.Add("105号室で異常患者が発生したと耳にした"); // 4
            stageNameList.Add("105号室は、俺がいた病室だ。");
            stageNameList.Add("ソレはまるでゾンビ見たいだった。");
            stageNameList.Add("医者に救いを求めた。");
            // 5
            stageNameList.Add("105号室には俺一人だけ残った。");
            stageNameList.Add("他の病室にもソイツラは増えてきた。");
            stageNameList.Add("ソイツラは人を食っていた。");
            stageNameList.Add("医者に救いを求めた。");
            stageNameList.Add("Rって書いてる薬をくれるだけだった。"); // 6

            stageNameList.Add("薬を飲むと、ソイツラは見えなくなる。"); // 7
            stageNameList.Add("まず一つの結論にたどり着いた。");
            stageNameList.Add("ここは実験室だ。");
            stageNameList.Add("映画やゲームでよく出てくる「ゾンビ実験」だ。");
            stageNameList.Add("単純な陰謀論だと思った。");

            stageNameList.Add("こんなところで、こんな理由で死ぬわけにはいかない"); // 8

            // 9
            stageNameList.Add("出口が見えるような気がする。");
            stageNameList.Add("外はもうソイツラで溢れてた。");
            stageNameList.Add("必ず生き残る。"); // 10

        }
        else
        {
            stageNameList.Add("Empty"); // 1
            stageNameList.Add("I'm gonna escape from this madness tonight.");
            stageNameList.Add("I have to run away from those.. Things.");
            stageNameList.Add("I saw them eating other human beings.");
            stageNameList.Add("I've even cut my medication for the escape plan.");
            stageNameList.Add("This place is filled with those cruel things.");
            stageNameList.Add("Somebody must have dragged me to this hell.");
            // 2
            stageNameList.Add("At first I thought this place was a hospital."); // 3
            stageNameList.Add("Those things weren't there at first.");
            stageNameList.Add("People started acting all weird.");

            stageNameList.Add("I heard Room 105 had an abnormal patient."); // 4
            stageNameList.Add("Room 105 was where I was staying.");
            stageNameList.Add("It seemed like a zombie.");
            stageNameList.Add("I called my doctor for help."); // 5

            stageNameList.Add("I was all alone at Room 105.");
            stageNameList.Add("The number of those things kept growing.");
            stageNameList.Add("They were actually eating human flesh.");
            stageNameList.Add("I called my doctor for help.");
            stageNameList.Add("All the doctor did was to give me some pills\nwhich had \"R\" written on them."); // 6

            stageNameList.Add("When I take those pills, all of them go away."); // 7
            stageNameList.Add("All of a sudden, I came to a conclusion.");
            stageNameList.Add("This is a lab.");
            stageNameList.Add("This must be one of those zombie experiments\nthat I saw on the films and video games.");
            stageNameList.Add("I thought those were all a conspiracy.");

            stageNameList.Add("I cannot die here, not like this."); // 8

            stageNameList.Add("I think I found the exit."); // 9
            stageNameList.Add("Those things were already piled up outside the building.");
            stageNameList.Add("I will survive."); // 10
        }

        demoChk();

        // Filler keeps stage numbers equal to list indices: stageList[1] is Stage_1 and
        // stageList[5] is Stage_34, so scene numbers are not in play order.
        stageList.Add("Stage"); // not using
        // The demo keeps the first nine entries of the full list, then goes straight to Stage_32,
        // the eleventh full entry, skipping Stage_8: ten stages in all.
        if (demoIs) {
            stageList.Add(stageStr + 1);
            stageList.Add(stageStr + 2);
            stageList.Add(stageStr + 3);
            stageList.Add(stageStr + 4);
            stageList.Add(stageStr + 34);
            stageList.Add(stageStr + 19);
            stageList.Add(stageStr + 6);
            stageList.Add(stageStr + 35);
            stageList.Add(stageStr + 16);
            stageList.Add(stageStr + 32);
        }
        else {
            stageList.Add(stageStr + 1);
            stageList.Add(stageStr + 2);
            stageList.Add(stageStr + 3);
            stageList.Add(stageStr + 4);
            stageList.Add(stageStr + 34);
            stageList.Add(stageStr + 19);
            stageList.Add(stageStr + 6);
            stageList.Add(stageStr + 35);
            stageList.Add(stageStr + 16);
            stageList.Add(stageStr + 8);
            stageList.Add(stageStr + 32);
            stageList.Add(stageStr + 10);
            stageList.Add(stageStr + 30);
            stageList.Add(stageStr + 31);
            stageList.Add(stageStr + 12);
            stageList.Add(stageStr + 18);
            stageList.Add(stageStr + 15);
            stageList.Add(stageStr + 22);
            stageList.Add(stageStr + 21);

            stageList.Add(stageStr + 26);
            stageList.Add(stageStr + 43);
            stageList.Add(stageStr + 42);
            stageList.Add(stageStr + 41);
            stageList.Add(stageStr + 40);
            stageList.Add(stageStr + 39);
            stageList.Add(stageStr + 36);
            stageList.Add(stageStr + 37);
            stageList.Add(stageStr + "End");
        }

		// Sets a process-wide environment variable for the Mono runtime, done here ahead of Load's
		// first file access.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        // A scale of 1.0 renders the VR eye textures at their default resolution.
        VRSettings.renderScale = 1.0f;

        Load();
    }


    void Start() {
        // Started from Start, after every Awake of the loading scene; the coroutine stops only if
        // this component's GameObject is disabled or destroyed.
        StartCoroutine(gamePadDetect());

    }

    /// <summary>
    /// Each pass rebuilds padIs from scratch, so unplugging the last pad clears gamePadIs within
    /// about two seconds.
    /// </summary>
    private IEnumerator gamePadDetect()
    {
        while(true) {
            string[] pad = Input.GetJoystickNames();
            bool padIs = false;
            for (int i = 0; i < pad.Length; i++) {
                // Empty names are skipped, so an empty array or one holding only empty names
                // leaves padIs false.
                if (String.Equals(pad[i], String.Empty)) {
                    continue;
                }
                Debug.Log(pad[i]);
                padIs = true;
            }
            if (padIs) {
                gamePadIs = true;
            }
            else {
                gamePadIs = false;
            }
            // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the polling halts
            // until time resumes.
            yield return new WaitForSeconds(2f);
        }
    }

    void Update() {
        // GetButton is true on every frame the button is held, so recentering repeats each frame
        // until release.
        if (Input.GetButton("Fire3")) {
            InputTracking.Recenter();
        }
        
    }
    
    public void ReportAchievement(int no) {

    }

    // OnClick Achievement Button
    public void openAchievement() {
    }

    void ProcessAuthentication(bool success) {

    }

    void ProcessLoadedAchievements(IAchievementDescription[] achievements) {

    }

    /// <summary>
    /// Rebuilds the story list in English or Korean, one line a stage as in Awake, so every stage
    /// still finds its line after the switch.
    /// </summary>
    public void changeEnglish() {
        // A new list replaces the old one rather than clearing it, so code still holding the
        // previous ArrayList keeps the old lines.
        stageNameList = new ArrayList();
        // False installs the Korean lines whatever the system language, so a Japanese setup
        // switches to Korean here, not back to Japanese.
        if (englishIs) {
            stageNameList.Add("Empty");
            stageNameList.Add("I'm gonna escape from this madness tonight.");
            stageNameList.Add("I have to run away from those.. Things.");
            stageNameList.Add("I saw them eating other people.");
            stageNameList.Add("I've even cut my medication for this.");
            stageNameList.Add("This place is filled with those things.");
            stageNameList.Add("Somebody must have dragged me in here.");
            stageNameList.Add("At first I thought this place was a hospital.");
            stageNameList.Add("Those things weren't there at first.");
            stageNameList.Add("People started acting all weird.");
            stageNameList.Add("I heard Room 105 had an abnormal patient.");
            stageNameList.Add("Room 105 was where I was staying.");
            stageNameList.Add("It seemed like a zombie.");
            stageNameList.Add("I called my doctor for help.");
            stageNameList.Add("I was all alone at Room 105.");
            stageNameList.Add("The number of those things kept growing.");
            stageNameList.Add("They were actually eating human flesh.");
            stageNameList.Add("I called my doctor for help.");
            stageNameList.Add("All the doctor did was to give me some pills\nwhich had \"R\" written on them.");
            stageNameList.Add("When I take those pills, all of them go away.");
            stageNameList.Add("All of a sudden, I came to a conclusion.");
            stageNameList.Add("This is a lab.");
            stageNameList.Add("This must be one of those zombie experiments\nthat I saw on the films and video games.");
            stageNameList.Add("I thought those were all a conspiracy.");
            stageNameList.Add("I cannot die here, not like this.");
            stageNameList.Add("I think I found the exit.");
            stageNameList.Add("Those things were already piled up outside the building.");
            stageNameList.Add("I will survive.");
        }
        else {
            stageNameList.Add("공백");
            stageNameList.Add("오늘 밤 이곳에서 탈출한다");
            stageNameList.Add("그것들로부터 도망치려 한다");
            stageNameList.Add("그것이 사람을 잡아먹는 장면을 목격했다");
            stageNameList.Add("탈출을 위해 약을 끊었다");
            stageNameList.Add("여긴 그것들로 가득차 있다");
            stageNameList.Add("누군가 나를 여기로 끌고 왔다");
            stageNameList.Add("처음엔 병원이라고 생각했다");
            stageNameList.Add("처음부터 그것들이 있던건 아니었다");
            stageNameList.Add("사람들이 이상한 행동을 보이기 시작했다");
            stageNameList.Add("105호실에서 이상 환자가 나타났다고 들었다");
            stageNameList.Add("105호실은 내가 있던 병실이다");
            stageNameList.Add("그것은 마치 좀비와 같았다");
            stageNameList.Add("의사에게 도움을 요청했다");
            stageNameList.Add("105호실에는 나 혼자 남았다");
            stageNameList.Add("다른 병실에도 그것들은 계속 늘어났다");
            stageNameList.Add("그것들이 사람을 먹고있었다");
            stageNameList.Add("의사에게 도움을 요청했다");
            stageNameList.Add("R 이라고 적힌 약을 줄 뿐이었다");
            stageNameList.Add("약을 먹으면 그것들이 보이지 않는다");
            stageNameList.Add("문득 결론에 도달했다");
            stageNameList.Add("여긴 실험실이다");
            stageNameList.Add("영화나 게임에서 말하는 좀비 실험이다");
            stageNameList.Add("단순히 음모론이라고 생각했다");
            stageNameList.Add("이런데서 이런 이유로 죽을 순 없다");
            stageNameList.Add("출구가 보이는 듯 하다");
            stageNameList.Add("이미 밖은 그것들로 가득 차있었다");
            stageNameList.Add("이제 그것들과의 전쟁이다");
        }
    }

    // Game Data save
    public void Save() {
        // Demo builds never write, so a demo session leaves any existing save file untouched.
        if (!demoIs) {
            PlayerData data = new PlayerData();
            data.clearStage = clearStage;
            data.nowStage = nowStage;
            data.beforeStage = beforeStage;
            data.lightMax = lightMax;
            data.lightControl = lightControl;


            // Replaces the whole file each call with a single JSON object such as
            // {"clearStage":3,"nowStage":3,...}; an I/O exception from WriteAllText propagates to
            // the caller.
            File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
        }

    }

    // Game Data load
    public void Load() {
        // The path must match Save's exactly; no file at all, as on first launch, falls back to
        // the defaults.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) {
            PlayerData data = null;
            try {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
            }
            catch (ArgumentException) {
                data = null;
            }

            if (data == null) {
                InitGameData();
                return;
            }

            // JsonUtility leaves fields absent from the JSON at 0, so a file lacking clearStage
            // restores 0, not the default 1.
            clearStage = data.clearStage;
            nowStage = data.nowStage;
            beforeStage = data.beforeStage;
            lightMax = data.lightMax;
            lightControl = data.lightControl;
        }
        else {
            InitGameData();
        }
    }

    // Init Data
    private void InitGameData() {
        // Stage counters start at 1, matching clearStage's initializer; lamp and steering start at
        // option 0, 50% lamp and direct steering.
        clearStage = 1;
        nowStage = 1;
        beforeStage = 1;
        lightMax = 0;
        lightControl = 0;
    }


    // Demo Check
    private void demoChk() {
        // Application.genuine turns false when the built application was altered after build; only
        // then does demo mode switch on here.
        if (!Application.genuine) {
            demoIs = true;
        }
    }

    // GAME CLEAR.
    public void GameClear(int nowStage, float playTime) {

    }

    // GAME FAIL.
    public void GameFail(int nowStage, float playTime, float x, float z) {

    }
}
