/*
 * Runs one play scene: reads death and stage clear from the public life and stageClear flags,
 * warns the player of nearby enemies with a heartbeat sound and the fader's HeartBit effect, and
 * handles the Escape key for the VR platform menus. Start gathers every Enemy-tagged object once
 * and saves progress through DataManager. Update takes one branch per frame, dead, cleared or
 * playing, and the playing branch only counts time for the first startDelayTime seconds; Escape
 * handling follows on every frame regardless.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    int stage;
    
    public bool life; 
    
    public bool stageClear;
    
    public AudioClip[] audioClip;

    public float timeToDie = 1.5f;

    private float enemyDistance;
    public float enemyAlertDistance = 11f;

    ArrayList zombie = new ArrayList();
    
    SceneFadeInOut fadeOut;

    float timer;
    float alertTimer;

    AudioSource audioSource;
    
    GameObject player;

    public bool pauseIs;
    private float sceneStartingDelay;
    private float startDelayTime = 4f;

    private LineRenderer line;
    public NavMeshPath linePath;

    private GameObject pauseScreen;
    public GameObject gamePadTutor;

    private float homeButtonDownTime;
    private float longPressDelay = 0.75f;


    // Use this for initialization
    void Awake() {

        audioSource = GetComponent<AudioSource>();

        fadeOut = GameObject.FindGameObjectWithTag("Fader").GetComponent<SceneFadeInOut> ();
        player = GameObject.FindGameObjectWithTag ("Player");
        
        startDelayTime = 4.0f;

    }

    void Start() {
        life = true;
        stageClear = false;

        timer = 0;
        alertTimer = 0;

        // Enemies are collected only here, so objects tagged Enemy after Start are never measured.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length > 0) {
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");

            for (int i = 0; i < zombies.Length; i++) {
                zombie.Add(zombies[i]);
            }
        }


        stage = 1;

        Time.timeScale = 1f;

        // Save Game //

        Singleton<DataManager>.Instance.beforeStage = Singleton<DataManager>.Instance.nowStage;
        Singleton<DataManager>.Instance.Save();  // NOW_STAGE -> BEFORE_STATE

        gamePadTutor.GetComponent<Image>().CrossFadeAlpha(0f, 0.01f, false);
    }

    public void OnDrawGizmosSelected() {
    }



    private void PadTutor(){
        PadTutor1();
        Invoke("PadTutor2", 6f);
    }

    private void PadTutor1() {
        gamePadTutor.GetComponent<Image>().CrossFadeAlpha(1f, 0.1f, true);
    }

    private void PadTutor2() {
        gamePadTutor.GetComponent<Image>().CrossFadeAlpha(0f, 1f, true);
    }




    void Update() {

        // When PlayScene fails, Close the scene
        if (!life) {

            // timer is still 0 on the first dead frame, so the death clip plays then; afterwards
            // timer grows until fadeOut.EndScene runs past timeToDie, 1.5 s by default.
            if (timer == 0) {
                audioSource.PlayOneShot(audioClip[0], 1f);
            }

            timer = timer + Time.deltaTime;
            if (timer > timeToDie) {
                fadeOut.EndScene();
            }
        }

        else if (stageClear) {
            fadeOut.ClearScene();
        }

        else {

            // The 4 s grace period counts only frames where the player is alive and the stage is
            // not cleared.
            if (sceneStartingDelay > startDelayTime) {

                if (Singleton<DataManager>.Instance.gamePadIs && !Singleton<DataManager>.Instance.firstPadOnIs) {
                    Singleton<DataManager>.Instance.firstPadOnIs = true;
                    PadTutor();
                }
                ////////////////////////////////////////////////////////////////////
                //////////////// Zombie Distance ->HeartBit Effect /////////////////
                ////////////////////////////////////////////////////////////////////
                if (zombie.Count > 0) {

                    //////////////// Cal Nearlest Zombie Distance /////////////////
                    for (int i = 0; i < zombie.Count; i++) {

                        GameObject zom = zombie[i] as GameObject;

                        float distance = Vector3.Distance(zom.transform.position, player.transform.position);

                        // Seeded from the first zombie, then lowered to the minimum: distances 12,
                        // 7 and 9 leave enemyDistance at 7.
                        if (i == 0) {
                            enemyDistance = distance;
                        }
                        else {
                            if (enemyDistance > distance) {
                                enemyDistance = distance;
                            }
                        }
                    }

                    // Bands: above 9 up to 11 is level 1, a beat every 1.6 s at volume 0.6; above
                    // 6 up to 9 is level 2, every 1.2 s at 0.8; 6 or less is level 3, every 0.6 s
                    // at 1.0. Exactly 9 falls in level 2.
                    if (enemyDistance < enemyAlertDistance) {
                        // alertTimer is not reset on a band change, so stepping from level 1 with
                        // 1.0 s banked into level 3 beats at once.
                        alertTimer = alertTimer + Time.deltaTime;
                        if (enemyDistance > 9f) {

                            if (alertTimer > 1.6f) {
                                audioSource.PlayOneShot(audioClip[1], 0.6f);
                                alertTimer = 0;
                            }

                            fadeOut.HeartBit(1); // HeartBit level 1
                        }
                        else if (enemyDistance > 6f) {
                            if (alertTimer > 1.2f) {
                                audioSource.PlayOneShot(audioClip[1], 0.8f);
                                alertTimer = 0;
                            }

                            fadeOut.HeartBit(2); // HeartBit level 2
                        }
                        else if (enemyDistance <= 6f) {
                            if (alertTimer > 0.6f) {
                                audioSource.PlayOneShot(audioClip[1], 1.0f);
                                alertTimer = 0;
                            }

                            fadeOut.HeartBit(3); // HeartBit level 3
                        }

                    }
                    else {
                        fadeOut.HeartBitOff(); // HeartBit Effect off
                        alertTimer = 0;
                    }
                }

            }
            else {
                sceneStartingDelay = sceneStartingDelay + Time.deltaTime;
            }
        }

        // Exit VR //
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Recorded in real time, so the long press is still measured while timeScale is 0.
            homeButtonDownTime = Time.realtimeSinceStartup;
        }
        else if(Input.GetKey(KeyCode.Escape) && Time.realtimeSinceStartup - homeButtonDownTime >= longPressDelay && homeButtonDownTime != 0)
        {
            Debug.Log("[PlatformUI] Showing @ " + Time.time);
            Input.ResetInputAxes();
            // Zeroing stops this branch firing again in the same hold and makes the key-up elapsed
            // value large, so the short-press branch stays silent.
            homeButtonDownTime = 0;
            OVRManager.instance.ReturnToGlobalMenu();
        }
        else if(Input.GetKeyUp(KeyCode.Escape))
        {
            // Pressed at 10.0 s and released at 10.3 s gives 0.3 s, under 0.75, so the launcher
            // opens.
            var elapsed = Time.realtimeSinceStartup - homeButtonDownTime;
            if(elapsed < longPressDelay)
            {
                OVRManager.instance.ReturnToLauncher();
            }
        }
    }
}
