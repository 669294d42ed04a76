/*
 * At start, removes the MeshRenderer and MeshFilter components from its own object, pairing them
 * by index.
 */
using UnityEngine;

public class CombineMeshes : MonoBehaviour
{
    //Start
    public void Start()
    {
        // Destroy waits until the end of the frame, so GetComponents keeps returning the same
        // arrays while the loop runs.
        for (int i = 0; i < gameObject.GetComponents<MeshRenderer>().Length; i++)
        {
            Destroy(gameObject.GetComponents<MeshRenderer>()[i]);
            Destroy(gameObject.GetComponents<MeshFilter>()[i]);
        }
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
