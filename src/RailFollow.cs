/*
 * Holds a target transform plus start and end transforms, with no logic.
 */
using UnityEngine;

public class RailFollow : MonoBehaviour
{

    public Transform targetObject;

    public Transform start;
    public Transform end;
}
