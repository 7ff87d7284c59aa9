/*
 * Resets this object's world rotation to identity on every physics step.
 */
using UnityEngine;

public class PlayerSoundListener : MonoBehaviour {

	void FixedUpdate () {
		transform.rotation = Quaternion.Euler(0,0,0);
	}
}
