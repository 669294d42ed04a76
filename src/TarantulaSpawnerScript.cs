/*
 * Each frame recomputes a difficulty and a spawn interval and advances a random timer; when the
 * timer passes the interval, it resets and spawns a randomly placed and sized tarantula.
 */
using UnityEngine;

public class TarantulaSpawnerScript : MonoBehaviour
{
    public Transform endpoint;
    public GameObject tarantulaPrefab;
    public float difficulty;
    public float difficultySpeed;
    public float nextSpawnTimer;
    public float spawnInterval;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        difficulty = 0;
        difficulty += GameManager.gameManager.items.difficulty;
        // Difficulty drops by one for every 30 seconds alive, then is clamped to the item's range.
        difficulty -= GameManager.gameManager.aliveTimer / 30;
        difficulty = Mathf.Clamp(difficulty, GameManager.gameManager.items.minDifficulty, GameManager.gameManager.items.maxDifficulty);
        // Example: difficulty 30 and player x-speed 2 give 21 + 20 - 10 = 31; faster rightward
        // movement spawns sooner.
        spawnInterval = 21 + ((100 - difficulty) / 3.5f) - (PlayerScript.player.GetComponent<Rigidbody2D>().velocity.x * 5);

        // The timer grows by difficulty/2 per second on average. Random.Range with ints gives 0, 1
        // or 2.
        nextSpawnTimer += difficulty / 2 * Time.deltaTime * Random.Range(0, 3);
        if (nextSpawnTimer > spawnInterval)
        {
            nextSpawnTimer = 0;
            SpawnNew();
        }
    }
    public void SpawnNew()
    {
        GameObject tarantula = Instantiate(tarantulaPrefab, transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-0.5f, 0.5f), 0), Quaternion.identity);
        tarantula.transform.localScale *= Random.Range(0.75f, 1.25f);
        // The sprite child copies the root's scaled size and rotation.
        tarantula.GetComponent<TarantulaScript>().tarantulaSprite.transform.localScale = tarantula.transform.localScale;
        tarantula.GetComponent<TarantulaScript>().tarantulaSprite.transform.localRotation = tarantula.transform.localRotation;
    }
}
