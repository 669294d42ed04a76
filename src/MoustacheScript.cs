/*
 * Collectible moustache. On first trigger contact it spawns a particle effect using its own
 * texture, plays its sound, records its position with MainScript and becomes dead. While dead, its
 * renderers are off and it grows and loses saturation. ResetMoustache makes it collectable again.
 */
using TMPro;
using UnityEngine;

public class MoustacheScript : MonoBehaviour
{
    public AudioClip clip;

    public GameObject model;

    public int value;

    public bool dead;

    public bool soundPlayed;

    public AudioSource aSource;

    public GameObject vfxPrefab;

    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Both a SpriteRenderer and a MeshRenderer are required. Visibility follows dead every
        // frame, so a reset shows the moustache again on the next Update.
        GetComponent<SpriteRenderer>().enabled = !dead;
        GetComponent<MeshRenderer>().enabled = !dead;

        //gradually increase in value to collected size
        if (dead)
        {
            // Growth stops once the scale vector's length reaches 2.1; a scale of (1,1,1) starts
            // at about 1.73. Each frame adds 180 × deltaTime on every axis.
            if (transform.localScale.magnitude < 2.1)
            {
                transform.localScale += new Vector3(3f, 3f, 3f) * Time.deltaTime * 60;
            }

            //gradually decrease color saturation
            if (GetComponent<MeshRenderer>().material.GetFloat("_MiveRelSaturation") > 0.0f)
            {
                // Saturation drops by 6 per second until it is no longer positive.
                GetComponent<MeshRenderer>().material.SetFloat("_MiveRelSaturation", GetComponent<MeshRenderer>().material.GetFloat("_MiveRelSaturation") - 0.1f * 60 * Time.deltaTime);
            }
        }
    }

    public virtual void ResetMoustache()
    {
        dead = false;
        soundPlayed = false;
    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // The dead check keeps repeated contacts from recording the same position twice.
        if (!dead)
        {
            GameObject vfx = Instantiate(vfxPrefab, transform.position, Quaternion.identity);
            vfx.GetComponent<ParticleSystemRenderer>().material.SetTexture("_MainTex", GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_MainTex"));
            vfx.SetActive(true);

            GetComponent<AudioSource>().Play();

            // Recording the position makes AddMoustache skip it if the moustache is spawned again.
            MainScript.main.moustachePositions.Add(transform.position);
            dead = true;
        }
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
