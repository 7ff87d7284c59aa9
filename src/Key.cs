/*
 * Unlocks its linked door on pickup: while the player's collider stays in this trigger it plays
 * its sound, clears the door's key flag so DoorOpenClose opens by proximity, and drops itself to y
 * = -10 out of reach.
 */
using UnityEngine;

public class Key : MonoBehaviour {
    public GameObject door;
    DoorOpenClose doorController;

    Collider player;

    AudioSource audioSource;


    // Use this for initialization
    void Start() {
        doorController = door.GetComponent<DoorOpenClose>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
    }

    void OnTriggerStay(Collider other) {

        if (other == player) {
            audioSource.Play();
            doorController.key = false;
            
            transform.position = new Vector3(transform.position.x, -10f, transform.position.z);

        }

    }
}
