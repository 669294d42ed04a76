/*
 * Stores a start time and a lifetime for a pound effect, with no methods.
 */
using UnityEngine;

public class PoundVFXScript : MonoBehaviour
{

    public float startTime;

    public float life;
}
