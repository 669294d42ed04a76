using UnityEngine;

public class InumoreCloudScript : MonoBehaviour
{
    public float texWidth;
    public float scrollSpeed;
    public Material mat;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // Scrolls left at scrollSpeed units per second. Past -texWidth it moves forward one width
        // and keeps the overshoot. With width 10, -10.2 becomes -0.2.
        transform.localPosition += new Vector3(-scrollSpeed, 0f, 0f) * Time.deltaTime;
        if (transform.localPosition.x <= -texWidth)
        {
            transform.localPosition += new Vector3(texWidth, 0f, 0f);
        }
    }

    public void Awake()
    {
        
    }

    public void OnDestroy()
    {
        
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
