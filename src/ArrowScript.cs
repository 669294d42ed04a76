/*
 * Runs a repeating arrow shot. While idle it has a small per-frame chance to arm a one-second
 * timer, holds the arrow at startPosY for the first 3/16 of that second, then launches it upward
 * with a sound and snaps it back when the timer runs out. PlayPekoLaugh separately spawns an
 * object from the active character pack.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    public float speed;
    public float startPosY;
    public bool shooting;
    public float shootTimer;
    public Transform visibleTransform;
    public Rigidbody2D rb;
    public AudioSource aSource;
    public int dir, sine;
    public float offset;
    //Start
    public void Start()
    {
    }
    public void Update()
    {
        //Shoots the arrow
        if(shootTimer > 0)
        {
            shootTimer -= Time.deltaTime;
            // The launch happens once the timer falls below 13/16, that is after 3/16 s (0.1875 s)
            // of the armed second; the shooting flag stops it from relaunching.
            if (shootTimer < 13.0f / 16.0f && !shooting)
            {
                shooting = true;
                rb.velocity = new Vector2(0f, speed);
                // Pitch is jittered around 1 by soundPitchMod; with a mod of 0.1 it lands between
                // 0.9 and 1.1.
                aSource.pitch = 1 + Random.Range(-CharacterPack.activePack.soundPitchMod, CharacterPack.activePack.soundPitchMod);
                aSource.Play();
            }
            else if (!shooting)
            {
                visibleTransform.position = new Vector3(visibleTransform.position.x, startPosY, visibleTransform.position.z);
                rb.velocity = new Vector2(0f, 0f);
            }
        }
        else
        {
            if(!shooting)
            {
                // A 1% chance per frame makes the wait depend on frame rate: at 60 fps the average
                // is about 100 frames, roughly 1.7 s.
                if (Random.value < 0.01f)
                    shootTimer = 16 / 16f;
            }
            else
            {
                // The timer expired mid-flight, so the shot ends and position and velocity are
                // reset; the next shot then starts from rest.
                shooting = false;
                visibleTransform.position = new Vector3(visibleTransform.position.x, startPosY, visibleTransform.position.z);
                rb.velocity = new Vector2(0f, 0f);
            }
        }
    }
    //Plays Peko's laugh
    public void PlayPekoLaugh()
    {
        // Spawns the third object of the active pack, which survives scene loads.
        GameObject.DontDestroyOnLoad(GameObject.Instantiate(CharacterPack.activePack.objects[2], new Vector3(0, 0, -5), Quaternion.identity, null));
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
