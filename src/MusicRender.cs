using UnityEngine;

/// <summary>
/// Decides per object whether to show the normal scenery or the alternate version that appears
/// while music triggers are active.
/// </summary>
public class MusicRender : MonoBehaviour
{
    public bool startVisible;
    public bool canTrigger;

    public Renderer rend;

    // Use this for initialization
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // Shows startVisible (normal) objects while not rendering and the others (the alternate
        // scenery) while rendering. Objects with canTrigger off keep their current state.
        if (canTrigger)
            rend.enabled = (!MusicRenderTrigger.mrt.rendering && startVisible) || (MusicRenderTrigger.mrt.rendering && !startVisible);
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
