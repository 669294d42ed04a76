/*
 * Spins its object around the y axis at speed degrees per second while keeping the x and z
 * rotation, so a speed of 90 gives a quarter turn each second.
 */
using UnityEngine;

public class BgClockScript : MonoBehaviour
{
    public float speed;
    //Start
    public void Start()
    {
    }
    //Update
    public void Update()
    {
        float fRot = transform.rotation.eulerAngles.y;
        fRot += (speed * Time.deltaTime);
        // Keeps the angle within one turn; a negative speed can give a negative value, which
        // Quaternion.Euler still accepts.
        fRot = fRot % 360;
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, fRot, transform.rotation.eulerAngles.z);
    }
    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //OnEnable
    public void OnEnable()
    {
    }
    //OnDisable
    public void OnDisable()
    {
    }
}
