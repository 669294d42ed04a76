using UnityEngine;

public class LevelEmptyScript : MonoBehaviour
{
    public LevelButtonScript levelButton;
    public string[] parentLevelNames;

    // Start is called before the first frame update
    public virtual void Start()
    {
        // Requires the manager to be assigned and its empties list to be non-null.
        LevelEmptyManager.manager.empties.Add(this);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        
    }

    public virtual void HideEmpty()
    {
        
    }

    public virtual void ShowEmpties()
    {
        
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
