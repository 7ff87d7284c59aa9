using UnityEngine;

public class Stage19Event : MonoBehaviour {

	public GameObject tutor1;

	// Use this for initialization
	void Start () {
		// The value 3 is the tutorial step the Animator plays on this stage.
		tutor1.GetComponent<Animator>().SetInteger("tutorNo",3);
	}
}
