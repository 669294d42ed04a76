using UnityEngine;

/// <summary>
/// Holds the source of the timer's sound.
/// </summary>
public class TimerScript : MonoBehaviour
{
    public AudioSource aSource;
}
