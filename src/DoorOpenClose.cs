/*
 * Drives a door's Animator, collider and sounds from the player's distance, polled every 0.1 s by
 * CheckPlayer. An unlocked door (key false) opens within 4 units and closes beyond, disabling its
 * BoxCollider while open; a locked one stays shut and plays sound[2] once per approach within 3.5
 * units. Key.cs clears key on pickup, after which the next poll treats the door as unlocked.
 * TouchDoor toggles the door directly, making the collider a trigger instead of disabling it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DoorOpenClose : MonoBehaviour {
	Animator anim;
	BoxCollider blockMove;
	public AudioClip[] sound;
	AudioSource audioSource;

	GameObject player;

	public bool key;
	bool doorOpenIs;
	public bool keySound;
	bool keySoundIs;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();
		blockMove = GetComponent<BoxCollider> ();
		audioSource = GetComponent<AudioSource> ();

        player = GameObject.FindGameObjectWithTag("Player");

		StartCoroutine (CheckPlayer (0.1f));

        blockMove.enabled = true;

        doorOpenIs = false;

        keySound = key;
	}
	

    // Tap Door
    public void TouchDoor() {
        audioSource.Stop();
        if (!doorOpenIs) {
            doorOpenIs = true;
            anim.SetBool("IsOpen", true);
            blockMove.isTrigger = true;
            audioSource.PlayOneShot(sound[1], 1f);
        }
        else {
            doorOpenIs = false;
            anim.SetBool("IsOpen", false);
            blockMove.isTrigger = false;
            audioSource.PlayOneShot(sound[0], 1f);
        }       
    }


    // Check Player
	private IEnumerator CheckPlayer(float waitTime){
		while(true){
			float playerDistance = Vector3.Distance(player.transform.position, this.transform.position);
			if ( ! key ) {
                if (playerDistance < 4.0f){

                    if (!doorOpenIs) {
                        doorOpenIs = true;
                        anim.SetBool("IsOpen",true);

                        // The open sound plays only when this step really turned the collider off,
                        // so a collider already disabled opens silently.
                        bool beforeDoorOpenIs = blockMove.enabled;
                        blockMove.enabled = false;


                        if (beforeDoorOpenIs && !blockMove.enabled) {
                            audioSource.PlayOneShot(sound[1], 1f);
                        }
                    }
                }
                else {
                    if (doorOpenIs) {
                        doorOpenIs = false;
                        anim.SetBool("IsOpen", false);

                        bool beforeDoorOpenIs = blockMove.enabled;
                        blockMove.enabled = true;

                        if (!beforeDoorOpenIs && blockMove.enabled) {
                            audioSource.PlayOneShot(sound[0], 1f);
                        }
                    }
                }
			}
			else { // key == true
				// keySoundIs latches after the cue and clears only when the player moves beyond
				// 3.5 units, so standing at the door plays it once.
				if ( playerDistance < 3.5f){
					if( ! doorOpenIs  && ! keySoundIs ){
                        keySoundIs = true;
						audioSource.PlayOneShot(sound[2], 1f);
					}
				}
                else {
                    keySoundIs = false;
                }
			}

			yield return new WaitForSeconds (waitTime);
		}
	}
}
