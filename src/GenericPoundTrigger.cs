using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Not a Poundable; Pound here invokes the assigned events when called directly or from an event.
/// </summary>
public class GenericPoundTrigger : MonoBehaviour
{
    public UnityEvent methods;

    /// <summary>
    /// The same events run on every call, with no cooldown.
    /// </summary>
    public void Pound()
    {
        methods.Invoke();
    }

    public virtual void Start()
    {

    }

    public virtual void Awake()
    {


    }

    public virtual void OnDestroy()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public virtual void OnEnable()
    {
        

    }

    public virtual void OnDisable()
    {
       

    }


    #endregion
}
