/*
 * Holds a camera position target, a look target and a projection flag that CheckpointScript hands
 * to CamScript. Its virtual lifecycle methods are empty hooks for subclasses.
 */
using UnityEngine;

public class CamOverride : MonoBehaviour
{
    public Transform camTarget;
    public Transform camLookTarget;
    public bool orthographic;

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
