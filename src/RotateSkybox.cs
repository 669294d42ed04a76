using UnityEngine;

public class RotateSkybox : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    public void Start()
    {
        // Each instance gets its own speed within plus or minus 10 percent, so several skyboxes do
        // not turn in step.
        speed *= Random.Range(0.9f, 1.1f);
    }

    // Update is called once per frame
    public void Update()
    {
        transform.Rotate(-speed * Time.deltaTime, -speed * Time.deltaTime, 0);
    }
}
