/*
 * Holds one GameObject reference for platforms and declares no behaviour.
 */
using UnityEngine;

public class PotPlatformsTrigger : MonoBehaviour
{

    public GameObject platformsEmpty;
}
