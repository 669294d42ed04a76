using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OptionsScript : MonoBehaviour {

	/// <summary>
	/// Frame caps to step through, in menu order; they are written to PlayerPrefs as values, not as
	/// indices.
	/// </summary>
	public List<int> framerates;
	/// <summary>
	/// Not read from PlayerPrefs in Start, so stepping begins from the inspector value rather than
	/// from the stored cap.
	/// </summary>
	public int currentFramerateIndex;

	public List<GameObject> hideInWeb;

	public TextMeshProUGUI framerateText;
	public TextMeshProUGUI qualityText;

    public List<Sprite> charSprites;
    public SpriteRenderer charSpriteRend;

	public TextMeshProUGUI deleteText;
	public bool deletePrimed;

    // Use this for initialization
    public void Start() {
		if (Tools.IsWeb()) {
			foreach (GameObject g in hideInWeb) {
				g.SetActive(false);
			}
		}

		// An unset key reads as 0, which is what shows on a fresh save.
		framerateText.text = PlayerPrefs.GetInt("FramerateCap").ToString();
		// qualityNames must be initialised before Start runs; a stored QualitySetting outside 0..3
		// throws here.
		qualityText.text = qualityNames[PlayerPrefs.GetInt("QualitySetting")];

        // An unset CurrentCharacter reads as 0, the first sprite.
        charSpriteRend.sprite = charSprites[PlayerPrefs.GetInt("CurrentCharacter")];
	}

    public void Update() {

	}

	public void ToggleFullScreen() {
		Screen.fullScreen = !Screen.fullScreen;
		// Saves the state read back from Screen, not the negated value.
		PlayerPrefsX.SetBool("FullScreen", Screen.fullScreen);
	}

	public void ToggleFramerateCounter() {
		// Saves the counter object's new active state, so both stay in step.
		FramerateScript.framerateScript.SetActive(!FramerateScript.framerateScript.activeSelf);
		PlayerPrefsX.SetBool("FramerateCounter", FramerateScript.framerateScript.activeSelf);
	}

	/// <summary>
	/// Steps by step and wraps at both ends; for example, index 0 with step -1 becomes Count - 1.
	/// </summary>
	public void SetFramerate(int step) {
		currentFramerateIndex += step;
		if (currentFramerateIndex >= framerates.Count) {
			currentFramerateIndex = 0;
		}
		else if (currentFramerateIndex < 0) {
			currentFramerateIndex = framerates.Count - 1;
		}
		PlayerPrefs.SetInt("FramerateCap", framerates[currentFramerateIndex]);
		// Reads back the value that was just stored, so the engine cap and the pref match.
		Application.targetFrameRate = PlayerPrefs.GetInt("FramerateCap");

		framerateText.text = PlayerPrefs.GetInt("FramerateCap").ToString();
	}

	/// <summary>
	/// Jumps to the last entry and applies it, without updating framerateText.
	/// </summary>
	public void SetFramerate() {
		currentFramerateIndex = framerates.Count - 1;
		PlayerPrefs.SetInt("FramerateCap", framerates[currentFramerateIndex]);
		Application.targetFrameRate = PlayerPrefs.GetInt("FramerateCap");
	}

    string[] qualityNames = new string[] { "Potato", "Low", "Medium", "High" };

    public void SetQuality(int step) {
        // The wrap is worked out on the stored pref itself, so the saved value always ends up
        // within 0..qualityNames.Length-1.
        PlayerPrefs.SetInt("QualitySetting", PlayerPrefs.GetInt("QualitySetting") + step);
        if (PlayerPrefs.GetInt("QualitySetting") >= qualityNames.Length) {
            PlayerPrefs.SetInt("QualitySetting", 0);
        }
        else if (PlayerPrefs.GetInt("QualitySetting") <= -1) {
            // For example, 0 with step -1 gives -1, which wraps to 3 ("High").
            PlayerPrefs.SetInt("QualitySetting", qualityNames.Length - 1);
        }

        qualityText.text = qualityNames[PlayerPrefs.GetInt("QualitySetting")];
	}
    /// <summary>
    /// Applies the saved level; the level index matches the qualityNames order.
    /// </summary>
    public void SetQuality() {
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualitySetting"), true);
    }

    public void ChangeCharacter() {
        PlayerPrefs.SetInt("CurrentCharacter", PlayerPrefs.GetInt("CurrentCharacter") + 1);
        // Wraps after the third value (2 + 1 = 3 becomes 0), so charSprites needs at least three
        // entries.
        if (PlayerPrefs.GetInt("CurrentCharacter") >= 3) {
            PlayerPrefs.SetInt("CurrentCharacter", 0);
        }

        charSpriteRend.sprite = charSprites[PlayerPrefs.GetInt("CurrentCharacter")];
    }

	public void QuitGame() {
		Application.Quit();
	}

	public void DeleteSave() {
		// The first press only arms the prompt; the second press deletes only if it comes before
		// ResetDelete disarms it.
		if (!deletePrimed) {
			deleteText.text = "Are you sure?";
			deletePrimed = true;
			StartCoroutine(ResetDelete());
		}
		else {
			ActuallyDeleteSave();
		}
	}

	public void ActuallyDeleteSave() {
		PlayerPrefs.DeleteAll();
		// -1 restores the platform's default frame rate.
		Application.targetFrameRate = -1;
		QualitySettings.SetQualityLevel(1, true);
		GameObject.FindGameObjectWithTag("Loader").GetComponent<LevelLoader>().RestartLevel();
	}

	IEnumerator ResetDelete() {
		yield return new WaitForSeconds(1.5f);
		// After 1.5 s the prompt is reverted if it is still armed.
		if (deletePrimed) {
			deleteText.text = "Delete Save";
			deletePrimed = false;
		}
	}

	public void Awake() {

	}

	public void OnDestroy() {

	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
