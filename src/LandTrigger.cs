using UnityEngine;
using UnityEngine.Events;

public class LandTrigger : MonoBehaviour
{
    public UnityEvent methods;

    /// <summary>
    /// GetComponentInParent also checks this object. The event fires only when a
    /// PlayerScript is found there or above.
    /// </summary>
    public void Land()
    {
        if (GetComponentInParent<PlayerScript>() != null)
        {
            methods.Invoke();
        }
    }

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
