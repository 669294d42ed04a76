/*
 * Holds the pause menu instance in a static and opens the menu on Observer.SetPause. Each frame it
 * reads the Vertical and Horizontal axes as edge-triggered presses. Vertical presses move the "> "
 * highlight through pauseOptions with wrap-around; horizontal presses cycle the highlighted option
 * only while MainScript.paused is set. Menu sounds play through aSource, whose volume
 * Game.AdjustVolume sets each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class PauseScreen : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the latest instance to wake is the one that PauseOption and PixelCam reach.
    /// </summary>
    public static PauseScreen pauseScreen;
    
    public GameObject pauseBG;
	public RectTransform pauseRect;
	public GameObject pauseText;
	public GameObject pauseText2;
	public GameObject pauseMenu;

	public AudioClip pauseOn;
	public AudioClip pauseOff;
    public AudioClip click1;
    public AudioClip click2;
    public AudioClip select;
    public AudioSource aSource;

    public int currentPauseOption;
	public List<PauseOption> pauseOptions;

    public bool upInput;
    public bool downInput;

    public bool vInputDown;

    public bool leftInput;
    public bool rightInput;

    public bool hInputDown;

	// Use this for initialization
    public void Start() {

	}

    public void Update() {
        Inputs();
        Game.AdjustVolume(aSource);
	}

    public void PlayClick1() {
        aSource.PlayOneShot(click1);
    }

    public void PlayClick2() {
        aSource.PlayOneShot(click2);
    }

    public void PlaySelect() {
        aSource.PlayOneShot(select);
    }

    public void Inputs() {
        // No menu input is read while no player exists.
        if (PlayerScript.player != null) {
            if (!vInputDown) {
                // The dead zone is ±0.3. A tilt counts once, until the axis returns inside the
                // zone and clears vInputDown.
                if (Input.GetAxisRaw("Vertical") > 0.3f || Input.GetAxisRaw("Vertical") < -0.3f) {
                    // Unlike horizontal input, this runs whether or not the game is paused.
                    pauseOptions[currentPauseOption].SetLabelText(false);

                    // Pressing down moves to the next index and pressing up to the previous one.
                    // With 4 options, up from 0 gives -1, which wraps to 3.
                    currentPauseOption += Input.GetAxisRaw("Vertical") < 0 ? 1 : -1;
                    currentPauseOption = currentPauseOption >= pauseOptions.Count ? 0 : currentPauseOption < 0 ? pauseOptions.Count - 1 : currentPauseOption;

                    pauseOptions[currentPauseOption].SetLabelText(true);

                    vInputDown = true;
                }
            }
            else if (Input.GetAxisRaw("Vertical") < 0.3f && Input.GetAxisRaw("Vertical") > -0.3f) {
                vInputDown = false;
            }

                if (!hInputDown) {
                    if (Input.GetAxisRaw("Horizontal") > 0.3f || Input.GetAxisRaw("Horizontal") < -0.3f) {
                        rightInput = Input.GetAxisRaw("Horizontal") > 0;
                        if (MainScript.paused) {
                            pauseOptions[currentPauseOption].CycleSelection(rightInput ? 1 : -1);
                        }
                        hInputDown = true;
                    }
                }
                else if (Input.GetAxisRaw("Horizontal") < 0.3f && Input.GetAxisRaw("Horizontal") > -0.3f) {
                    hInputDown = false;
                }

                // Player controls follow the pause flag every frame, so unpausing elsewhere
                // re-enables them here.
                PlayerScript.player.controlsEnabled = !MainScript.paused;
        }
    }

    public void Pause() {
        MainScript.paused = true;
        pauseMenu.SetActive(true);
        aSource.PlayOneShot(pauseOn);
    }

    public void Awake() {
        pauseScreen = this;
        Observer.SetPause += Pause;
    }

	public void OnDestroy() {
        Observer.SetPause -= Pause;
	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
