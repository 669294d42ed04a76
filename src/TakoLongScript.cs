using UnityEngine;

public class TakoLongScript : MonoBehaviour
{
    public float cycleOffset;
    public Animator anim;

    // Start is called before the first frame update
    public void Start()
    {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Requires Start to have run so that anim is set.
    /// </summary>
    public void Squish()
    {
        // The trigger name must match the Animator parameter.
        anim.SetTrigger("Squish");
    }
}
