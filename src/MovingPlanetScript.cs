using UnityEngine;

/// <summary>
/// Holds a speed and an animator but has no behaviour.
/// </summary>
public class MovingPlanetScript : MonoBehaviour
{
    public float speed;

    public Animator anim;

    // Use this for initialization
    public void Start()
    {

    }

    public void Awake()
    {

    }

    public void OnDestroy()
    {

    }

    // Update is called once per frame
    public void Update()
    {
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
