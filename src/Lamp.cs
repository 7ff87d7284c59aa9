/*
 * Flickers its Light endlessly. An event lamp whose trigger has been passed switches itself off
 * after onTime seconds.
 */
using UnityEngine;
using System.Collections;

public class Lamp : MonoBehaviour {

	Light lamp;
	public float onTime;
	float leftTime;
	bool IsLampOn = true;

	public bool eventLampIs;
	public bool eventTriggerPass;

	private float delayTime;
	private int shine;
	// Use this for initialization
	void Start () {
		lamp = GetComponent<Light> ();
		leftTime = 0;
		StartCoroutine (Animation ());
		eventTriggerPass = false;
	}

	IEnumerator Animation()
	{
		for(;;)
		{
			// Intensity runs from 0 to 4.9 in steps of 0.1, and each value is held for 0.10 to
			// 0.39 s.
			shine = Random.Range(0,50);
			lamp.intensity	= shine *0.1f;

			delayTime = Random.Range(10,40);
			yield return new WaitForSeconds(delayTime *0.01f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// An onTime of zero or less keeps the lamp on for good.
		if(onTime > 0)
		{
			if(eventLampIs && eventTriggerPass)
			{
				leftTime += Time.deltaTime;
			}

			if(leftTime > onTime)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
