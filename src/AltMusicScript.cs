/*
 * Holds a track number, a volume and a probability as public data; its lifecycle methods are
 * empty, so it does nothing by itself.
 */
using UnityEngine;

public class AltMusicScript : MonoBehaviour
{
    public int track;
    public float volume;
    public float probability;
    //Start
    public void Start()
    {
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //Update
    public void Update()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
