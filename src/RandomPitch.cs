using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clips a sound may play.
/// </summary>
public class RandomPitch : MonoBehaviour
{
    public List<AudioClip> audioClips;
}
