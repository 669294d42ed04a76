/*
 * Keeps static HUD and instance references to itself and spins the loading icon while a load or
 * quit is under way. It animates the transition mask and shows or hides the restart circle, whose
 * scale also decides CanRespawn. It forwards the pause and full-screen buttons to Observer events,
 * runs StartLoad on OnLoadNewScene and ShrinkRestartCircle on PlayerDeath. Awake and OnEnable also
 * look up stacheText from the Panel's StateEngine and the four touch buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class HUDScript : MonoBehaviour
{
    /// <summary>
    /// HUD and instance both end up pointing at this object; Awake, OnEnable and Start each assign
    /// them.
    /// </summary>
    public static HUDScript HUD;
    public static GameObject HUDobject;
    public float transitionSpeed;
    public GameObject loadingIcon;
    public Vector3 loadingIconStartScale;
    public GameObject transitionMask;
    public RectTransform transitionRect;
    public Transform clockTransQuad;
    public Material clockTransMat;
    public float transTimer;
    public float transScale;
    public float restartScale;
    public Transform restartCircle;
    public Transform restartHand;
    public TextMeshProUGUI stacheText;
    public TextMeshProUGUI versionText;
    public bool transitionStart;
    public bool canTransition;
    public bool isLoading;
    public bool isQuitting;
    /// <summary>
    /// Filled from children 0 to 3 of the TouchButtonController object, in the order left, right,
    /// jump, pound.
    /// </summary>
    public TouchButton leftButton, rightButton, jumpButton, poundButton;

    public static HUDScript instance;

    public static HUDScript Instance
    {
        get { return instance; }
    }

    // Start is called before the first frame update
    public void Start()
    {
        instance = this;
        versionText.text = Application.version;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    public void Update()
    {
        if (isLoading == true)
        {
            // The icon turns 180 degrees per second clockwise, since Z rotation is negative.
            loadingIcon.transform.Rotate(0, 0, -Time.deltaTime * 180f);
            // Copies the player's scale every loading frame, so PlayerScript.player must exist
            // while isLoading is true.
            loadingIconStartScale = PlayerScript.player.transform.localScale;
        }
        if (isQuitting == true)
        {
            loadingIcon.transform.Rotate(0, 0, -Time.deltaTime * 180f);
        }
    }

    public void OnLevelWasLoaded(int level)
    {
        loadingIcon.transform.Rotate(0, 0, 0);
        // Loading ends when the new scene arrives, unless a quit is running, which keeps the icon
        // spinning.
        if (isQuitting == false)
        {
            isLoading = false;
        }
        loadingIcon.GetComponent<RectTransform>().localScale = Vector3.zero;
        if (transitionStart == true)
        {
            // A transition that was started shows the restart circle at 0.8 once the level is in.
            ShrinkRestartCircle();
        }
    }

    /// <summary>
    /// Each call advances the transition by one step, so it has to be called repeatedly to animate
    /// the mask.
    /// </summary>
    public void StartTransition()
    {
        isLoading = false;
        isQuitting = false;
        transitionRect.localPosition = new Vector3(0, transitionRect.localPosition.y, transitionRect.localPosition.z);
        transitionRect.localScale = Vector3.zero;

        // A speed below 15 starts a new transition at speed 30 with a 0.35 timer and shows the
        // restart circle.
        if (transitionSpeed < 15)
        {
            transitionStart = true;
            transitionSpeed = 30f;
            transTimer = 0.35f;
            SetRestartCircle(0);
        }

        transitionMask.SetActive(true);

        if (transitionStart == true)
        {
            transTimer -= Time.deltaTime / 5;
            // Height follows (1 - timer)^8, so a timer of 0.35 gives about 0.032 and the mask only
            // opens up as the timer nears zero.
            transScale = Mathf.Pow((1 - transTimer), 8);
            transitionSpeed *= 1.075f;
            // Width grows by 7.5% per call from 30 and hits the 1250 cap after about 52 calls.
            transitionSpeed = Mathf.Clamp(transitionSpeed, 0, 1250);
            transitionRect.localScale = new Vector3(transitionSpeed, transScale, 1);
        }
        else
        {
            // When no transition was started and the speed is already at least 15, speed jumps to
            // 5000 with a full timer.
            transitionSpeed = 5000f;
            transTimer = 1f;
        }
    }

    public void StartLoad()
    {
        // The shared MainScript.loading flag makes repeated load events start the load only once.
        if (MainScript.loading == false)
        {
            // Setting the shared flag first means later OnLoadNewScene events do nothing until it
            // is cleared elsewhere.
            MainScript.loading = true;
            isLoading = true;
            loadingIcon.SetActive(true);
        }

    }

    public bool CanRespawn()
    {
        // Respawn is allowed only while the shared restartScale is below 0.1, which
        // SetRestartCircle and SetExitCircle both change.
        if (restartScale < 0.1f)
        {
            return true;
        }
        return false;

    }

    public void SetRestartCircle(float f)
    {
        // An argument below 0.1 shows the circle at 0.8 and any larger value hides it at scale 0.
        if (f < 0.1f)
        {
            restartScale = 0.8f;
            restartCircle.localScale = Vector3.one * restartScale;
            restartCircle.gameObject.SetActive(true);
        }
        else
        {
            restartScale = 0;
            restartCircle.localScale = Vector3.zero;
            restartCircle.gameObject.SetActive(false);
        }
    }

    public void ShrinkRestartCircle()
    {
        // Time.timeScale goes back to 1 so a death or level load never leaves time stopped or
        // slowed.
        Time.timeScale = 1;
        restartScale = 0.8f;
        restartCircle.localScale = Vector3.one * restartScale;
        restartCircle.gameObject.SetActive(true);
    }

    public void SetExitCircle(float f)
    {
        // This shares restartScale with the restart circle, so it also changes the result of
        // CanRespawn.
        if (f < 0.1f)
        {
            restartScale = 0.8f;
            loadingIcon.GetComponent<RectTransform>().localScale = Vector3.one * restartScale;
        }
        else
        {
            restartScale = 0;
            loadingIcon.GetComponent<RectTransform>().localScale = Vector3.zero;
            loadingIcon.SetActive(false);
        }
    }

    public void StartQuitting()
    {
        Destroy(MusicManager.instance.gameObject);
        loadingIcon.SetActive(true);
        isQuitting = true;
        isLoading = true;
        // The icon takes the current restartScale, so it stays invisible unless that value is
        // non-zero, for example after SetExitCircle(0).
        loadingIcon.GetComponent<RectTransform>().localScale = Vector3.one * restartScale;
    }

    public void PauseButton()
    {
        // Taps are ignored during a load; otherwise the first press pauses and a press while
        // paused raises SetRestart.
        if (MainScript.loading == false)
        {
            if (MainScript.paused == false)
            {
                Observer.SetPause();
            }
            else
            {
                Observer.SetRestart();
            }
        }
    }

    public void FullScreenButton()
    {
            Observer.ToggleFullScreen();
            // Text is refreshed after the mode changes so the option labels are rebuilt.
            Observer.UpdateText();
    }

    #region subscribe

    public void Awake()
    {
        HUD = this;
        // Needs an object tagged "Panel" with a StateEngine to exist when the HUD wakes.
        HUD.stacheText = GameObject.FindGameObjectWithTag("Panel").GetComponent<StateEngine>().stacheText;
        instance = this;
        Observer.OnLoadNewScene += StartLoad;
        Observer.PlayerDeath += ShrinkRestartCircle;
        if (GameObject.FindGameObjectWithTag("TouchButtonController") != null)
        {
            // The touch buttons are only looked up when a TouchButtonController object is present;
            // otherwise they keep their inspector values.
            leftButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(0).GetComponent<TouchButton>();
            rightButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(1).GetComponent<TouchButton>();
            jumpButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(2).GetComponent<TouchButton>();
            poundButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(3).GetComponent<TouchButton>();
        }

    }

    public void OnDestroy()
    {
        Observer.OnLoadNewScene -= StartLoad;
        Observer.PlayerDeath -= ShrinkRestartCircle;
    }

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        HUD = this;
        HUD.stacheText = GameObject.FindGameObjectWithTag("Panel").GetComponent<StateEngine>().stacheText;
        instance = this;
        // Awake has already added these handlers, so they are taken off first.
        Observer.OnLoadNewScene -= StartLoad;
        Observer.OnLoadNewScene += StartLoad;
        Observer.PlayerDeath -= ShrinkRestartCircle;
        Observer.PlayerDeath += ShrinkRestartCircle;
        if (GameObject.FindGameObjectWithTag("TouchButtonController") != null)
        {
            leftButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(0).GetComponent<TouchButton>();
            rightButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(1).GetComponent<TouchButton>();
            jumpButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(2).GetComponent<TouchButton>();
            poundButton = GameObject.FindGameObjectWithTag("TouchButtonController").transform.GetChild(3).GetComponent<TouchButton>();
        }

    }

    public void OnDisable()
    {
        // If no instance is set, this object stands in, so the stacheText clearing below never
        // runs on a null.
        if(instance == null)
        {
            instance = this;
        }

        // The text is cleared on the current instance, which may be another HUD that has set
        // itself as instance since.
        instance.stacheText = null;
        Observer.OnLoadNewScene -= StartLoad;
        Observer.PlayerDeath -= ShrinkRestartCircle;
    }



    #endregion
}
