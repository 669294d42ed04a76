using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Poundable whose pound invokes whatever events are assigned in the inspector.
/// </summary>
public class GenericButtonScript : Poundable
{
    public UnityEvent methods;

    /// <summary>
    /// Nothing blocks repeats; each pound invokes the events again.
    /// </summary>
    public override void Pound()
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
