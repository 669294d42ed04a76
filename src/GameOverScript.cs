using UnityEngine;

/// <summary>
/// Shows the game over canvas on player death and records the state in a static flag.
/// </summary>
public class GameOverScript : MonoBehaviour
{
    public static GameOverScript gameOverScript;
    public static bool gameOver;
    public GameObject gameOverCanvas;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    /// <summary>
    /// Static so it can join the Observer event; it needs an instance's Awake to have set
    /// gameOverScript first, or it throws.
    /// </summary>
    public static void SetGameOver()
    {
        gameOverScript.gameOverCanvas.SetActive(true);
        gameOver = true;
    }

    public void Awake()
    {
        Observer.PlayerDeath += SetGameOver;
        // Equals "this" because GetComponent returns this component.
        gameOverScript = gameObject.GetComponent<GameOverScript>();
    }

    public void OnDestroy()
    {
        Observer.PlayerDeath -= SetGameOver;
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        
        // Awake has already added this handler, so it is taken off first.
        Observer.PlayerDeath -= SetGameOver;
        Observer.PlayerDeath += SetGameOver;

    }

    public void OnDisable()
    {
        
        Observer.PlayerDeath -= SetGameOver;
    }



    #endregion
}
