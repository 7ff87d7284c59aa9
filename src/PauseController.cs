/*
 * Runs a gaze-driven pause menu. Each Escape key-up toggles the pause screen, cursor and fill
 * image and switches Time.timeScale between 0 and 1. While paused, a ray from the camera along its
 * forward axis finds the button under the gaze; holding it on ResumeBtn or ExitBtn fills
 * loadingImage over two seconds, after which Resume closes the screen and restores time, and Exit
 * loads Scene_Menu. initCursorLoading resets the fill and shows both disabled overlays whenever
 * the gaze leaves a button.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

    // Cursor and Loading type object
    public GameObject cursorObject;
    private UnityEngine.UI.Image cursorImage;
    public GameObject loadingObject;
    private UnityEngine.UI.Image loadingImage;

    public GameObject camera;


    public GameObject pauseScreenObject;

	// Use this for initialization
	void Start () {

        loadingImage = loadingObject.GetComponent<UnityEngine.UI.Image>();
        cursorImage = cursorObject.GetComponent<UnityEngine.UI.Image>();
        resumeDisableImage = resumeDisableObject.GetComponent<UnityEngine.UI.Image>();
        exitDisableImage = exitDisableObject.GetComponent<UnityEngine.UI.Image>();

        loadingImage.enabled = false;
        cursorImage.enabled = false;
	}

    public GameObject resumeDisableObject;
    UnityEngine.UI.Image resumeDisableImage;


    public GameObject exitDisableObject;
    UnityEngine.UI.Image exitDisableImage;


    private bool pauseScreenOn;
    private float delayTime;
    private string gazeBtnName;
   
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) {

            if (!pauseScreenOn) {
                loadingImage.enabled = true;
                cursorImage.enabled = true;
                pauseScreenObject.SetActive(true);
                pauseScreenOn = true;

                // Stopping timeScale freezes scaled time, so the fill below counts with
                // unscaledDeltaTime, the frame's real length.
                UnityEngine.Time.timeScale = 0;
                delayTime = 0.0f;
            }
            else {
                loadingImage.enabled = false;
                cursorImage.enabled = false;
                pauseScreenObject.SetActive(false);
                pauseScreenOn = false;

                UnityEngine.Time.timeScale = 1;
            }

            
        }


        if (pauseScreenOn) {
            RaycastHit hitObject;

            Ray pauseLaser = new Ray(camera.transform.position, camera.transform.forward);
            
            if (Physics.Raycast(pauseLaser, out hitObject)) {

                // A gaze that moves from one button to another starts the fill anew.
                if (hitObject.collider.name != gazeBtnName) {
                    initCursorLoading();
                    gazeBtnName = hitObject.collider.name;
                }
                if (hitObject.collider.name == "ResumeBtn") {
                    // The fill is half the gaze time, set before this frame's increment: after 1 s
                    // of gaze it shows 0.5, and 1 when delayTime reaches 2.
                    loadingImage.fillAmount = delayTime * 0.5f;
                    if (delayTime == 0) {
                        // Hides the resume overlay on the gaze's first frame; initCursorLoading
                        // shows it again once the gaze leaves.
                        resumeDisableImage.enabled = false;
                    }

                    delayTime += Time.unscaledDeltaTime;
                    if (Input.GetButtonUp("Fire1")) {
                        // Releasing Fire1 sets exactly 2.0, which fails the strict > 2.0 test this
                        // frame; the next frame's increment passes it, so a click completes one
                        // frame later if the gaze stays on the button.
                        delayTime = 2.0f;
                    }
                    if (delayTime > 2.0f) {
                        loadingImage.fillAmount = 1;

                        pauseScreenOn = false;
                        loadingImage.enabled = false;
                        cursorImage.enabled = false;
                        pauseScreenObject.SetActive(false);

                        UnityEngine.Time.timeScale = 1;
                    }
                }

                else if (hitObject.collider.name == "ExitBtn") {

                    loadingImage.fillAmount = delayTime * 0.5f;

                    if (delayTime == 0) {
                        exitDisableImage.enabled = false;
                    }

                    delayTime += Time.unscaledDeltaTime;
                    if (Input.GetButtonUp("Fire1")) {
                        delayTime = 2.0f;
                    }
                    if (delayTime > 2.0f ) {
                        loadingImage.fillAmount = 1;
                        // Time runs again in the menu, as when resuming.
                        UnityEngine.Time.timeScale = 1;
                        Application.LoadLevel("Scene_Menu");
                    }

                }
                else {
                    // The ray hit something other than the two buttons, which are matched by
                    // collider GameObject name, so they must keep these exact names.
                    initCursorLoading();
                }


            }
            else {
                initCursorLoading();
            }
           

        }
	
	}

    private void initCursorLoading() {
        resumeDisableImage.enabled = true;
        exitDisableImage.enabled = true;

        loadingImage.fillAmount = 0.0f;

        delayTime = 0.0f;
    }

}
