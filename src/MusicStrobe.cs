/*
 * Each frame, tints and desaturates objects according to their StrobeTint colours and the cycle's
 * position. It looks objects up by the tags TintChange and MoustacheColor, and every tagged object
 * must carry a StrobeTint and a Renderer.
 */
using UnityEngine;

public class MusicStrobe : MonoBehaviour
{
    public static Material strobeMat, strobeMat2;

    public Renderer sampleObject;
    public Material mat;
    public Material mat2;

    public Color startColor;
    public Color flashColor;

    public bool canStrobe, canStrobe2;

    public CycleManager cm;

    // Use this for initialization
    public void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        foreach (GameObject tintedObject in GameObject.FindGameObjectsWithTag("TintChange"))
        {
            StrobeTint tint = tintedObject.GetComponent<StrobeTint>();
            // The tint moves from startColor to endColor as frameNumber climbs through numFrames.
            tint.GetComponent<Renderer>().material.SetColor("_MiveRelTint", Color.Lerp(tint.startColor, tint.endColor, cm.frameNumber/cm.numFrames));
            tint.GetComponent<Renderer>().material.SetFloat("_MiveRelSaturation", 1 - cm.frameNumber / cm.numFrames);

            // When the cycle is stopped, numFrames - 1 is used as the divisor, so the last frame
            // reaches zero saturation. With 4 frames, frame 3 gives 1 − 3/3 = 0 instead of 1 −
            // 3/4.
            if (CycleManager.frameSpeed <= 0)
                tint.GetComponent<Renderer>().material.SetFloat("_MiveRelSaturation", 1 - cm.frameNumber / (cm.numFrames - 1));
        }

        //changes saturation with solid to gradient
        foreach (GameObject tintedObject in GameObject.FindGameObjectsWithTag("MoustacheColor"))
        {
            StrobeTint tint = tintedObject.GetComponent<StrobeTint>();
            tint.GetComponent<Renderer>().material.SetColor("_MiveRelTint", Color.Lerp(tint.startColor, tint.endColor, cm.frameNumber / cm.numFrames));
            // These objects keep their colour change, but their saturation changes only while the
            // StrobeTint component is enabled.
            if (tint.enabled)
                tint.GetComponent<Renderer>().material.SetFloat("_MiveRelSaturation", 1 - cm.frameNumber / cm.numFrames);
        }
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
