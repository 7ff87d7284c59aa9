/*
 * Any collider lingering in this trigger marks the EventLamp-tagged lamp's trigger as passed,
 * which starts its countdown.
 */
using UnityEngine;

public class EventTriggerController : MonoBehaviour {

	Lamp lamp;
	GameObject eventTarget;

	// Use this for initialization
	void Start () {
		lamp = GameObject.FindGameObjectWithTag ("EventLamp").GetComponent<Lamp> ();
	}

	void OnTriggerStay(Collider other)
	{
		lamp.eventTriggerPass = true;
	}
}
