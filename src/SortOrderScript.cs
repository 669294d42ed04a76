/*
 * When it starts, copies the set order and layer name onto this object's Renderer and
 * SortingGroup, each only if present; ExecuteInEditMode makes it run in the editor too.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class SortOrderScript : MonoBehaviour
{
    public int sortOrder;
    public string sortLayer;
    public Renderer rend;
    public SortingGroup sg;
    // Start is called before the first frame update
    public void Start()
    {
        rend = gameObject.GetComponent<Renderer>();

        if (rend != null)
        {
            rend.sortingOrder = sortOrder;
            rend.sortingLayerName = sortLayer;
        }

        sg = gameObject.GetComponent<SortingGroup>();

        if (sg != null)
        {
            sg.sortingOrder = sortOrder;
            sg.sortingLayerName = sortLayer;
        }
    }
}
