using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Shows the average frame rate over the last 10 frames.
/// </summary>
public class FramerateScript : MonoBehaviour
{
    public TextMeshProUGUI text;
    public List<float> lastFramerates;
    public static GameObject framerateScript;

    // Start is called before the first frame update
    public void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        // At a 0.016 s frame this adds 62.5; the oldest entry is dropped past 10, so readings like
        // 60, 60, 30 average to 50.
        lastFramerates.Add(1.0f / Time.deltaTime);
        if (lastFramerates.Count > 10)
        {
            lastFramerates.RemoveAt(0);
        }
        float sum = 0;
        foreach (float framerate in lastFramerates)
        {
            sum += framerate;
        }
        text.text = "FPS:" + Mathf.RoundToInt(sum / lastFramerates.Count);
    }

    public void Awake()
    {
        framerateScript = gameObject;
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
