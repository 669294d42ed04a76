/*
 * Runs its UnityEvent while a collider carrying a PlayerScript stays inside this trigger. Activate
 * switches on the BoxCollider2D.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenericTrigger : MonoBehaviour
{
    public UnityEvent methods;
    /// <summary>
    /// OnTriggerStay2D repeats on each physics step of the overlap, so the methods run many times,
    /// not once per entry.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerScript>() != null)
        {
            methods.Invoke();
        }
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

    public void Activate()
    {
        // Enabling the box collider is what allows the stay callbacks above to begin.
        GetComponent<BoxCollider2D>().enabled = true;
    }
}
