/*
 * Moves a background with a lag behind the camera and flickers its shader "_Amount" value. It
 * fades "_AlphaAll" toward 1 while any TextureMusicTrigger in the scene reports triggered.
 */
using UnityEngine;

public class GroundPoundBGScript : MonoBehaviour
{
    public TextureMusicTrigger[] triggers;

    public Renderer rend;
    public Material mat;

    public float nextFlicker;
    public float alpha;
    public Vector3 startPos;
    public Vector3 offset;

    // Start is called before the first frame update
    public void Start()
    {
        // The camera position at Start is the reference point for the lagging offset.
        startPos = Camera.main.transform.position;
        rend = GetComponent<Renderer>();
        mat = GetComponent<Renderer>().material;
        rend.material = mat;
        nextFlicker = 1;
    }

    // Update is called once per frame
    public void Update()
    {
        // Puts the cached material back if the renderer's material has been swapped.
        if(mat != rend.material)
        {
            rend.material = mat;
        }

        nextFlicker -= Time.deltaTime;
        // _Amount is read back from the material each frame and eased toward 0.5 at a rate of 7
        // per second.
        alpha = GetComponent<Renderer>().material.GetFloat("_Amount");
        alpha = Mathf.Lerp(alpha, 0.5f, 7f * Time.deltaTime);
        

        // A flicker drops the value to 0.1 only once it has climbed above 0.2 and the timer has
        // run out, then waits 0.25 to 1 second before the next one.
        if(alpha > 0.2f && nextFlicker <= 0)
        {
            nextFlicker = Random.Range(0.25f, 1f);
            alpha = 0.1f;
        }

        rend.material.SetFloat("_Amount", alpha);

        // The whole scene is searched for triggers on every frame.
        triggers = FindObjectsOfType<TextureMusicTrigger>();

        foreach (TextureMusicTrigger tmt in triggers)
        {
            if(tmt.triggered == true)
            {
                // Each triggered trigger adds another easing step, so several triggered at once
                // fade _AlphaAll in faster.
                mat.SetFloat("_AlphaAll", Mathf.Lerp(mat.GetFloat("_AlphaAll"), 1f, 1f * Time.deltaTime));
            }
        }

        Vector3 offsetTarget = Camera.main.transform.position - startPos;
        // The offset chases the camera's displacement from startPos; if the camera moves 10 units
        // in x and stays, the offset settles at 10 and the background ends 20 units from startPos.
        offset = Vector3.Lerp(offset, offsetTarget, 3f * Time.deltaTime);

        transform.position = new Vector3(transform.position.x, transform.position.y, 37.36f);
        transform.position = Camera.main.transform.position + offset;
        // Rotation is reset every frame so parent or physics rotation never shows.
        transform.rotation = Quaternion.identity;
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
