using UnityEngine;

/// <summary>
/// Copies its currentNode to the parent each frame, so a chain passes the value up one level per
/// frame.
/// </summary>
public class CycleManager : MonoBehaviour
{
    public CycleManager parentCycle;
    public int currentNode;
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
        if (parentCycle != null)
            parentCycle.currentNode = currentNode;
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
