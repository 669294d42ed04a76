/*
 * Holds two sound clips and an AudioSource for a pot lid, with no logic.
 */
using UnityEngine;

public class PotLidScript : MonoBehaviour
{
    public AudioClip rattleSound;
    public AudioClip closeSound;

    public AudioSource aSource;
}
