/*
 * Plays the closing broadcast once something reaches the TV trigger. The trigger lights the TV,
 * starts its audio and disables its own box collider. Update then runs a script timed from entry:
 * it shows three localized lines one after another in the same Text, fades in the screen cover,
 * and finally marks the stage clear through the GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastStageController : MonoBehaviour {

	public GameObject faderObject;
	public GameObject lastTextObject2;
	private Text lastText2;
	private Image fader;
	private string lastText1String;
	private string lastText2String;
	private string lastText3String;
	public Font krFont;
	public Font enFont;
	public Font jpFont;

	private Light tvLight;
	private AudioSource tvAudio;
	
	private float lastEventTime;
	private int lastTextCount;
	
	private bool isInTrigger;
	
	private GameController gController;
	
	// Use this for initialization
	void Start () {
		gController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		tvLight = GetComponentInChildren<Light>();
		tvAudio = GetComponent<AudioSource>();

		fader = faderObject.GetComponent<Image> ();
		lastText2 = lastTextObject2.GetComponent<Text> ();
		// A zero-duration crossfade hides both at once before the sequence starts.
		fader.CrossFadeAlpha (0, 0, false);
		lastText2.CrossFadeAlpha (0, 0, false);
		
		lastEventTime = 0.0f;
		lastTextCount = 0;

		// Korean and Japanese get their own font and lines, and any other system language gets
		// English.
		if(Application.systemLanguage == SystemLanguage.Korean) 
		{
			lastText2.font = krFont;

			lastText1String = "어젯밤 정신과 병동에 입원해 있던 정신분열증 환자가 탈출해 경찰이 수사에 나섰습니다.";
			lastText2String = "사람을 기피하지만 가까이가면 공격적 성향을 보이니 주의 바랍니다.";
			lastText3String = "수상한 사람을 발견시....";
		}
		else if(Application.systemLanguage == SystemLanguage.Japanese) 
		{
			lastText2.font = jpFont;

			lastText1String = "精神科病棟に入院していた精神分裂病の患者が脱出し、警察が捜査に着手しました。";
			lastText2String = "脱出した人は、他人を忌避しますが、近くに行くと攻撃的な性向になりますので、ご注意をお願い致します。";
			lastText3String = "怪しい人を発見し…";
		}
		else 
		{
			lastText2.font = enFont;

			lastText1String = "A schizophrenic patient has managed to escape from the hospital today.\nThe police authorities have launched the investigation.";
			lastText2String = "The patient tends to stay away from other people,\nbut he may show aggressive behavior if one approaches too close to him.";
			lastText3String = "If you find anybody suspicious, please contact us at...";
		}

	}

	void LastStageEnd()
	{
		gController.stageClear = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isInTrigger)
		{
			lastEventTime += Time.deltaTime;

			// lastTextCount makes each cue fire once and in order. Line one fades in at 1 s and
			// out at 5 s. Line two comes in at 6 s and goes out at 10 s. Line three comes in at 11
			// s, and the fader starts its 8 s fade at 12 s.
			if(lastEventTime > 1.0f && lastTextCount == 0)
			{
				lastTextCount = 1;
				lastText2.CrossFadeAlpha(1, 1, false);
				lastText2.text = lastText1String;
			}
			
			if(lastEventTime > 5.0f && lastTextCount == 1)
			{
				lastTextCount = 2;
				lastText2.CrossFadeAlpha(0, 1, false);
			}
			
			if(lastEventTime > 6.0f && lastTextCount == 2)
			{
				lastTextCount = 3;
				lastText2.CrossFadeAlpha(1, 1, false);
				lastText2.text = lastText2String;
			}

			if(lastEventTime > 10.0f && lastTextCount == 3)
			{
				lastTextCount = 4;
				lastText2.CrossFadeAlpha(0, 1, false);
			}

			if(lastEventTime > 11.0f && lastTextCount == 4)
			{
				lastTextCount = 5;
				lastText2.CrossFadeAlpha(1, 1, false);
				lastText2.text = lastText3String;
			}

			if(lastEventTime > 12.0f && lastTextCount == 5)
			{
				lastTextCount = 6;
				fader.CrossFadeAlpha(1, 8, false);
			}
			
			// The fader finishes at 20 s, and from 21 s stageClear is set on every frame.
			if(lastEventTime > 21.0f && lastTextCount == 6)
			{
				LastStageEnd();
			}
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		tvLight.intensity = 7;
		tvAudio.Play();
		isInTrigger = true;
		
		// Turning the collider off stops further OnTriggerStay calls, so the light and audio start
		// only once.
		this.GetComponent<BoxCollider>().enabled = false;
	}
}
