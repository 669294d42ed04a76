using UnityEngine;

public class StrobeMatScript : MonoBehaviour
{
    /// <summary>
    /// No script reads this flag.
    /// </summary>
    public bool offBeat;
    // Start is called before the first frame update
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
    }
}
