using UnityEngine;

/// <summary>
/// Holds only empty Unity callbacks; it has no behaviour of its own.
/// </summary>
public class GPtutScript : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {

    }

    public void Awake()
    {


    }

    public void OnDestroy()
    {

    }

    // Update is called once per frame
    public void Update()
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
