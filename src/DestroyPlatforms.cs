/*
 * Marks objects that BouncyScript.KillPlatform destroys; its virtual lifecycle methods are empty
 * and can be overridden.
 */
using UnityEngine;

public class DestroyPlatforms : MonoBehaviour
{
    //Start
    public virtual void Start()
    {
    }
    //Awake
    public virtual void Awake()
    {
    }
    //OnDestroy
    public virtual void OnDestroy()
    {
    }
    //Update
    public virtual void Update()
    {
    }
    //OnEnable
    public virtual void OnEnable()
    {
    }
    //OnDisable
    public virtual void OnDisable()
    {
    }
}
