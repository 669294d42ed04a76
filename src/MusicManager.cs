using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Currently holds no behaviour beyond the static instance, which points at the live one.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    public void Start()//initialization
    {
        
    }

    public void Update()//called once every frame
    {
        
         
    }

    public void Awake()//used for gameobject awake
    {
        instance = this;
    }

    public void OnDestroy()//(application quit) called when gameobject removed
    {
        if (instance == this)
            instance = null;
    }

    public void OnEnable()//called when gameobject turned on
    {
        
    }

    public void OnDisable()//called when gameobject turned off
    {
        
    }
}
