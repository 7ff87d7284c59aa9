using UnityEngine;

/// <summary>
/// Holds a footprint object reference; Start and Update do nothing.
/// </summary>
public class FootPrint : MonoBehaviour {
    public GameObject footPrint;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}
}
