using UnityEngine;

public class RotatingBlock : MonoBehaviour
{
    public float[] rotNodes;
    public int currentNode;
    public float speed;
    public Rigidbody2D rb;
    public CycleManager cm;

    // Start is called before the first frame update
    public void Start()
    {
        currentNode = 0;
        // Requires at least one node, or this throws.
        rb.MoveRotation(rotNodes[0]);
    }

    // Update is called once per frame
    public void Update()
    {
        // Lerping by speed times deltaTime eases toward the node, slowing as it gets closer rather
        // than moving at a fixed rate.
        rb.MoveRotation(Mathf.Lerp(rb.rotation, rotNodes[currentNode], speed * Time.deltaTime));
        // The 0.1 degree threshold moves on to the next node before the eased approach stalls.
        // Indexing wraps back to 0.
        if (Mathf.Abs(rb.rotation - rotNodes[currentNode]) < 0.1f)
        {
            currentNode++;
            if (currentNode >= rotNodes.Length)
            {
                currentNode = 0;
            }
        }
    }
}
