using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Currently holds no behaviour.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public void Start()//initialization
    {
        
    }

    public void Update()//called once every frame
    {
        
         
    }

    public void Awake()//used for gameobject awake
    {
        
    }

    public void OnDestroy()//(application quit) called when gameobject removed
    {
        
    }

    public void OnEnable()//called when gameobject turned on
    {
        
    }

    public void OnDisable()//called when gameobject turned off
    {
        
    }
}
