using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Responds to ItemCollision_Bounce by invoking its events; "hit" stays true only until LateUpdate
/// of the same frame.
/// </summary>
public class EnemyScript : MonoBehaviour
{
    public float bounceStrength;
    public UnityEvent methods;
    public Transform bouncePoint;
    public bool hit;
    public bool deadly;
    public EnemyState enState;
    public GameObject eatable;

    public void Hit()
    {
        methods.Invoke();
        hit = true;
    }

    /// <summary>
    /// Clears the flag every frame, so other scripts must read "hit" after Hit and before
    /// LateUpdate.
    /// </summary>
    public void LateUpdate()
    {
        hit = false;
    }

    /// <summary>
    /// After t seconds the enemy is Dead, if it is still Defeated.
    /// </summary>
    public IEnumerator DefeatWait(float t)
    {
        yield return new WaitForSeconds(t);
        if (enState == EnemyState.Defeated)
            enState = EnemyState.Dead;
    }


    public virtual void Start()
    {

    }

    public virtual void Awake()
    {
        Observer.ItemCollision_Bounce += Hit;
    }

    public virtual void OnDestroy()
    {
        Observer.ItemCollision_Bounce -= Hit;
    }

    public virtual void Update()
    {

    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public virtual void OnEnable()
    {
        
        // Awake has already added this handler, so it is taken off first.
        Observer.ItemCollision_Bounce -= Hit;
        Observer.ItemCollision_Bounce += Hit;

    }

    public virtual void OnDisable()
    {
        
        Observer.ItemCollision_Bounce -= Hit;
    }



    #endregion
}
