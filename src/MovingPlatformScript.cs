/*
 * Moves the object through nodes in order and wraps back to the first, using the cycle's frame
 * speed as a multiplier.
 */
using UnityEngine;

public class MovingPlatformScript : MonoBehaviour
{
    public Transform[] nodes;
    public int currentNode;
    public float speed;

    public float acceleration;

    public int startNode;

    public Rigidbody2D rb;

    public CycleManager cm;

    public virtual void Start()
    {
        
    }

    public virtual void Update()
    {
        if (nodes.Length > 0 && nodes[currentNode] != null)
        {
            // The step size is a per-frame distance (no deltaTime), so it scales with
            // CycleManager.frameSpeed and the frame rate. A frameSpeed of zero halts the platform.
            transform.position = Vector2.MoveTowards(transform.position, nodes[currentNode].transform.position, speed * acceleration * CycleManager.frameSpeed);
            if (transform.position == nodes[currentNode].transform.position)
            {
                // For example, with three nodes, reaching node 2 wraps currentNode back to 0.
                currentNode = (currentNode + 1) % nodes.Length;
            }
        }
    }

    /// <summary>
    /// The array is replaced without resetting currentNode, which must remain a valid index into
    /// the new array.
    /// </summary>
    public void SetNodes(Transform[] newNodes)
    {
        nodes = newNodes;
    }

    public virtual void Awake()
    {

    }

    public virtual void OnDestroy()
    {

    }

    public virtual void OnEnable()
    {

    }

    public virtual void OnDisable()
    {

    }
}
