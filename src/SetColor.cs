using UnityEngine;

public class SetColor : MonoBehaviour
{
    Renderer rend;
    Material mat;

    // Start is called before the first frame update
    public void Start()
    {
        rend = GetComponent<Renderer>();
        // Using .material creates a per-object copy before the colour is set.
        mat = GetComponent<Renderer>().material;
        mat.SetColor("_Color", GameManager.gameManager.items.color);
        // This assigns the tinted copy back as the shared material for this renderer.
        rend.sharedMaterial = mat;
    }

    // Update is called once per frame
    public void Update()
    {

    }
}
