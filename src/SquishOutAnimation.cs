using UnityEngine;

/// <summary>
/// Grows the object's scale toward maxSize and destroys it there.
/// </summary>
public class SquishOutAnimation : MonoBehaviour
{
    public float maxSize;

    //Update
    public void Update()
    {
        transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * maxSize, 2f * Time.deltaTime);
        if (transform.localScale == Vector3.one * maxSize)
            Destroy(gameObject);
    }
}
