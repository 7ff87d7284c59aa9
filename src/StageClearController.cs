/*
 * Marks the stage cleared on the GameController while the Player-tagged object's own collider
 * stays in this trigger. Other colliders are ignored.
 */
using UnityEngine;

public class StageClearController : MonoBehaviour {

	private GameController gController;
	private Collider player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider> ();
		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
	}

	void OnTriggerStay(Collider other)
	{
		if (other == player) {
						gController.stageClear = true;
				}
	}
}
