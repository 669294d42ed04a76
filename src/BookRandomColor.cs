/*
 * Has only empty lifecycle methods, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class BookRandomColor : MonoBehaviour
{
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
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
