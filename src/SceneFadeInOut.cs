using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the screen in at scene start, shows the stage title, and drives the red heartbeat, clear
/// and fail transitions on the full-screen Image.
/// </summary>
public class SceneFadeInOut : MonoBehaviour {
	float sceneStartingDelay;
	public float fadeSpeed = 0.5f;			// Speed that the screen fades to and from black.
	public bool sceneStarting = true;		// Whether or not the scene is still fading in.
	private bool textStarting = true;
	private Image fader;
	public GameObject text1;
	public GameObject text2;
	private Text stageText;
	private Text stageCommentText;
	private bool textStartFadeIn;
	private float playTime;
	private float heartBitSpeed = 1; 
	private bool heartBitUp = true;
	private float heartBitTimer;
	private float heartBitDelayTime = 0.5f;
	private float timer;

	public GameObject bgmObject;
	private AudioSource bgmFader;

	public Font krFont;
	public Font enFont;
	public Font jpFont;

	private bool clearFadeInIs;
	private bool clearAniEnd;
	private float clearAniTime;

	public GameObject player;
	void Awake()
	{
		sceneStarting = true;
		textStarting = true;

		// Get the Image component.
		fader = GetComponent<Image> ();

		stageText = text1.GetComponent<Text> ();
		// The title uses nowStage as read at Awake, so DataManager must already hold the stage
		// being entered.
		stageText.text = "Door . " + Singleton<DataManager>.Instance.nowStage;		

		stageCommentText = text2.GetComponent<Text> ();

		if(Application.systemLanguage == SystemLanguage.Korean) 
		{
			stageCommentText.font = krFont;

		}
		else if(Application.systemLanguage == SystemLanguage.Japanese) 
		{
			stageCommentText.font = jpFont;
		}
		else 
		{
			stageCommentText.font = enFont;
		}

		// nowStage indexes stageNameList directly, so the list must have an entry for every stage
		// number in use.
		stageCommentText.text = "" + Singleton<DataManager>.Instance.stageNameList[Singleton<DataManager>.Instance.nowStage];		

		timer = 0;
		playTime = Time.time;

		bgmFader = bgmObject.GetComponent<AudioSource>();

		sceneStartingDelay = 0;

		player = GameObject.FindGameObjectWithTag ("Player");

	}
	void Start()
	{
		stageText.color = Color.clear;
		stageCommentText.color = Color.clear;
	}

	void Update()
	{

		if(sceneStarting)
		{
			// Holds the fader for about 2 seconds before the fade-in begins.
			if(sceneStartingDelay < 2)
			{
				sceneStartingDelay += Time.deltaTime;
			}
			else
			{
				StartScene ();
			}
		}

		if(textStarting)
		{
			TextStarting();
		}
	}

