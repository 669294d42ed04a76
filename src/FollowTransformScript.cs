using UnityEngine;

/// <summary>
/// Keeps this object on trans, eased with Tools.Damp while damp is set.
/// </summary>
public class FollowTransformScript : MonoBehaviour
{
    public Transform trans;
    public bool damp;

    //Update
    public void Update()
    {
        if (trans != null)
            transform.position = damp ? Tools.Damp(transform.position, trans.position, 0.1f, Time.deltaTime) : trans.position;
    }
}
