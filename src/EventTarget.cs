/*
 * Walks this object across the ground toward hitPosition whenever that object moves, leaving
 * fading footprints and footstep sounds behind. Each Update runs three steps in order.
 * HitPositionChangeChk restarts the walk when the target has moved. Move advances at 3 units per
 * second on X and Z until the target is reached. Animating drops alternating prints with a sound
 * while walking and fades every stored print out. isMoveState is the flag the three share.
 */
using UnityEngine;
using System.Collections;

public class EventTarget : MonoBehaviour {
	
	bool isMoveState;
	private Vector3 beforeHitPosition;
	public GameObject hitPosition;
	
	private AudioSource audioSource;
	
	private Vector3 movement;
	
	private float repeatTime = 0.32f;
	
	public GameObject[] footPrint;
	public AudioClip[] footStep;
	private int footStepCount;
	private int footStepSoundCount;
	
	private float timer;
	

	private Vector3 footPrintRotationEuler;
	
	private ArrayList footPrintList = new ArrayList();
	
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();
		beforeHitPosition = hitPosition.transform.position;
		isMoveState = true;
	}
	
	// Update is called once per frame
	void Update () {
		HitPositionChangeChk();
		Move();
		Animating();
	}


	
	void HitPositionChangeChk()
	{
		if(hitPosition.transform.position != beforeHitPosition)
		{
			beforeHitPosition = hitPosition.transform.position;
			isMoveState = true;
		}
	}
	
	void Move()
	{
		if(isMoveState)
		{
			Vector3 positionDifvector = hitPosition.transform.position - this.transform.position;
			// Y is dropped so the walk stays level, and the target keeps this object's own height.
			Vector3 directionalPositionDifvector = new Vector3(positionDifvector.x, 0, positionDifvector.z);
			Vector3 TargetPosition = this.transform.position +directionalPositionDifvector;
			float step = 3 * Time.deltaTime;
			
			Vector3 newPosition = Vector3.MoveTowards(this.transform.position, TargetPosition, step);
			movement.Set(newPosition.x-this.transform.position.x,0,newPosition.z-this.transform.position.z);
			this.transform.position = this.transform.position+movement;
			
			// MoveTowards returns the target exactly once it is within one step, so this equality
			// ends the walk.
			if(newPosition == TargetPosition){
				isMoveState = false;
			}
		}
	}
	
	void Animating()
	{
		// The timer only runs while no sound is playing, so steps come about one clip length plus
		// 0.3 s apart.
		if(isMoveState && !audioSource.isPlaying)
		{
			timer +=Time.deltaTime;
			repeatTime = 0.3f;
			
			
			if(timer >= repeatTime)
			{
				// footStepCount toggles between 0 and 1, so prints alternate between footPrint[0],
				// set 0.1 to its left, and footPrint[1], set 0.1 to its right.
				if(footStepCount == 0){
					footStepCount = 1;
					Vector3 temp = this.transform.position;
					temp.y = 0.0f;
					GameObject footPrintInstance = (GameObject)Instantiate(footPrint[0], temp, Quaternion.Euler(90,0,0));		
					footPrintRotationEuler = Quaternion.LookRotation(hitPosition.transform.position-this.transform.position).eulerAngles;
					// Pitch 90 lays the print flat, while the yaw follows the direction toward the
					// target.
					footPrintRotationEuler.x = 90;
					footPrintInstance.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
					footPrintInstance.transform.position += footPrintInstance.transform.right *-0.1f;
					footPrintList.Add(footPrintInstance);
				}else{
					footStepCount = 0;
					Vector3 temp = this.transform.position;
					temp.y = 0.0f;
					GameObject footPrintInstance = (GameObject)Instantiate(footPrint[1], temp, Quaternion.Euler(90,0,0));
					footPrintRotationEuler = Quaternion.LookRotation(hitPosition.transform.position-this.transform.position).eulerAngles;
					footPrintRotationEuler.x = 90;
					footPrintInstance.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
					footPrintInstance.transform.position += footPrintInstance.transform.right *0.1f;
					footPrintList.Add(footPrintInstance);
				}
				
				// The index is advanced before playing, so clips go 1, 2, 3, 4, 5, 0, and footStep
				// needs at least six entries.
				footStepSoundCount++;
				if(footStepSoundCount > 5){
					footStepSoundCount = 0;
				}
				// Random.Range with ints excludes 8, so pitch runs from 1.00 to 1.07.
				audioSource.pitch = 1 + Random.Range(0,8)*0.01f;
				audioSource.PlayOneShot (footStep[footStepSoundCount], 1f);
				
				timer = 0;
			}
		}
		
		if(footPrintList.Count >0)
		{
			for(int i=0; i<footPrintList.Count; i++)
			{
				GameObject print = (GameObject)footPrintList[i];
				Color temp = print.GetComponent<Renderer>().material.color;
				// Each frame removes a fraction of 0.5 times deltaTime from the remaining alpha. A
				// print starting at alpha 1 falls under 0.05 after about six seconds, since ln 20
				// / 0.5 ≈ 6.
				temp.a = Mathf.Lerp(temp.a, 0, 0.5f*Time.deltaTime);
				
				if(temp.a > 0.05){
					print.GetComponent<Renderer>().material.color = temp;
				}else{
					footPrintList.RemoveAt(i);
					Destroy(print);
				}
			}
			
		}
		
	}
}
