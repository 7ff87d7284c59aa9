/*
 * Shows the time since Start as minutes : seconds without padding, so 65.4 s reads "1 : 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class Sec : MonoBehaviour {

	float sec ;
	Text clock;
	string timeStr;

	void Start () {
		sec = 0;
		clock = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		sec += Time.deltaTime;
		timeStr = ((int)(sec / 60) + " : " + (int)(sec % 60));
		clock.text = timeStr;
	}
}
