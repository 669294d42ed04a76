/*
 * Detaches its object to the scene root in Start, keeping the world position, rotation and scale
 * it had under its parent.
 */
using UnityEngine;

public class AutoUnparent : MonoBehaviour
{
    //Start
    public void Start()
    {
        transform.SetParent(null, true);
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //Update
    public void Update()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
