/*
 * Builds the stage select ring and lets the player pick a stage by looking at it. Start places 27
 * numbered buttons around centerObject, labels the cleared ones and turns the ring so the last
 * played stage faces forward. A coroutine checks every second for a connected gamepad. Update
 * raycasts along the camera's gaze and loads a cleared stage when Fire1 is released. It also spins
 * the ring from the gamepad axis or a mouse drag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StageButtonController : MonoBehaviour {

	public GameObject centerObject;

	public GameObject[] stageButtonList = new GameObject[27];
	
	public GameObject tempStageSelectButton;
	public GameObject tempStageSelectText;

	public int clearStage;
	public int selectStage;
	private int beforeSelectStage;

	private bool gamePadIs;
	private float tempTouchX;

	void Start () {

		// 27 buttons times 13.33 degrees is 359.91, so the ring closes almost exactly into a full
		// circle.
		float onceRotateAngle = 13.33f;

		clearStage = Singleton<DataManager>.Instance.clearStage;
		selectStage = 0;
		beforeSelectStage = 0;

		for(int i = 0; i < 27; i++)
		{
			GameObject button = (GameObject)Instantiate(tempStageSelectButton, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			
			button.transform.SetParent(this.transform);
			button.GetComponent<RectTransform>().localPosition = new Vector3(0,0,2);
			button.GetComponent<RectTransform>().localScale = new Vector3(0.008f,0.008f,0.008f);
			button.GetComponent<RectTransform>().RotateAround(centerObject.transform.position, new Vector3(0, 1, 0), onceRotateAngle*i);

			button.name = "" + (i+1);

			// Only the last played stage starts lit, and only if it lies within the cleared range.
			if(i < clearStage && i == Singleton<DataManager>.Instance.beforeStage -1)
			{
				button.transform.FindChild("disableBg").GetComponent<Image>().enabled = false;
			}

			stageButtonList.SetValue(button,i);
		}

		for(int i = 0; i < clearStage; i++)
		{
			GameObject text = (GameObject)Instantiate(tempStageSelectText, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			
			text.transform.SetParent(this.transform);
			text.GetComponent<RectTransform>().localPosition = new Vector3(0,0,2);
			text.GetComponent<RectTransform>().localScale = new Vector3(0.0016f,0.0016f,0.0016f);
			text.GetComponent<RectTransform>().RotateAround(centerObject.transform.position, new Vector3(0, 1, 0), onceRotateAngle*i);
			text.GetComponent<Text>().text = "" + (i+1);
		}
		// Turning back by 13.33 degrees per earlier stage brings beforeStage to the front;
		// beforeStage 4 gives -39.99.
		this.gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0,-onceRotateAngle*(Singleton<DataManager>.Instance.beforeStage-1) , 0));

		StartCoroutine (gamePadDetect ());
	}

	IEnumerator gamePadDetect () {
		for (;;) {
		Debug.Log("gamePadDetect");
		string[] pad = Input.GetJoystickNames ();
			bool padIs =false;
			Debug.Log ("gamePadDetect"+pad.Length);
			for (var i = 0; i < pad.Length; i++) {
				// Empty names are skipped, and any other name counts as a connected pad.
				if (string.Equals (pad [i], string.Empty)) {
				Debug.Log ("empty");
				}
				else {
				Debug.Log (pad [i]);
			padIs = true;
				}
		}
		if(padIs){
		gamePadIs = true;
		}
		else {
		gamePadIs = false;
		}

		yield return new WaitForSeconds (1);
	}
	
}

	void Update () {

		// The gaze picks a cleared stage's button; Fire1 released on it starts that stage.
		RaycastHit hitObject;
		int stageNo;
		// The button name carries the stage number. Hits whose name is not a number, and stages
		// above clearStage, are ignored.
		if (Physics.Raycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), out hitObject)
			&& int.TryParse(hitObject.collider.name, out stageNo) && stageNo <= clearStage) {
			selectStage = stageNo;
			hitObject.collider.transform.FindChild("disableBg").GetComponent<Image>().enabled = false;
			if (Input.GetButtonUp("Fire1")) {
				Singleton<DataManager>.Instance.nowStage = selectStage;
				Application.LoadLevel((string)Singleton<DataManager>.Instance.stageList[selectStage]);
			}
		}

		// When the gaze moves to another stage, the previous button, at index stage minus 1, is
		// dimmed again. selectStage keeps its last value when the gaze leaves all buttons.
		if (selectStage != beforeSelectStage) {
						if (beforeSelectStage != 0){
								GameObject button = stageButtonList [beforeSelectStage - 1];
								button.transform.FindChild ("disableBg").GetComponent<Image> ().enabled = true;
						}
								beforeSelectStage = selectStage;
				}

		// A mouse drag only turns the ring while Fire1 is held, and not on the frame it is
		// pressed. Each axis unit turns the ring 0.5 degrees.
		float xValue = 0.0f;
		if(gamePadIs){
			xValue = Input.GetAxisRaw("Horizontal");
		}   else if (Input.GetButton ("Fire1")) {
			if(Input.GetButtonDown("Fire1")){
			}else{
			xValue = Input.GetAxis("Mouse X");
			}
			Debug.Log(Input.GetAxis("Mouse X"));
				}
		if(xValue != 0){
		this.gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0,xValue*0.5f , 0));
					}
	  }
}
