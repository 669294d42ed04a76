using UnityEngine;

public class ShubaDance : MonoBehaviour
{
    public Animator anim;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {

    }

    public void SetBeat()
    {
        // The Animator is looked up on every call because Start leaves anim unassigned.
        anim = GetComponent<Animator>();
        // Sine of time times bpm times pi/2 gives an offset that swings between -0.5 and 0.5.
        anim.SetFloat("Offset", 0.5f * Mathf.Sin(Time.time*(Mathf.PI / 2) * GameManager.gameManager.bpm));
    }
}
