/*
 * Holds a launchMultiplier value and empty virtual Unity lifecycle methods that subclasses may
 * override.
 */
using UnityEngine;

public class LauncherScript : MonoBehaviour
{
    public float launchMultiplier;

    // Start is called before the first frame update
    public virtual void Start()
    {
        
    }

    public virtual void Awake()
    {
        
    }

    public virtual void OnDestroy()
    {
        
    }

    public virtual void Update()
    {
        
    }

    public virtual void OnEnable()
    {

    }

    public virtual void OnDisable()
    {

    }
}
