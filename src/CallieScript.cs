/*
 * Drives a boss-style enemy with two layered state machines. EnemyScript's enState chooses between
 * defeated, absorbing and active play, and the local CalliState runs the attack loop. From Still,
 * an attack spawns DeathSensei enemies and starts a walk to target1, then a toasting leg toward
 * target2, and then back again. The ground plane grows while she attacks and shrinks otherwise;
 * when she is defeated, its shrinking gates the respawn point and the DefeatWait coroutine, and
 * Respawn resets her.
 */
using UnityEngine;
using System.Collections.Generic;

public class CallieScript : MonoBehaviour
{
    public bool stop;
    public float speed;
    public float acceleration;
    public Transform target1;
    public Transform target2;
    public Transform respawnPoint;
    public Transform groundPlane;
    public List<AudioClip> guhs;
    public GameObject deathSenseiPrefab;
    public EnemyScript enScript;
    public Transform currentTarget;
    public Rigidbody2D rb;
    public Animator anim;
    public AudioSource aSource;
    public float nextAttack;
    public CalliState currentState;
    //Start
    public void Start()
    {
        currentState = CalliState.Still;
    }
    //Update
    public void Update()
    {
        // With stop set, every branch below is skipped and the body is held still.
        if (!stop)
        {
            // While alive and moving the ground plane grows toward 1.0 when vertical speed is at
            // least 4, otherwise toward 0.7; when still, absorbing or defeated it shrinks toward 0.
            if (enScript.enState != EnemyState.Dead)
                if (currentState != CalliState.Still && enScript.enState == EnemyState.Attacking)
                    groundPlane.transform.localScale = new Vector3(Mathf.Lerp(groundPlane.transform.localScale.x, (Mathf.Abs(rb.velocity.y) >= 4.0f ? 1.0f : 0.7f), 0.1f), 0.01f, Mathf.Lerp(groundPlane.transform.localScale.z, (Mathf.Abs(rb.velocity.y) >= 4.0f ? 1.0f : 0.7f), 0.1f));
                else
                    groundPlane.transform.localScale = new Vector3(Mathf.Lerp(groundPlane.transform.localScale.x, 0.0f, 0.1f), 0.0f, Mathf.Lerp(groundPlane.transform.localScale.z, 0.0f, 0.1f));
            // The walk animation plays only while an attack state runs and the enemy is neither
            // absorbing nor dead.
            anim.SetBool("moving", enScript.enState != EnemyState.Absorbing && currentState != CalliState.Still && enScript.enState != EnemyState.Dead);
            switch (enScript.enState)
            {
                case EnemyState.Defeated:
                    rb.velocity = new Vector2(0.0f, 0.0f);
                    // Lerping by 10% per frame shrinks a scale of 1.0 below 0.1 after 22 frames,
                    // since 0.9^22 ≈ 0.098.
                    if (groundPlane.transform.localScale.x <= 0.1f)
                    {
                        currentTarget = null;
                        currentState = CalliState.Still;
                        // Snaps the plane fully to zero once it is small.
                        groundPlane.transform.localScale = new Vector3(0, 0, 0);
                        respawnPoint.gameObject.SetActive(true);
                        // The wait length is passed as the coroutine argument, and the coroutine
                        // runs on EnemyScript.
                        enScript.StartCoroutine("DefeatWait", 3.0f);
                    }
                    break;
                case EnemyState.Absorbing:
                    // While absorbing she is frozen in place.
                    rb.velocity = new Vector2(0.0f, 0.0f);
                    break;
                default:
                    switch (currentState)
                    {
                        case CalliState.Still:
                            // nextAttack is compared against the animator's walkTime parameter,
                            // not against Time.time.
                            if (enScript.enState == EnemyState.Attacking && anim.GetFloat("walkTime") >= nextAttack)
                            {
                                float extraDelay = 0.0f;
                                // The integer overload excludes 4, giving 0 to 3; a roll of 0
                                // lands in the default case.
                                switch (Random.Range(0, 4))
                                {
                                    default:
                                        // Takes the larger of one roll and the smaller of two
                                        // others, each from 0 to 15: rolls of 5, 9 and 3 give
                                        // max(5, 3) = 5.
                                        extraDelay = Mathf.Max(Random.Range(0, 16), Mathf.Min(Random.Range(0, 16), Random.Range(0, 16)));
                                        SpawnDeathSenseis(6);
                                        anim.speed = 2.0f;
                                        break;
                                    case 1:
                                        // Bad or Worst joy spawns just 1 or 2; otherwise it spawns
                                        // 4 to 11, since the upper bound is exclusive.
                                        SpawnDeathSenseis(((ProgressScript.activeScript.joy == JoyState.Bad || ProgressScript.activeScript.joy == JoyState.Worst) ? (Random.value < 0.5f ? 2 : 1) : Random.Range(4, 12)));
                                        anim.speed = 4.0f;
                                        extraDelay = 4.0f;
                                        break;
                                    case 2:
                                        // Bad joy gives the same low count; otherwise it spawns 8
                                        // to 15.
                                        SpawnDeathSenseis(((ProgressScript.activeScript.joy == JoyState.Bad || ProgressScript.activeScript.joy == JoyState.Worst) ? (Random.value < 0.5f ? 1 : 2) : Random.Range(8, 16)));
                                        anim.speed = 16.0f / 12.0f;
                                        break;
                                    case 3:
                                        // Only Worst joy fixes the count at 12; Bad still rolls 0
                                        // to 15, and a 0 spawns none.
                                        SpawnDeathSenseis(((ProgressScript.activeScript.joy == JoyState.Worst) ? 12 : Random.Range(0, 16)));
                                        anim.speed = 1.0f;
                                        break;
                                }
                                // Next attack is 4 (Worst) or 8 walkTime units away plus half of
                                // extraDelay; with extraDelay = 4 that is 10 units at normal joy.
                                nextAttack = anim.GetFloat("walkTime") + ((ProgressScript.activeScript.joy == JoyState.Worst) ? 4.0f : 8.0f) + (extraDelay / 2.0f);
                                // Every pattern begins with a walk to target1.
                                currentState = CalliState.Walking;
                                currentTarget = target1;
                                PlayGuh();
                            }
                            break;
                        case CalliState.Walking:
                            // Speed is capped both by speed and by the remaining distance, so she
                            // slows on arrival: 0.5 away with a speed of 3, she moves at 0.5.
                            rb.velocity = (currentTarget.position - transform.position).normalized * Mathf.Max(Mathf.Min(Vector2.Distance(transform.position, currentTarget.position), speed), 0.0f);
                            // Within 0.25 of target1 she turns toward target2 and starts the pulse
                            // animation.
                            if (Vector2.Distance(transform.position, currentTarget.position) <= 0.25f)
                            {
                                // The velocity toward target2 is set only once, because Toasting
                                // does not recompute it, so she keeps this heading.
                                rb.velocity = (target2.position - transform.position).normalized * Mathf.Max(Mathf.Min(Vector2.Distance(transform.position, target2.position), speed), 0.0f);
                                currentState = CalliState.Toasting;
                                currentTarget = target2;
                                anim.SetBool("pulse", true);
                            }
                            break;
                        case CalliState.Toasting:
                            // Reaching target2 restores normal animation speed and sends her back
                            // to target1, so Walking and Toasting alternate until the enemy state
                            // changes or Respawn runs.
                            if (Vector2.Distance(transform.position, currentTarget.position) <= 0.25f)
                            {
                                anim.speed = 1.0f;
                                currentState = CalliState.Walking;
                                currentTarget = target1;
                                anim.SetBool("pulse", false);
                            }
                            break;
                    }
                    break;
            }
        }
        else
        {
            rb.velocity = new Vector2(0.0f, 0.0f);
        }
    }
    //Respawn
    public void Respawn()
    {
        // Restores the starting conditions: she is back at respawnPoint, Still and attacking, with
        // the respawn marker hidden again.
        transform.position = respawnPoint.transform.position;
        currentState = CalliState.Still;
        currentTarget = null;
        rb.velocity = new Vector2(0.0f, 0.0f);
        // Setting enState back to Attacking lets the Still case start a new attack once walkTime
        // passes nextAttack.
        enScript.enState = EnemyState.Attacking;
        respawnPoint.gameObject.SetActive(false);
    }
    //PlayGuh
    public void PlayGuh()
    {
        // A float Random.Range cast to int picks the clip index, so guhs must not be empty.
        aSource.clip = guhs[(int)Random.Range(0.0f, guhs.Count)];
        aSource.pitch = 1 + Random.Range(-CharacterPack.activePack.soundPitchMod, CharacterPack.activePack.soundPitchMod);
        aSource.Play();
    }
    //SpawnDeathSenseis
    public void SpawnDeathSenseis(int count)
    {
        // Clamping to 0 means a zero or negative count spawns nothing.
        for(int i = 0; i < Mathf.Max(0, count); i++)
        {
            DeathSenseiScript deathSensei = GameObject.Instantiate(deathSenseiPrefab, Vector3.zero, Quaternion.identity, null).GetComponent<DeathSenseiScript>();
            // Half the spawns start at a random child of the ground plane with no delay; the rest
            // start at target1 with a 0.25 delay.
            if(Random.value < 0.5f)
                deathSensei.Setup(groundPlane.transform.GetChild(Random.Range(0, groundPlane.transform.childCount)), 0f);
            else
                deathSensei.Setup(target1, 0.25f);
        }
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
