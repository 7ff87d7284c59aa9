/*
 * Opening event of the first stage. It resets stage progress to 1. When the player enters, it
 * plays a sound once, flickers the player's light for a second and then deactivates itself.
 */
using UnityEngine;

public class Stage1Event : MonoBehaviour {

	private Collider chkCollider;
	private Light playerLight;
	private AudioSource audioSource;

	private bool isInTrigger;
	private bool soundPlayIs;

	private float timer;

	void Awake()
	{
		Singleton<DataManager>.Instance.clearStage = 1;
		Singleton<DataManager>.Instance.beforeStage = 1;
	}

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
		chkCollider = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
		playerLight = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Light>();

		timer = 0;
		Singleton<DataManager>.Instance.nowStage = 1;
	}

	void OnTriggerStay(Collider other)
	{
		// Only the player's own collider counts.
		if(other == chkCollider)
		{
			isInTrigger = true;
		}
	}

	void Update()
	{
		if(isInTrigger)
		{
			if(!soundPlayIs){
				soundPlayIs = true;
				audioSource.Play();
			}

			// The chain tests the largest threshold first. Intensity is 4 at the start, 1 after
			// 0.2 s, 3 after 0.3 s and 0 after 0.5 s. After 0.8 s it is 5 or 8, depending on
			// lightMax, and past 1 s the event switches off.
			timer += Time.deltaTime;

			//1 sec
			if(timer > 1.0f)
			{
				this.gameObject.SetActive(false);
			}

			//0.8 sec
			else if(timer > 0.8f)
			{
				if(Singleton<DataManager>.Instance.lightMax == 0)
				{
					playerLight.intensity = 5;
				}
				else
				{
					playerLight.intensity = 8;
				}
			}

			//0.5 sec
			else if(timer > 0.5f)
			{
				playerLight.intensity = 0;
			}
			//0.3 sec
			else if(timer > 0.3f)
			{
				playerLight.intensity = 3;
			}
			//0.2 sec
			else if(timer > 0.2f)
			{
				playerLight.intensity = 1;
			}
			else
			{
				playerLight.intensity = 4;
			}
		}


	}
}
