using UnityEngine;

public class SwingScript : MonoBehaviour
{
    public float speed;
    public float maxRot;
    public float speedBoost;
    public float currentRot;
    public float currentSpeed;

    // Start is called before the first frame update
    public void Start()
    {
        currentSpeed = speed;
    }

    // Update is called once per frame
    public void Update()
    {
        // The check comes before the step, so the swing can overshoot maxRot by one frame's step
        // before turning back toward the centre.
        if (Mathf.Abs(currentRot) > maxRot)
        {
            currentSpeed = Mathf.Abs(currentSpeed) * -Mathf.Sign(currentRot);
        }
        currentRot += currentSpeed * Time.deltaTime;
        // This rotates relative to the current rotation, so currentRot has to track the total to
        // find the limits.
        transform.Rotate(0, 0, currentSpeed * Time.deltaTime);
    }
}
