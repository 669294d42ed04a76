using UnityEngine;

public class TarantulaScript : MonoBehaviour
{
    /// <summary>
    /// Both fields are set from the inspector, and the spawner scales the sprite to match.
    /// </summary>
    public GameObject tarantulaSprite;
    public GameObject replacementObject;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }
}
