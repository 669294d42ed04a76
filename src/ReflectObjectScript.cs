/*
 * On wake, takes the last direct child whose name starts with "Ref" as the reflection, then checks
 * its parent's name before setting its parent here, keeping world position.
 */
using UnityEngine;

public class ReflectObjectScript : MonoBehaviour
{
    public GameObject reflection;

    public virtual void Awake()
    {
        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("Ref"))
            {
                reflection = child.gameObject;
            }
        }
        if (reflection.transform.parent.name == "Node")
        {
            reflection.transform.SetParent(transform, true);
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }
}
