using UnityEngine;

/// <summary>
/// Holds the running game's state: tempo, health, the level's items and how long the player has
/// been alive since the last death.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;

    public static int song;

    public bool started;
    public float bpm;
    public int playerHealth;
    public float aliveTimer;
    public LevelItems items;

    //Update
    public void Update()
    {
        aliveTimer += Time.deltaTime;
    }

    public void ResetAliveTimer()
    {
        aliveTimer = 0;
    }

    //Awake
    public void Awake()
    {
        gameManager = this;
        Observer.PlayerDeath += ResetAliveTimer;
    }

    //OnDestroy
    public void OnDestroy()
    {
        Observer.PlayerDeath -= ResetAliveTimer;
        if (gameManager == this)
            gameManager = null;
    }
}
