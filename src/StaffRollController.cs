/*
 * Runs the credits. The music fades up and the roll scrolls upward. After 61 s the image and music
 * fade out, and at 65 s the scene changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaffRollController : MonoBehaviour {

	public GameObject staffRollObject;
	public GameObject sanbaeObject;
	private Image sanbaeImage;
	private RectTransform staffRollTransform;

	private AudioSource bgmFader;



	public GameObject exitBtn;
	private float leftTime;
	private bool sanbaeFadeOut;

	// Use this for initialization
	void Start () {
		staffRollTransform = staffRollObject.GetComponent<RectTransform>();
		bgmFader = GetComponent<AudioSource>();

		sanbaeFadeOut = false;

		sanbaeImage = sanbaeObject.GetComponent<Image>();

		if (Singleton<DataManager>.Instance.nowStage == 0) {
			exitBtn.SetActive(true);
		}
	}

	public void exitBtnCallback (){
		Application.LoadLevel ("Stage");
	}
	
	// Update is called once per frame
	void Update () {

		if(leftTime < 4.0f)
		{
			// Over the first 4 s this adds up to 1.0 to the volume.
			bgmFader.volume += Time.deltaTime*0.25f;
		}

		leftTime += Time.deltaTime;

		// Scrolls 47 units per second until y reaches 2000.
		if(staffRollTransform.localPosition.y< 2000)
			staffRollTransform.localPosition += new Vector3(0,Time.deltaTime*47f,0);

		if(leftTime > 61.0f)
		{
			if(!sanbaeFadeOut)
			{
				sanbaeImage.CrossFadeAlpha(0,3,false);
				sanbaeFadeOut = true;
			}

			bgmFader.volume -= Time.deltaTime*0.3f;


		}

		if(leftTime > 65.0f)
		{
			// Stage 27 continues to Stage_37, and any other stage returns to the Stage scene.
			if(Singleton<DataManager>.Instance.nowStage == 27)
			{
				Application.LoadLevel("Stage_37");
			}
			else
			{
				Application.LoadLevel("Stage");
			}
		}
	}
}
