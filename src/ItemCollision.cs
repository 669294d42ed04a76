using UnityEngine;

/// <summary>
/// The player's item collider; while invincibility is set, hazards do not kill.
/// </summary>
public class ItemCollision : MonoBehaviour
{
    public bool invincibility;
}
