using UnityEngine;

public class IrysGravSwitchScript : MonoBehaviour
{
    public Animator anim;
    public float speed;
    public float maxSpeed;
    public float minSpeed;

    // Start is called before the first frame update
    public void Start()
    {
        // speed is a 0..1 blend, and Mathf.Lerp clamps it. With speed 0.5, min 1 and max 3 give 2.
        anim.SetFloat("Speed", Mathf.Lerp(minSpeed, maxSpeed, speed));
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    public void Activate()
    {
        anim.SetBool("Active", true);
    }

    public void PlaySound()
    {
        // Looks up the first AudioSource on this object or its children on every call.
        GetComponentInChildren<AudioSource>().Play();
    }

    public void Deactivate()
    {
        anim.SetBool("Active", false);
    }
}
