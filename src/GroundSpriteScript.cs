using UnityEngine;

/// <summary>
/// Holds a sprite and object references but has no behaviour of its own.
/// </summary>
public class GroundSpriteScript : MonoBehaviour
{
    public Sprite groundSprite;
    public GameObject groundSpriteObject;
    public Transform colliderEmpty;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
       
    }

    public void Awake()
    {


    }

    public void OnDestroy()
    {
    
    }

    #region subscribe

    /// <summary>
    /// Subscribing functions onto OnEnable() / OnDisable()
    /// </summary>
    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {
        
    }



    #endregion
}
