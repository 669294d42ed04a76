/*
 * Labels the option with Show and Hide in the current language and applies slot 8 of the pause
 * options as the screen mode. Both run straight away in Awake and OnEnable, and again on
 * Observer.UpdateText and ToggleFullScreen. po and TextSystem.instance must exist by the time this
 * object wakes.
 */
using UnityEngine;

public class FullScreenOption : MonoBehaviour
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
        // Languages other than English and French keep whatever phrases were set before.
        if (currentLanguage == Language.English)
        {
            GetComponent<VerticalOptionButton>().subMenuPhrases = new string[] { "Show", "Hide" };
        }
        else if (currentLanguage == Language.French)
        {
            GetComponent<VerticalOptionButton>().subMenuPhrases = new string[] { "Afficher", "Cacher" };
        }
    }

    public void SetFullscreen()
    {
        // Choice 0, the "Show" phrase, selects exclusive full screen and any other value selects a
        // window; both keep the current Screen.width and height and ask for 60 Hz.
        if (po.subMenuInts[8] == 0)
        {
            Screen.SetResolution(Screen.width, Screen.height, FullScreenMode.ExclusiveFullScreen, 60);
        }
        else
        {
            Screen.SetResolution(Screen.width, Screen.height, FullScreenMode.Windowed, 60);
        }
    }

    public void Awake()
    {
        Observer.ToggleFullScreen += SetFullscreen;
        Observer.UpdateText += SetStrings;
        SetStrings();
        // Applying the mode here means the saved setting takes effect as soon as the object wakes.
        SetFullscreen();
    }

    public void OnDestroy()
    {
        Observer.ToggleFullScreen -= SetFullscreen;
        Observer.UpdateText -= SetStrings;
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        // Each enable calls SetResolution again, even when the mode has not changed.
        SetStrings();
        SetFullscreen();
        // Awake has already added these handlers, so they are taken off first.
        Observer.ToggleFullScreen -= SetFullscreen;
        Observer.ToggleFullScreen += SetFullscreen;
        Observer.UpdateText -= SetStrings;
        Observer.UpdateText += SetStrings;

    }

    public void OnDisable()
    {
        Observer.ToggleFullScreen -= SetFullscreen;
        Observer.UpdateText -= SetStrings;
    }



    #endregion
}
