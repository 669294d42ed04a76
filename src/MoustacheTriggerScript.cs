/*
 * Handles a timed trigger. Activate plays an animation, restarts every MercyScript through
 * StartTimer, sets the timer and schedules a tick 0.2 s later. The tick plays this object's sound
 * together with the TimerScript sound on each Canvas-tagged object.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoustacheTriggerScript : MonoBehaviour
{
    public float maxTime;
    public float currentTime;

    public AudioClip tickSound;

    public GameObject revealObject;

    public UnityEvent methods;

    public AudioSource aSource;

    public Animator anim;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        
    }

    public void Activate()
    {
        anim.Play("HospitalGown");
        StartTimer();

        // This runs after StartTimer, so it overrides the maxTime that StartTimer just set,
        // leaving the timer at 1.
        currentTime = 1;

        // The tick is played 0.2 s later.
        Invoke(nameof(PlayTickSound), 0.2f);
    }

    public void StartTimer()
    {
        foreach (MercyScript m in FindObjectsOfType<MercyScript>())
            m.Start();

        currentTime = maxTime;

        // The source plays only when a tick clip is assigned, but the clip played is whatever
        // aSource already holds.
        if (tickSound != null)
            aSource.Play();
    }

    public void PlayTickSound()
    {
        aSource.Stop();
        // Every Canvas-tagged object must carry a TimerScript.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Canvas"))
            g.GetComponent<TimerScript>().aSource.Play();
        aSource.Play();
    }

    public virtual void Awake()
    {

    }

    public virtual void OnDestroy()
    {

    }

    public virtual void OnEnable()
    {

    }

    public virtual void OnDisable()
    {

    }
}
