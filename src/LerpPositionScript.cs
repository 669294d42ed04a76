using UnityEngine;

public class LerpPositionScript : MonoBehaviour
{
    public Transform start;
    public Transform end;
    public float amount;

    // Start is called before the first frame update
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        // Recomputed every frame. amount 0 is start and 1 is end, and Vector3.Lerp clamps values
        // outside that range.
        transform.position = Vector3.Lerp(start.position, end.position, amount);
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
