using UnityEngine;

/// <summary>
/// Flags of a draggable armature: whether it is off the ground and whether it may be damped.
/// </summary>
public class Draggable : MonoBehaviour
{
    public bool ungrounded, canDamp;
}