	void FadeToClear()
	{
		// Lerp the colour of the texture between itself and transparent.
		fader.color = Color.Lerp(fader.color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	void FadeToRed()
	{
		// Lerp the colour of the texture between itself and red.
		fader.color = Color.Lerp(fader.color, Color.red, fadeSpeed * Time.deltaTime);
		// Volume drops by 0.5 / fadeSpeed per second; with fadeSpeed 0.5 that is 1 per second, so
		// the music reaches silence in about a second.
		bgmFader.volume -= 0.5f*Time.deltaTime/fadeSpeed;
	}

	void FadeToWhite()
	{
		if(Singleton<DataManager>.Instance.nowStage == 26)
		{
			// Stage 26 slows the white fade; this also slows the music fade below, because the
			// volume step divides by fadeSpeed.
			fadeSpeed = 0.2f;
		}
		bgmFader.volume -= 0.5f*Time.deltaTime/fadeSpeed*0.5f;
		fader.color = Color.Lerp(fader.color, Color.white, fadeSpeed*2f * Time.deltaTime);
	}

	void FadeToBlack()
	{
		fader.CrossFadeColor (Color.black, 0.2f, false, true);
	}

	/// <summary>
	/// Called every frame while something is near. The level, 1 to 3, sets the pulse speed; any
	/// other value keeps the previous speed.
	/// </summary>
	public void HeartBit(int level)
	{
		fader.enabled = true;

		if(level == 1)
		{
			heartBitSpeed = 0.5f;
			heartBitDelayTime = 0.5f;
		}
		else if(level == 2)
		{
			heartBitSpeed = 1;
			heartBitDelayTime = 0.1f;
		}
		else if(level == 3)
		{
			heartBitSpeed = 1.5f;
			heartBitDelayTime = 0.05f;
		}

		if(heartBitUp)
		{
			HeartBitClear();

			// The pulse alternates: it fades toward clear until alpha is at most 0.05, then fades
			// toward red until alpha reaches 0.23, holds there for heartBitDelayTime, and repeats.
			if(fader.color.a <= 0.05f)
			{
				heartBitUp = false;
			}
		}
		else
		{
			if(fader.color.a >= 0.23f)
			{
				heartBitTimer += Time.deltaTime;
				if(heartBitTimer > heartBitDelayTime)
				{
					heartBitUp = true;
					heartBitTimer = 0;
				}
			}
			else
			{
				HeartBitRed();
			}
		}
	}

	void HeartBitRed()
	{
		fader.color = Color.Lerp(fader.color, Color.red, heartBitSpeed * Time.deltaTime);
	}

	void HeartBitClear()
	{
		fader.color = Color.Lerp(fader.color, Color.clear, heartBitSpeed * Time.deltaTime);
	}

	public void HeartBitOff()
	{
		fader.enabled = false;
		// Alpha is reset so the next heartbeat starts from transparent, not from the last pulse.
		fader.color = new Color (fader.color.r,fader.color.g,fader.color.b, 0 );
	}
	
	void StartScene()
	{
		// Fade the texture to clear.
		FadeToClear();

		// If the texture is almost clear...
		if(fader.color.a <= 0.05f)
		{
			// ... set the colour to clear and disable the Image.
			fader.color = Color.clear;
			fader.enabled = false;
			
			// The scene is no longer starting.
			sceneStarting = false;
		}
	}

	void TextStarting()
	{
		timer += Time.deltaTime;

		if(!textStartFadeIn)
		{
			stageText.color = Color.Lerp(stageText.color, Color.white, 1f * Time.deltaTime);
			if(stageText.color.a >= 0.95f)
			{
				textStartFadeIn = true;
			}

			stageCommentText.color = stageText.color;
		}

		// The title stays for 4 seconds. It then fades slowly while alpha is above 0.4 and faster
		// below that, so it does not linger near invisible.
		if(timer > 4)
		{
			if(stageText.color.a > 0.4f)
			{
				stageText.color = Color.Lerp(stageText.color, Color.clear, 0.5f * Time.deltaTime);
			}
			else
			{
				stageText.color = Color.Lerp(stageText.color, Color.clear,2f * Time.deltaTime);
			}

			stageCommentText.color = stageText.color;
			
			if(stageText.color.a <= 0.05f)
			{
				stageText.color = Color.clear;
				stageText.enabled = false;
				stageCommentText.color = Color.clear;
				stageCommentText.enabled = false;
				
				// The scene is no longer starting.
				textStarting = false;
			}
		}
	}

	/// <summary>
	/// Called every frame once the stage is cleared. The screen fades to white; once alpha reaches
	/// 0.95 it cross-fades to black, and after 0.6 seconds of that the next level loads.
	/// </summary>
	public void ClearScene()
	{
		fader.enabled = true;
		if(clearFadeInIs)
		{
			clearAniTime += Time.deltaTime;
			FadeToBlack();
		}
		else
		{
			FadeToWhite();
		}

		if(clearAniTime > 0.6f)
		{
			clearAniEnd = true;
		}

		if(fader.color.a >= 0.95f)
		{
			clearFadeInIs = true;
		}

		if(clearAniEnd)
		{		
			// playTime holds the start time until this line, which turns it into the elapsed
			// duration. This must run only once, since a second pass would subtract again.
			playTime = Time.time - playTime;

			Singleton<DataManager>.Instance.ReportAchievement(Singleton<DataManager>.Instance.nowStage);
			Singleton<DataManager>.Instance.GameClear(Singleton<DataManager>.Instance.nowStage, playTime);
			
			if(Singleton<DataManager>.Instance.demoIs)
			{
				// In the demo, stage 8 is the last stage and returns to Stage_1.
				if(Singleton<DataManager>.Instance.nowStage == 8)
				{
					Application.LoadLevel("Stage_1");
				}
				else
				{
					Singleton<DataManager>.Instance.nowStage++;
					// clearStage only grows by one when the player enters a stage beyond the
					// furthest one reached.
					if(Singleton<DataManager>.Instance.nowStage > Singleton<DataManager>.Instance.clearStage){
						Singleton<DataManager>.Instance.clearStage++;
					}
					Application.LoadLevel((string)Singleton<DataManager>.Instance.stageList[Singleton<DataManager>.Instance.nowStage]);
				}
			}
			else
			{

				if(Singleton<DataManager>.Instance.nowStage == 27)
				{
					Application.LoadLevel("Scene_Menu");
				}
				else
				{
					Singleton<DataManager>.Instance.nowStage++;
					if(Singleton<DataManager>.Instance.nowStage > Singleton<DataManager>.Instance.clearStage){
						Singleton<DataManager>.Instance.clearStage++;
					}

					// Entering stage 27 loads Stage_38 by name instead of using stageList.
					if(Singleton<DataManager>.Instance.nowStage == 27)
					{
						Application.LoadLevel("Stage_38");
					}
					else
					{
						Application.LoadLevel((string)Singleton<DataManager>.Instance.stageList[Singleton<DataManager>.Instance.nowStage]);
					}
				}
			}
			
			
		}
	}
	
	public void EndScene()
	{
		// Make sure the texture is enabled.
		fader.enabled = true;
		
		// Start fading towards red.
		FadeToRed();
		
		// If the screen is almost red...
		if(fader.color.a >= 0.95f)
		{
			// ... reload the level.
			Singleton<DataManager>.Instance.GameFail(Singleton<DataManager>.Instance.nowStage, Time.time - playTime, player.transform.position.x,player.transform.position.z);
			// On failure the current stage reloads from stageList.
			Application.LoadLevel((string)Singleton<DataManager>.Instance.stageList[Singleton<DataManager>.Instance.nowStage]);
		}
	}
}
