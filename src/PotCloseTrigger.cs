/*
 * Holds a reference to a pot's Animator and declares no behaviour.
 */
using UnityEngine;

public class PotCloseTrigger : MonoBehaviour
{

    public Animator potAnim;
}
