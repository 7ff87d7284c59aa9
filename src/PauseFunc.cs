/*
 * Shows and hides the pause screen, freezes game time while it is up, and switches the player's
 * light settings. Pausing sets Time.timeScale to 0 at once. Resuming hides the screen and arms
 * resumeBtnClick, and Update restores timeScale about 0.2 unscaled seconds later. The light
 * buttons flip a DataManager value between 0 and 1, relabel their button and call PlayerMove to
 * apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseFunc : MonoBehaviour {
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public float fadeSpeed = 2.0f;
	private GameObject faderObject;
	private Image fader;
	
	private GameObject pauseScreen;
	private Image lightBtn1;
	private Image lightBtn2;
	private Text lightText;
	private Text lightControlText;
	
	private GameObject player;
	private PlayerMove playerMove;
	
	public GameObject cameraObject;
	private Camera cameraComponent;
	
	/// <summary>
	/// Unscaled seconds since resume was clicked. It uses unscaled time because timeScale is still
	/// 0 then, so Time.deltaTime would stay at zero.
	/// </summary>
	private float leftTime;
	private bool resumeBtnClick;

	void Awake()
	{
		pauseScreen = GameObject.FindGameObjectWithTag("Pause"); 
	}

	// Use this for initialization
	void Start () {
		pauseScreen = GameObject.FindGameObjectWithTag("Pause"); 
		player = GameObject.FindGameObjectWithTag("Player");
		cameraComponent = cameraObject.GetComponent<Camera>();
		lightText = btn2.GetComponentInChildren<Text>();
		lightControlText = btn3.GetComponentInChildren<Text>();
		playerMove = player.GetComponent<PlayerMove>();
	}
	
	// Update is called once per frame
	void Update () {
	// On Android the back key toggles pause, choosing by whether the pause screen is showing.
	if(Application.platform==RuntimePlatform.Android && Input.GetKeyUp( KeyCode.Escape ))
		{
			if( pauseScreen.activeSelf == true )
			{
				OnClickResumeBtn();
			}
			else
			{
				OnClickPauseBtn();
			}
		}
		
		if( resumeBtnClick ){
			leftTime += Time.unscaledDeltaTime;
		}
		
		// At 60 frames per second this passes on about the thirteenth frame after the click.
		if( resumeBtnClick && leftTime > 0.2f){
			resumeBtnClick = false;
			Time.timeScale = 1.0f;
		}
		
		Vector2 centerPos;
		centerPos.x = Screen.width/2;
		centerPos.y = Screen.height/2;
		
		bool rayHit = btn1.GetComponent<Image>().Raycast(centerPos,cameraComponent);
		
		if( rayHit )
		{
			Debug.Log("target");
		}
	}
	
	// アプリケーションのフォーカスが離れた時と戻ってきた時
	private void OnApplicationFocus(bool focusStatus) 
	{
		// Runs on both losing and regaining focus, so the game always comes back paused.
		OnClickPauseBtn();
	}
	
	public void OnClickPauseBtn() 
	{
		pauseScreen.SetActive(true);
		// A pending resume is called off, so time does not start again behind the pause screen.
		resumeBtnClick = false;
		Time.timeScale = 0.0f;
	}
	
	public void OnClickResumeBtn() 
	{
		Debug.Log("OnClickResumeBtn");
		leftTime = 0.0f;
		resumeBtnClick = true;
		pauseScreen.SetActive(false);
		
	}
	
	private void ResumeBtn(){
		leftTime = 0.0f;
		resumeBtnClick = true;
		pauseScreen.SetActive(false);
	
	}
	
	public void OnClickRestartBtn() {
		// timeScale is global and survives the scene load, so it is set back to 1 here or the
		// reloaded stage would start frozen.
		Application.LoadLevel((string)Singleton<DataManager>.Instance.stageList[Singleton<DataManager>.Instance.nowStage]);
		Time.timeScale = 1.0f;
	}
	
	public void OnClickStageBtn() {
		Application.LoadLevel("Stage");
		Time.timeScale = 1.0f;
	}
	
	public void OnClickLightBtn(){
		if( Singleton<DataManager>.Instance.lightMax == 0){
			Singleton<DataManager>.Instance.lightMax = 1;
			lightText.text = "Light : 100%";
		}else{
			Singleton<DataManager>.Instance.lightMax = 0;
			lightText.text = "Light : 50%";
		}
		playerMove.changeLightMax();
	}
	
	public void OnClickLightControlBtn(){
		if( Singleton<DataManager>.Instance.lightControl == 0){
			Singleton<DataManager>.Instance.lightControl = 1;
			lightControlText.text = "Light Control : Reverse";
		}else{
			Singleton<DataManager>.Instance.lightControl = 0;
			lightControlText.text = "Light Control : Direct";
		}
		// changeLightControl only saves; the value takes effect where PlayerMove reads
		// lightControl.
		playerMove.changeLightControl();
	}
}
