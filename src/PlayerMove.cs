/*
 * Moves the player's rigidbody across the floor, turns it and its child light, and lays footprint
 * markers with step sounds. Update waits two seconds, then runs an intro walk to a point 1.5 units
 * ahead and plays a start clip once. Once that walk arrives, and while the GameController reports
 * life and time is running, it moves by gamepad axes through vrMove or by Fire1 presses through
 * gearMove, then calls Turning and Animating. The movement methods and Animating share
 * isMoveState, isGearMoveState, the run flags, hitPosition and the movement vector, which the
 * footprints use for their heading.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove : MonoBehaviour {

	/// <summary>
	/// Walking speed in units per second. gearMove uses it times 1.1 and runSpeed times 1.25, so
	/// gear walking is 1.1 and gear running 2.75.
	/// </summary>
	float moveSpeed = 1.0f;		
	float runSpeed = 2.2f;						// The speed that the player will move at.
	float camRayLength = 100.0f;					// The length of the ray from the camera into the scene.
	
	Vector3 movement;					// The vector to store the direction of the player's movement.
	Rigidbody playerRigidbody;			// Reference to the player's rigidbody.
	int floorMask;						// A layer mask so that a ray can be cast just at gameobjects on the floor layer.
	int doorMask;
	AudioSource audioSource;			// Reference to the audio source.
	GameController gController;
	DoorOpenClose doorController;
	
	Animator anim;
	NavMeshAgent nav;
	ArrayList chkPrintList = new ArrayList();
	Light playerLight;
	/// <summary>
	/// Layer mask for the Stage layer, hit by gearMove's forward ray.
	/// </summary>
	int stageMask;
	int controlType;
	/// <summary>
	/// Point the player walks toward. Start seeds it 1.5 units ahead for the intro walk, and each
	/// new touch or Fire1 hit replaces it.
	/// </summary>
	Vector3 hitPosition;
	bool isMoveState;
	bool isGearMoveState;
	
	public bool isRunState;
	
	public bool isGearRunState;
	
	public bool isDoubleTouch;
	/// <summary>
	/// Two taps or presses closer together than this many seconds switch to running.
	/// </summary>
	private float doubleTouchTime = 0.3f;
	/// <summary>
	/// Vector3.zero means no new target is waiting. The movement code handles a non-zero value once
	/// and then clears it, so a hit exactly at the world origin reads as no target.
	/// </summary>
	private Vector3 touchPosition = Vector3.zero;
	private Vector2 dragNewPosition;
	private Vector3 dragBeforePosition;
	private bool isDrag;
	
	float chkDistance;
	
	/// <summary>
	/// False until the intro walk reaches hitPosition; Update gives no player control before then.
	/// </summary>
	bool startIs;
	bool startMusicIs;
	float startDelay;
	float backMoveDistance;
	float oneTouchTime;
	float walkToRunTime;
	
	/// <summary>
	/// The newnew footprint methods use only element 0 of each array. newFootStepAnimation indexes
	/// them with counts running 0 to 14, so it needs 15 of each.
	/// </summary>
	public GameObject[] footStepLeftImage;
	public GameObject[] footStepRightImage;
	int leftFootStepCount;
	int rightFootStepCount;
	
	/// <summary>
	/// Elements 0 to 3 are running steps at full volume, 6 to 9 walking steps at half volume, and
	/// 12 the intro clip, so at least 13 clips are needed.
	/// </summary>
	public AudioClip[] footStep;
	int footStepCount;
	int footStepSoundCount;
	float timer;
	/// <summary>
	/// Rewritten by each footprint method before it is compared with timer.
	/// </summary>
	float repeatTime = 0.32f;
	Vector3 footPrintRotationEuler;
	bool moveStartIs;
	bool moveLastIs;
	
	Vector3 oldLeftFootStep;
	Vector3 oldRightFootStep;
	
	ArrayList footPrintList = new ArrayList();
	
	void Awake ()
	{
		audioSource = GetComponent<AudioSource>();
		floorMask = LayerMask.GetMask ("Floor");
		doorMask = LayerMask.GetMask ("Door");
		nav = GetComponent<NavMeshAgent>();
		playerRigidbody = GetComponent<Rigidbody> ();
		gController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		playerLight = GetComponentInChildren<Light>();
		// Stages 13 and 14 leave the light at whatever intensity it has. Elsewhere lightMax 0
		// gives 6 and 1 gives 8.
		if( Singleton<DataManager>.Instance.nowStage != 13 && Singleton<DataManager>.Instance.nowStage != 14 ){
		
		if( Singleton<DataManager>.Instance.lightMax == 0){
			playerLight.intensity = 6.0f;
		}else{
			playerLight.intensity = 8.0f;
		}
		
		}
		
		stageMask = LayerMask.GetMask("Stage");
	}
	
	public void changeLightMax(){
		// On stages 1, 13 and 14 the intensity stays and nothing is saved, though the caller has
		// already changed lightMax in DataManager.
		if( Singleton<DataManager>.Instance.nowStage != 1 && Singleton<DataManager>.Instance.nowStage != 13 && Singleton<DataManager>.Instance.nowStage != 14 ){
		if( Singleton<DataManager>.Instance.lightMax == 0){
			playerLight.intensity = 6.0f;
		}else{
			playerLight.intensity = 8.0f;
		}
		Singleton<DataManager>.Instance.Save();
		}
	}
	
	public void changeLightControl()
	{
		Singleton<DataManager>.Instance.Save();
	}
	
	void Start(){
		startIs = false;
		hitPosition = transform.position + (transform.forward * 1.5f);
		startDelay = 0.0f;
		oneTouchTime = Time.time;
	}
	
	void Update ()
	{
		// Counts in game time, so while paused the two-second wait does not advance.
		if( startDelay < 2.0f ){
			
			startDelay += Time.deltaTime;
		
		}else if( startIs && gController.life ){
			
			if (Time.timeScale != 0)
			{
				
				if( Singleton<DataManager>.Instance.gamePadIs ){
					
					float h = Input.GetAxisRaw ("Horizontal");				// Store the input axes.
					float v = Input.GetAxisRaw ("Vertical");
					
					vrMove(h,v);
					
				}else{
					gearMove();
				}
				
				Turning();								// Turn the player to face the mouse cursor.			
				Animating();							// Animate the player.
				
			}
			
		}else if(!startIs) {
			// Intro phase: the start clip plays once, and the walk runs each frame until it sets
			// startIs.
			if( !startMusicIs ){
				StartMusicPlay();
			}
			StartMoveAnimation();
			Animating();
		}else if(!gController.life){
			// With life gone the navigation agent is stopped and no input is read.
			nav.Stop();
		}
		
		
		
	}
	
	void gearMove(){
		// Steps toward hitPosition with the height difference dropped. MoveTowards never passes
		// the target, so the player stops on it instead of overshooting.
		if( isGearMoveState && !gController.stageClear ){
					
					Vector3 newPosition = hitPosition - transform.position;
					Vector3 newPosition2 = new Vector3(newPosition.x,0,newPosition.z);
					Vector3 newPosition3 = transform.position + newPosition2;
					
					float tmpSpeed;
					
					if( isGearRunState ){
						tmpSpeed = runSpeed*1.25f;
					}else{
						tmpSpeed = moveSpeed*1.1f;
					}
					
					Vector3 movement2 = Vector3.MoveTowards( transform.position, newPosition3,tmpSpeed*Time.deltaTime);
					
					movement.Set(movement2.x - transform.position.x,0.0f,movement2.z - transform.position.z);
					playerRigidbody.MovePosition (transform.position+movement);
					
		}
		
		// floorDirection reduces to transform.forward, so the press casts from one unit above the
		// player straight ahead, up to 100 units, against the Stage layer. A hit becomes the
		// pending touchPosition.
		if (Input.GetButtonDown("Fire1")){
			isGearMoveState = true;
			
			RaycastHit floorHit;
				
			Vector3 floorDirection = transform.position - (transform.position + transform.forward * (-1));
				
			if (Physics.Raycast (transform.position + transform.up, floorDirection, out floorHit, camRayLength, stageMask)) {
					touchPosition = floorHit.point;
				}
			
			
		}
			
		if (Input.GetButton ("Fire1")) {
			isGearMoveState = true;
		}
			
		// Holding Fire1 keeps moving and releasing it stops, even if hitPosition has not been
		// reached.
		if (Input.GetButtonUp ("Fire1")) {
			isGearMoveState = false;
		}
		
		if (touchPosition != Vector3.zero)
		{
			
			// For example, presses at 5.0 and 5.2 seconds differ by 0.2, under 0.3, so the player
			// runs. A next press at 5.6 differs by 0.4, so the player walks.
			if( Time.time - oneTouchTime < doubleTouchTime  ){
					isGearRunState = true;
				}else{
					isGearRunState = false;
				}
			
			// Stages above 26 never allow running.
			if( Singleton<DataManager>.Instance.nowStage > 26 ){
				isGearRunState = false;
			}
			oneTouchTime = Time.time;
			
			hitPosition = touchPosition;
			
			isGearMoveState = true;
			
			Vector3 tmpPos = hitPosition;
			tmpPos.y = 0;
			
			// Distance to the target with its height set to 0, kept at 0.6 at least.
			chkDistance = Vector3.Distance(transform.position,tmpPos);
			
			if( chkDistance < 0.6f ){
				chkDistance = 0.6f;
			}
	
			touchPosition = Vector3.zero;
		}
		
	
	}
	
	
	
	void StartMusicPlay()
	{
		audioSource.PlayOneShot(footStep[12],1.0f);
		startMusicIs = true;
	}
	
	
	
	/// <summary>
	/// Moves at moveSpeed toward hitPosition. Within one frame's step, MoveTowards returns the
	/// target itself, so the exact comparison below ends the intro; from Start's 1.5-unit seed that
	/// takes about 1.5 seconds.
	/// </summary>
	void StartMoveAnimation()
	{
		Vector3 newPosition = hitPosition - transform.position;
		Vector3 newPosition2 = new Vector3(newPosition.x,0,newPosition.z);
		Vector3 newPosition3 = transform.position + newPosition2;
					
		Vector3 movement2 = Vector3.MoveTowards( transform.position, newPosition3,moveSpeed*Time.deltaTime);
					
		movement.Set(movement2.x - transform.position.x,0.0f,movement2.z - transform.position.z);
		playerRigidbody.MovePosition (transform.position+movement);
		
		isMoveState = true;
		
		if( movement2 == newPosition3 ){
			isMoveState = false;
			startIs = true;
		}
		
	}
	
	void vrMove(float h, float v){
		
		// Any non-zero axis counts as moving. Running follows Fire1 while held, and releasing it
		// or letting go of both axes drops back to walking or standing.
		if (h != 0f || v != 0f)
			{
				isMoveState = true;
				
				if (Input.GetButton ("Fire1")) {
					isRunState = true;
				}
			
				if (Input.GetButtonUp ("Fire1")) {
					isRunState = false;
				}
				
			} else {
			
				isMoveState = false;
				
				isRunState = false;
				
			}
				
				// Set the movement vector based on the axis input.
				movement.Set (h,0f, v);
				
				
				if( isMoveState && !gController.stageClear ){
					
					if(isRunState){
						// The input is normalized so diagonals are not faster: axes (1,1) become
						// about (0.707, 0, 0.707), giving 2.5 units per second running and 1
						// walking.
						movement = (movement.normalized)*2.5f*Time.deltaTime;
						playerRigidbody.MovePosition (transform.position+movement);
					}else if( isMoveState ){
						movement = (movement.normalized)*1*Time.deltaTime;
						playerRigidbody.MovePosition (transform.position+movement);
					}
					
				}
				
				
	}
	
	
	/// <summary>
	/// Touch-driven movement through the NavMeshAgent: it sets the agent's destination and speed
	/// toward hitPosition. The per-frame step in movement is not applied to the rigidbody here but
	/// feeds the arrival check and footprint heading. A touch that ends without having been dragged
	/// becomes the next target.
	/// </summary>
	void Move ()
	{
		if( isMoveState && !gController.stageClear ){
					
					Vector3 newPosition = hitPosition - transform.position;
					Vector3 newPosition2 = new Vector3(newPosition.x,0,newPosition.z);
					Vector3 newPosition3 = transform.position + newPosition2;
					
					float tmpSpeed;
					
					if( isRunState ){
						tmpSpeed = runSpeed;
					}else{
						tmpSpeed = moveSpeed;
					}
					
					Vector3 movement2 = Vector3.MoveTowards( transform.position, newPosition3,tmpSpeed*Time.deltaTime);
					
					movement.Set(movement2.x - transform.position.x,0.0f,movement2.z - transform.position.z);
					
					nav.destination = hitPosition;
					nav.speed = tmpSpeed;
					nav.Resume();
					// Hands the agent's current path to GameController for drawing.
					OnDrawGizmosSelected();
					
					// Clears both flags once one frame's step reaches the flattened target.
					if( movement2 == newPosition3 ){
						isMoveState = false;
						isRunState = false;
					}
					
		}
		
		if( gController.stageClear ){
			nav.Stop();
		}
		
		
		
		
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began ){
			
			Ray newRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
			RaycastHit hit;
			
				if(Physics.Raycast(newRay, out hit,camRayLength,floorMask))
				{
					dragBeforePosition = hit.point;
				}
			}
			
			if( Input.GetTouch(0).phase == TouchPhase.Moved && !isDrag ){
				Ray newRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
				RaycastHit hit;
			
				if(Physics.Raycast(newRay, out hit,camRayLength,floorMask))
				{
					// A finger moving more than 0.6 floor units from where it began makes the
					// touch a drag, which will not set a target.
					float distance = Vector3.Distance(dragBeforePosition,hit.point);
					
					if( distance > 0.6f ){
					
						isDrag = true;
						
						dragBeforePosition = Vector3.zero;
						
						isDrag = true;
						
					
					}
				
				
				}
				
			}
			
			
			
			if( Input.GetTouch(0).phase == TouchPhase.Ended ){
				if( !isDrag ){
						Ray newRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
						RaycastHit hit;
			
						if(Physics.Raycast(newRay, out hit,camRayLength,floorMask))
						{
							touchPosition = hit.point;
						}
					
				}
					// Cleared on every touch end so the next touch starts as a tap.
					isDrag = false;
			}
		}
		
		
		if (touchPosition != Vector3.zero)
		{
			if( Time.time - oneTouchTime < doubleTouchTime  ){
					isRunState = true;
				}else{
					isRunState = false;
				}
			
			if( Singleton<DataManager>.Instance.nowStage > 26 ){
				isRunState = false;
			}
			oneTouchTime = Time.time;
			
			hitPosition = touchPosition;
			
			isMoveState = true;
			
			Vector3 tmpPos = hitPosition;
			tmpPos.y = 0;
			chkDistance = Vector3.Distance(transform.position,tmpPos);
			
			if( chkDistance < 0.6f ){
				chkDistance = 0.6f;
			}
			
			touchPosition = Vector3.zero;
		}
	}
	
	void OnDrawGizmosSelected(){
		// Without an agent or a path there is nothing to hand to GameController.
		if (nav == null || nav.path == null){
			return;
		}
		
		gController.linePath = nav.path;
		gController.OnDrawGizmosSelected();
		
	}
	
	/// <summary>
	/// Faces the body toward the floor point under a screen position, or directly away from it when
	/// lightControl is 1. y is zeroed so only yaw changes.
	/// </summary>
	void DragTurning(Vector3 dragPosition){
		Ray newRay = Camera.main.ScreenPointToRay(dragPosition);
		RaycastHit hit;
		if (Physics.Raycast (newRay, out hit, camRayLength,floorMask)){
			Vector3 playerToMouse = hit.point - transform.position;
			if( Singleton<DataManager>.Instance.lightControl == 1 ){
				playerToMouse = playerToMouse * -1;
			}
			playerToMouse.y = 0f;

				Quaternion newRotation = Quaternion.LookRotation(playerToMouse);
				playerRigidbody.MoveRotation(newRotation);
			
		}
	}
	
	void Turning ()
	{
		
		Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if (Physics.Raycast (cameraRay, out hit,camRayLength,floorMask)) {
			// The light aims at the floor hit pushed 1.3 units further along the player's facing.
			// The body gets the same vector with y zeroed, so it only yaws.
			Vector3 playerToMouse = hit.point - playerLight.transform.position + transform.forward*1.3f;

			Quaternion newRotation = Quaternion.LookRotation 	(playerToMouse);
			playerLight.transform.rotation = newRotation;
			
			
			playerToMouse.y = 0f;

			Quaternion newRotation2 = Quaternion.LookRotation (playerToMouse);
			playerRigidbody.MoveRotation(newRotation2);
		}
	}
	
	void vrTurning(){
		
		// Uses the camera's forward ray instead of the pointer: the body turns toward where the
		// view meets the floor and the light aims at that same point.
		Ray cameraRay = new Ray(Camera.main.transform.position,Camera.main.transform.forward);
		RaycastHit hit;
		if (Physics.Raycast (cameraRay, out hit,camRayLength,floorMask)) {
			
			Vector3 playerToMouse = hit.point - transform.position;
			playerToMouse.y = 0f;
				Quaternion newRotation = Quaternion.LookRotation(playerToMouse);
				playerRigidbody.MoveRotation(newRotation);
			
			
		}
		
		Ray lightRay = new Ray(Camera.main.transform.position,Camera.main.transform.forward);
		
		if (Physics.Raycast (lightRay, out hit,camRayLength,floorMask)) {
			
			Light playerLight = GetComponentInChildren<Light>();
			Vector3 playerToMouse = hit.point - playerLight.transform.position;
				Quaternion newRotation = Quaternion.LookRotation(playerToMouse);
				playerLight.transform.rotation = newRotation;
			
			
		}
	}
	
	void Animating ()
	{
		// While moving, the two footprint markers follow the player. On the first still frame
		// moveStartIs triggers one closing step, and moveLastIs keeps the settle step running
		// until its own timer ends.
		if( (isGearMoveState || isMoveState) && !gController.stageClear )
		{
			moveStartIs = true;
			
			newnewFootStepAnimation();
			
		}else{
			
			if( moveStartIs ){
				moveLastIs = true;
				
				newnewLastFootStepAnimation1();
				
			}
			
			if( moveLastIs ){
				newnewLastFootStepAnimation2();
			}
			
			
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// Keeps one left and one right marker trailing the player. rightFootStepCount is not changed
	/// here, so flipping leftFootStepCount between 0 and 1 at each step alternates which marker
	/// follows.
	/// </summary>
	void newnewFootStepAnimation(){
		timer += Time.deltaTime;
			
			if( isRunState || isGearRunState ){
				repeatTime = 0.4f;
			}else{
				repeatTime = 0.6f;
			}
			
			if( leftFootStepCount == rightFootStepCount ){
				
				Vector3 newP = playerRigidbody.position;
				newP.y = 0;
				
				GameObject tmp = footStepLeftImage[0];
				
				// Eases 20 percent of the way per frame: a marker 1 unit behind is 0.8 behind
				// after one frame and 0.64 after two.
				tmp.transform.position = Vector3.Lerp (tmp.transform.position,newP,0.2f);
				
				footPrintRotationEuler = Quaternion.LookRotation(movement).eulerAngles;
					
				// Heading comes from the last movement step; x at 90 degrees lays the marker flat
				// on the floor.
				footPrintRotationEuler.x = 90.0f;
				
				tmp.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
				
				
			}else{
				
				Vector3 newP = playerRigidbody.position;
				newP.y = 0;
				
				GameObject tmp = footStepRightImage[0];
				
				tmp.transform.position = Vector3.Lerp (tmp.transform.position,newP,0.2f);
				
				footPrintRotationEuler = Quaternion.LookRotation(movement).eulerAngles;
					
				footPrintRotationEuler.x = 90.0f;
				
				tmp.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
				tmp.transform.position += tmp.transform.right*0.06f;
			}
			
			
			// Steps every 0.4 seconds running or 0.6 walking. footStepSoundCount cycles 1, 2, 3,
			// 0, picking clips 0 to 3 or 6 to 9.
			if( timer >= repeatTime){
				
				footStepSoundCount++;
				
				
				
				if( footStepSoundCount > 3 ){
					footStepSoundCount = 0;
				}
				
				if( isRunState || isGearRunState ){
				
					audioSource.PlayOneShot(footStep[footStepSoundCount],1.0f);
					
					if( leftFootStepCount == 0 ){
						leftFootStepCount = 1;
					}else {
						leftFootStepCount = 0;
					}
					
				}else{
					audioSource.PlayOneShot(footStep[footStepSoundCount+6],0.5f);
					
					if( leftFootStepCount == 0 ){
						leftFootStepCount = 1;
					}else {
						leftFootStepCount = 0;
					}
				}
				
			
				timer = 0;
			}
	}
	
	/// <summary>
	/// Runs once on the first frame without movement: it plays a step at once and restarts timer
	/// for the settle phase.
	/// </summary>
	void newnewLastFootStepAnimation1(){
		moveStartIs = false;
		footStepSoundCount++;
					
				
				
				if( footStepSoundCount > 3 ){
					footStepSoundCount = 0;
				}
				
				if( isRunState || isGearRunState ){
				
					audioSource.PlayOneShot(footStep[footStepSoundCount],1.0f);
					
					if( leftFootStepCount == 0 ){
						leftFootStepCount = 1;
					}else {
						leftFootStepCount = 0;
					}
					
				}else{
					audioSource.PlayOneShot(footStep[footStepSoundCount+6],0.5f);
					
					if( leftFootStepCount == 0 ){
						leftFootStepCount = 1;
					}else {
						leftFootStepCount = 0;
					}
				}
				
			
				timer = 0;
	}
	
	void newnewLastFootStepAnimation2(){
		
			timer += Time.deltaTime;
			
			repeatTime = 0.3f;
			// One marker, picked by the same count test, is drawn toward the other, copying its
			// rotation and stepping 0.06 to the side. After 0.3 seconds a last sound plays and
			// moveLastIs is cleared.
			if( leftFootStepCount == rightFootStepCount ){
				
				GameObject tmp2 = footStepRightImage[0];
				Vector3 newP = tmp2.transform.position;
				newP.y = 0;
				
				GameObject tmp = footStepLeftImage[0];
				tmp.transform.rotation = tmp2.transform.rotation;
				tmp.transform.position = Vector3.Lerp (tmp.transform.position,newP,0.2f);
				tmp.transform.position += tmp.transform.right*-0.06f;
				
				
			}else{
				
				GameObject tmp = footStepLeftImage[0];
				Vector3 newP = tmp.transform.position;
				newP.y = 0;
				
				GameObject tmp2 = footStepRightImage[0];
				tmp2.transform.rotation = tmp.transform.rotation;
				tmp2.transform.position = Vector3.Lerp (tmp2.transform.position,newP,0.2f);
				tmp2.transform.position += tmp2.transform.right*0.06f;
				
			}
			
			if( timer >= repeatTime){
				moveLastIs = false;
				footStepSoundCount++;
					
				
				
				if( footStepSoundCount > 3 ){
					footStepSoundCount = 0;
				}
				
				if( isRunState || isGearRunState ){
					audioSource.PlayOneShot(footStep[footStepSoundCount],1.0f);
				}else{
					audioSource.PlayOneShot(footStep[footStepSoundCount+6],0.5f);
				}
				
			
				timer = 0;
			}
		}
	
	
	
	
	
	/// <summary>
	/// Drops separate prints from two pools of 15, cycling each count 0 to 14 and offsetting 0.1 to
	/// the side. footPrintList gets each print and is trimmed back to 30 by removing the oldest.
	/// </summary>
	void newFootStepAnimation(){
		timer += Time.deltaTime;
			
			if( isRunState || isGearRunState ){
				repeatTime = 0.33f;
			}else{
				repeatTime = 0.58f;
			}
			if( timer >= repeatTime){
				
				Debug.Log(leftFootStepCount+":"+rightFootStepCount);
				if( leftFootStepCount == rightFootStepCount ){
					
					Vector3 newP = playerRigidbody.position;
					newP.y = 0;
					
					GameObject tmp = footStepLeftImage[leftFootStepCount];
					
					tmp.transform.position = newP;
					
					footPrintRotationEuler = Quaternion.LookRotation(movement).eulerAngles;
						
					footPrintRotationEuler.x = 90.0f;
					
					tmp.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
					tmp.transform.position += tmp.transform.right*-0.1f;
					
					footPrintList.Add(tmp);
					
					leftFootStepCount++;
					if( leftFootStepCount > 14 ){
						leftFootStepCount = 0;
					}
					
					
				}else{
					
					Vector3 newP = playerRigidbody.position;
					newP.y = 0;
					
					GameObject tmp = footStepRightImage[rightFootStepCount];
					
					tmp.transform.position = newP;
					
					footPrintRotationEuler = Quaternion.LookRotation(movement).eulerAngles;
						
					footPrintRotationEuler.x = 90.0f;
					
					tmp.transform.rotation = Quaternion.Euler(footPrintRotationEuler);
					tmp.transform.position += tmp.transform.right*0.1f;
					footPrintList.Add(tmp);
					
					rightFootStepCount++;
					if( rightFootStepCount > 14 ){
						rightFootStepCount = 0;
					}
				}
				
				footStepSoundCount++;
					
				
				
				if( footStepSoundCount > 3 ){
					footStepSoundCount = 0;
				}
				
				if( isRunState || isGearRunState ){
					audioSource.PlayOneShot(footStep[footStepSoundCount],1.0f);
				}else{
					audioSource.PlayOneShot(footStep[footStepSoundCount+6],0.5f);
				}
				
			
				timer = 0;
				
				if( footPrintList.Count > 30 ){
					footPrintList.RemoveAt(0);
				}
				
			}
	}
	
	/// <summary>
	/// Places a closing print 0.2 units beside the newest entry in footPrintList, copying its
	/// rotation, so the list must hold at least one print.
	/// </summary>
	void newLastFootStepAnimation(){
			timer += Time.deltaTime;
			
			repeatTime = 0.3f;
			if( timer >= repeatTime){
				
				if( leftFootStepCount == rightFootStepCount ){
					
					Debug.Log(footPrintList.Count);
					
					
					GameObject tmp2 = footPrintList[footPrintList.Count-1] as GameObject;
					Vector3 newP = tmp2.transform.position;
					newP.y = 0;
					
					GameObject tmp = footStepLeftImage[leftFootStepCount];
					tmp.transform.rotation = tmp2.transform.rotation;
					tmp.transform.position = newP;
					tmp.transform.position += tmp.transform.right*-0.2f;
					footPrintList.Add(tmp);
					
					leftFootStepCount++;
					if( leftFootStepCount > 14 ){
						leftFootStepCount = 0;
					}
					
				}else{
					
					GameObject tmp2 = footPrintList[footPrintList.Count-1] as GameObject;
					Vector3 newP = tmp2.transform.position;
					newP.y = 0;
					
					GameObject tmp = footStepRightImage[rightFootStepCount];
					tmp.transform.rotation = tmp2.transform.rotation;
					tmp.transform.position = newP;
					tmp.transform.position += tmp.transform.right*0.2f;
					footPrintList.Add(tmp);
					
					rightFootStepCount++;
					if( rightFootStepCount > 14 ){
						rightFootStepCount = 0;
					}
				}
				
				moveStartIs = false;
				footStepSoundCount++;
				
				
					
					if( footStepSoundCount > 3 ){
						footStepSoundCount = 0;
					}
					
					
					if( isRunState || isGearRunState ){
						audioSource.PlayOneShot(footStep[footStepSoundCount],1.0f);
					}else{
						audioSource.PlayOneShot(footStep[footStepSoundCount+6],0.5f);
					}
				
			
				timer = 0;
				
				
				if( footPrintList.Count > 30 ){
					footPrintList.RemoveAt(0);
				}
				
			}
		}
}
