/*
 * Bends a line between two end points into a sine-shaped arc pulled toward a handle, and places
 * child joints along it. It runs in the editor as well as in play mode. Start gathers the joints,
 * and Update reads the end points from the LineRenderer, positions the joints and writes their
 * positions back. In dynamic mode, Update also picks a joint where the curve turns back and
 * rotates it. LateUpdate clears that choice every frame so the search repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class NoodleScript : MonoBehaviour
{
    public Transform startJoint;
    public Transform endJoint;

    public Transform startPoint;
    public Transform endPoint;

    public Transform handle;

    [Range(0, 1)]
    public float bendFactor;

    public bool dynamic;
    public bool firstDone;

    public float distanceLimiter;

    public bool fixRotationStart;
    public bool fixRotationEnd;

    public List<Transform> joints;

    // Use this for initialization
    public void Start()
    {
        // Includes this object's own transform unless it is tagged Noodle, since
        // GetComponentsInChildren returns the root too. Inactive children are included.
        joints.Clear();

        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {   
            if (!t.CompareTag("Noodle"))
                joints.Add(t);            
        }
    }

    public void LateUpdate()
    {
        // Cleared after all Updates so the next frame searches for the turning joint again.
        firstDone = false;
    }

    public void Awake()
    {

    }

    public void OnDestroy()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        // The line renderer's first and last positions define the end points, so the line must keep
        // at least two positions.
        if (startPoint != null)
            startPoint.transform.localPosition = GetComponent<LineRenderer>().GetPosition(0);
        if (endPoint != null)
            endPoint.transform.localPosition = GetComponent<LineRenderer>().GetPosition(GetComponent<LineRenderer>().positionCount - 1);

        // The bend amount is the handle's distance from the ends' midpoint times distanceLimiter.
        // It is multiplied by dir, which has that same length, so the offset grows with the square
        // of the distance.
        float distance = Vector2.Distance(handle.localPosition, Vector2.Lerp(startPoint.localPosition, endPoint.localPosition, 0.5f));
        distance *= distanceLimiter;

        Vector2 dir = (Vector2)handle.localPosition - Vector2.Lerp(startPoint.localPosition, endPoint.localPosition, 0.5f);

        // Resized to match the joints, so the last position used to read endPoint next frame is
        // the last joint.
        GetComponent<LineRenderer>().positionCount = joints.Count;

        // Skips bending when the ends nearly coincide or there is only one joint, which would make
        // progress divide by zero.
        if (Vector2.Distance(startPoint.localPosition, endPoint.localPosition) > 0.01f && joints.Count > 1)
        {
            for (int i = 0; i < joints.Count; i++)
            {
                // progress runs from 0 to 1 along the line, and the sine curve peaks at 0.5. For
                // example, with 5 joints the middle joint gets the full handle offset and both
                // ends get none.
                float progress = 1.0f * i / (joints.Count - 1);

                // For example, with the handle 2 units from the midpoint and distanceLimiter 0.5,
                // distance is 1. The middle joint is then pushed the full 2 units, and a joint at
                // progress 0.25 about 1.41 units (sin 45°).
                float x = Mathf.Lerp(startPoint.localPosition.x, endPoint.localPosition.x, progress) + dir.x * distance * Mathf.Sin(progress * 180 * Mathf.Deg2Rad);
                float y = Mathf.Lerp(startPoint.localPosition.y, endPoint.localPosition.y, progress) + dir.y * distance * Mathf.Sin(progress * 180 * Mathf.Deg2Rad);
                // Every joint is placed at local z 2 whatever the end points' depth.
                float z = 2.0f;

                if (joints[i] != null)
                    joints[i].transform.localPosition = new Vector3(x, y, z);

                if (dynamic)
                {
                    // Looks for the first joint whose next neighbour is no farther from the start
                    // point, that is, where the arc starts doubling back. That joint becomes
                    // endJoint.
                    if (!firstDone && i < joints.Count - 1)
                    {
                        if (
                            Vector2.Distance(startPoint.localPosition, joints[i + 1].transform.localPosition) <=
                            Vector2.Distance(startPoint.localPosition, joints[i].transform.localPosition))
                        {   
                            if (!fixRotationStart)
                                joints[i].transform.rotation = Quaternion.identity;
                            else
                                joints[i].transform.localRotation = startPoint.transform.localRotation;

                            endJoint = joints[i];

                            firstDone = true;
                        }
                        else if (i == 0)
                        {
                            // Before the turning joint is found, the first joint copies the start
                            // point's world rotation, or its local rotation when fixRotationStart
                            // is set.
                            if (!fixRotationStart)
                                joints[i].transform.rotation = startPoint.transform.rotation;
                            else
                                joints[i].transform.localRotation = startPoint.transform.localRotation;
                        }

                        //check again after start point
                        if (Vector2.Distance(startPoint.transform.position, joints[i + 1].transform.position) >=
                            Vector2.Distance(startPoint.transform.position, endJoint.transform.position))
                        {
                            endJoint = joints[i + 1];
                        }
                    }
                    //set rotation for end result
                    else if (firstDone)
                    {
                        // After the turning joint is found, every remaining iteration gives
                        // endJoint the end point's rotation.
                        if (!fixRotationEnd)
                            endJoint.transform.rotation = endPoint.transform.rotation;
                        else
                            endJoint.transform.localRotation = endPoint.transform.localRotation;
                    }
                }

                // Each joint must exist here, even though the null check above only guards its
                // placement.
                GetComponent<LineRenderer>().SetPosition(i, joints[i].transform.localPosition);
            }
        }
    }

    public void OnEnable()
    {
        // Re-gathers the joints when the object is re-enabled during play; in the editor, Start is
        // left to Unity.
        if (Application.isPlaying)
            Start();
    }

    public void OnDisable()
    {

    }
}
