using UnityEngine;

/// <summary>
/// Feeds the music cycle speed into the animator each frame, keeping animations in time with the
/// beat.
/// </summary>
public class MusicAnimTest : MonoBehaviour
{
    public Animator anim;

    public CycleManager cm;

    // Use this for initialization
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        anim.SetFloat("FrameSpeed", CycleManager.frameSpeed);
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
