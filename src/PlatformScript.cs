using UnityEngine;

/// <summary>
/// Raises getOkayuPlatform when a body with a PlayerScript lands on it.
/// </summary>
public class PlatformScript : MonoBehaviour
{
    public Renderer rend;

    public event System.Action getOkayuPlatform;

    //OnCollisionEnter2D
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.rigidbody != null && collision.rigidbody.GetComponent<PlayerScript>() != null)
            getOkayuPlatform?.Invoke();
    }
}
