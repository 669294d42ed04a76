using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public static LevelLoader loader;
    /// <summary>
    /// Static fields keep their values across scene loads, which lets a restart reload the same
    /// level.
    /// </summary>
    public static int level;
    public static string levelName;
    public Vector2 startPos;
    public Rigidbody2D rb;
    public bool startLoad;
    public bool startLoadString;
    public static Coroutine loadCo;

    public bool StartLoad
    {
        // True while either kind of load is pending, and it blocks any further LoadLevel call.
        get { return startLoad || startLoadString; }
    }

    // Start is called before the first frame update
    public void Start()
    {
        loader = this;
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Each press queues one call 0.1 s later. Extra calls are dropped by the StartLoad
            // check.
            Invoke(nameof(RestartLevel), 0.1f);
        }
    }

    public void RestartLevel()
    {
        // A null or empty name falls back to the numeric level.
        if (levelName == "" || levelName == null)
        {
            LoadLevel(level);
        }
        else
        {
            LoadLevel(levelName);
        }
    }

    public void LoadLevel(int levelNumber)
    {
        if (StartLoad) return;
        level = levelNumber;
        levelName = null;
        startLoad = true;
        Observer.OnLoadNewScene();
        // These coroutines are started by name, so stopping them by name matches.
        StopCoroutine("LoadYourAsyncScene");
        StartCoroutine("LoadYourAsyncScene");
    }

    public void LoadLevel(string sceneName)
    {
        if (StartLoad) return;
        levelName = sceneName;
        startLoadString = true;
        Observer.OnLoadNewScene();
        StopCoroutine("LoadYourAsyncSceneString");
        StartCoroutine("LoadYourAsyncSceneString");
    }

    public IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Level" + level);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
    public IEnumerator LoadYourAsyncSceneString()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(levelName);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }

    public void Awake()
    {
        Observer.SetRestart += RestartLevel;
    }

    public void OnDestroy()
    {
        Observer.SetRestart -= RestartLevel;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
