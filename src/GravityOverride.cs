using UnityEngine;

/// <summary>
/// Gravity source whose direction is a fixed vector, points toward a center, or follows a
/// transform's down axis.
/// </summary>
public class GravityOverride : MonoBehaviour
{
    public static GravityOverride active;
    public Vector2 gravDir;
    public Transform gravCenter;
    public Transform gravDirTransform;
    public int importance;
    public bool reverse;
    // Start is called before the first frame update
    public virtual void Start()
    {
        
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // A center overrides gravDir each frame; GetGravDir measures it again from the position it
        // is given, and gravDirTransform overrides both.
        if(gravCenter != null)
        {
            gravDir = gravCenter.position - transform.position;
        }
    }

    public virtual Vector3 GetGravDir(Vector2 position)
    {
        if(gravCenter != null)
        {
            gravDir = (Vector2)gravCenter.position - position;
        }
        if(gravDirTransform != null)
        {
            gravDir = -gravDirTransform.up;
        }
        Vector3 direction = gravDir;
        if (reverse)
        {
            return -direction;
        }
        return direction;
    }

    public virtual void Awake()
    {
        

    }

    public virtual void OnDestroy()
    {
        
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public virtual void OnEnable()
    {
        

    }

    public virtual void OnDisable()
    {
        
    }



    #endregion
}
