using UnityEngine;

public class EnemyController : MonoBehaviour {

	private GameController gController;
	private Collider player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider> ();
		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
	}

	void OnTriggerStay(Collider other)
	{
		// An enemy that reaches the player's own collider ends his life.
		if (other == player) {
						gController.life = false;
				}
	}
}
