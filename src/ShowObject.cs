/*
 * Show activates each object in the list, in order; an empty list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowObject : MonoBehaviour
{
    public List<GameObject> objects;

    public void Show()
    {
        foreach (GameObject g in objects)
        {
            g.SetActive(true);
        }
    }
}
