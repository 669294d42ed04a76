/*
 * Base component that holds a death count and an active flag. Its lifecycle methods are all
 * virtual and empty; ResetLevel and MoustacheTriggerScript.StartTimer call Start on every
 * instance.
 */
using UnityEngine;

public class MercyScript : MonoBehaviour
{
    public int deaths;

    public bool active;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        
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
