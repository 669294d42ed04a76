/*
 * Fills the VerticalOptionButton's two phrases in the current language and turns the HUD framerate
 * text on or off from slot 7 of the pause options. Both steps run at once in Awake and OnEnable,
 * and again whenever Observer.UpdateText or ChangeFramerateCounter fires. TextSystem.instance, po
 * and HUDScript.HUD must already exist when this object wakes.
 */
using UnityEngine;

public class FrameCounterOption : MonoBehaviour
{
    public PauseOption po;
    public Language currentLanguage;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void SetStrings()
    {
        currentLanguage = TextSystem.instance.currentLanguage;
        // Only English and French are handled; any other language leaves the phrases as they were.
        if (currentLanguage == Language.English)
        {
            GetComponent<VerticalOptionButton>().subMenuPhrases = new string[] { "Show", "Hide" };
        }
        else if (currentLanguage == Language.French)
        {
            GetComponent<VerticalOptionButton>().subMenuPhrases = new string[] { "Afficher", "Cacher" };
        }
    }

    public void SetFramerateCounter()
    {
        // Slot 7 holds this option's choice; 0 is the first phrase, "Show", and turns the counter
        // on, while any other value hides it.
        if (po.subMenuInts[7] == 0)
        {
            HUDScript.HUD.GetComponent<FramerateScript>().text.enabled = true;
        }
        else
        {
            HUDScript.HUD.GetComponent<FramerateScript>().text.enabled = false;
        }
    }

    public void Awake()
    {
        Observer.ChangeFramerateCounter += SetFramerateCounter;
        Observer.UpdateText += SetStrings;
        // Calling both directly makes the labels and counter match the saved setting before any
        // event has fired.
        SetStrings();
        SetFramerateCounter();
    }

    public void OnDestroy()
    {
        Observer.ChangeFramerateCounter -= SetFramerateCounter;
        Observer.UpdateText -= SetStrings;
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        SetStrings();
        SetFramerateCounter();
        // Awake has already added these handlers, so they are taken off first.
        Observer.ChangeFramerateCounter -= SetFramerateCounter;
        Observer.ChangeFramerateCounter += SetFramerateCounter;
        Observer.UpdateText -= SetStrings;
        Observer.UpdateText += SetStrings;

    }

    public void OnDisable()
    {
        // With these removed, a disabled option neither relabels nor changes the counter.
        Observer.ChangeFramerateCounter -= SetFramerateCounter;
        Observer.UpdateText -= SetStrings;
    }



    #endregion
}
