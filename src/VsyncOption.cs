/*
 * Runs a settings menu. When GlobalScript's lastLanguage differs from TextSystem's current
 * language, it rewrites the default-vSync label and flags the option buttons to retranslate. While
 * neither tips nor level select are shown, the Default button sets po.defaultOpt and calls
 * po.DefaultButton. Otherwise, when gs.forward() returns true, SetVsync applies the setting chosen
 * by po.index, and DefaultButton is then called with defaultOpt false.
 */
using UnityEngine;
using UnityEngine.UI;

public class VsyncOption : MonoBehaviour {
    public PauseOption po;
    public Language currentLanguage;
    // Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    public void Start() {}

    // Update is called once per frame
    public void Update() {
        GlobalScript gs = GlobalScript.GetInstance();
        // lastLanguage is updated right after the refresh, so the labels are rebuilt once per
        // language change, not every frame.
        if(gs.lastLanguage != TextSystem.instance.currentLanguage) {
            // The enum value is the index; for example, French gives 2, so translatedText needs
            // one entry for each of the four languages.
            po.defaultOptString = "Default vSync: " + gs.translatedText[(int)TextSystem.instance.currentLanguage];
            po.defaultOptText.text = po.defaultOptString;
            gs.lastLanguage = TextSystem.instance.currentLanguage;

            currentLanguage = TextSystem.instance.currentLanguage;
            SetStrings();
        }

        if(po.showingLevelSelect == false && po.showingTips == false) {
            // Default takes priority; forward is not checked on a frame where Default was pressed.
            if(Input.GetButtonDown("Default")) {
                po.defaultOpt = true;
                po.DefaultButton();
            }
            else {
                if(gs.forward()) {
                    SetVsync();
                    po.defaultOpt = false;
                    po.DefaultButton();
                }
            }
        }
    }

    public void SetStrings() {
        // Enumerating a Transform visits only its direct children, so buttons nested deeper are
        // not flagged.
        foreach(Transform child in po.optionContent) {
            OptionButton ob = child.GetComponent<OptionButton>();

            if(ob != null) {
                ob.retranslate = true;
            }
        }
    }

    public void SetVsync() {
        // Even and odd indexes pair decrease and increase for one setting: 0–1 quality, 2–3 invert
        // Y, 4–5 vsync, 6–7 fullscreen and 8–9 resolution.
        switch(po.index) {
            case 0:
                GlobalScript.GetInstance().QualityDecrease();
                break;
            case 1:
                GlobalScript.GetInstance().QualityIncrease();
                break;
            case 2:
                GlobalScript.GetInstance().InvertYDecrease();
                break;
            case 3:
                GlobalScript.GetInstance().InvertYIncrease();
                break;
            case 4:
                GlobalScript.GetInstance().VsyncDecrease();
                break;
            case 5:
                GlobalScript.GetInstance().VsyncIncrease();
                break;
            case 6:
                GlobalScript.GetInstance().FullscreenDecrease();
                break;
            case 7:
                GlobalScript.GetInstance().FullscreenIncrease();
                break;
            case 8:
                GlobalScript.GetInstance().ResolutionDecrease();
                break;
            case 9:
                GlobalScript.GetInstance().ResolutionIncrease();
                break;
            case 10:
                // Index 10 changes nothing here, though Update still calls DefaultButton
                // afterward.
                Debug.Log("You are at Stage Reset. Stage Reset is a UI only element. So do nothing.");
                break;
            case 11:
                // Index 11 leaves the options and loads the TitleMenu scene through the shared
                // loader.
                LevelLoader.loader.LoadLevel("TitleMenu");
                break;
            default:
                Debug.Log("Something has gone wrong!");
                break;
        }
    }

    public void Awake() {}

    public void OnDestroy() {}

    public void OnEnable() {}

    public void OnDisable() {}
}
