/*
 * Moves a camera rig toward a target transform, and its look point toward a target offset, either
 * by snapping or by stepping a bounded distance each frame. Start publishes the instance in the
 * static camScript and finds its parts by child path, so those child names must exist. Other code
 * retargets the rig by replacing targetPos and targetLook, and ResetCam switches back to the rig's
 * own child targets.
 */
using UnityEngine;

public class CamScript : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Start, so with several rigs the last one to start wins.
    /// </summary>
    public static CamScript camScript;
    public float camSpeed;
    public float camLookSpeed;
    public float camAcc;
    public float lookAcc;
    public Transform cam;
    public Transform lookPos;
    public Transform targetPos;
    public Transform targetLook;
    public Transform transQuad;
    public bool snap;
    public float moveMaxSpeed;
    public float lookMaxSpeed;
    public float camAngle;

    //Start
    public void Start()
    {
        camScript = this;
        // The Find paths are relative to this object; if a child is missing, Find returns null and
        // the .transform access throws.
        targetLook = transform.Find("Target Pos/Target Look Pos").transform;
        targetPos = transform.Find("Target Pos").transform;
        transQuad = transform.Find("Transition Quad").transform;
        cam = transform.Find("Camera").transform;
        lookPos = transform.Find("Camera/Camera Look Pos");
        transform.position = targetPos.position;
        lookPos.localPosition = targetLook.localPosition;
        SnapToPos();
    }
    //LateUpdate
    public void LateUpdate()
    {
        // If targetPos has become null, Start runs again and re-finds the default targets.
        if (targetPos == null)
            Start();
        if (snap)
            SnapToPos();
        else
        {
            // Each axis moves toward the target by at most moveMaxSpeed/180 per frame, with no
            // deltaTime. A moveMaxSpeed of 18 gives 0.1, and a gap of 0.05 is closed exactly with
            // no overshoot; z is left unchanged.
            transform.position = new Vector3(transform.position.x + Mathf.Sign(targetPos.position.x - transform.position.x) * Mathf.Min(moveMaxSpeed / 180.0f, Mathf.Abs(targetPos.position.x - transform.position.x)),
                transform.position.y + Mathf.Sign(targetPos.position.y - transform.position.y) * Mathf.Min(moveMaxSpeed / 180.0f, Mathf.Abs(targetPos.position.y - transform.position.y)), transform.position.z);
            // The look point is stepped the same way in local space, bounded by lookMaxSpeed/180.
            lookPos.localPosition = new Vector3(lookPos.localPosition.x + Mathf.Sign(targetLook.localPosition.x - lookPos.localPosition.x) * Mathf.Min(lookMaxSpeed / 180.0f, Mathf.Abs(targetLook.localPosition.x - lookPos.localPosition.x)),
                lookPos.localPosition.y + Mathf.Sign(targetLook.localPosition.y - lookPos.localPosition.y) * Mathf.Min(lookMaxSpeed / 180.0f, Mathf.Abs(targetLook.localPosition.y - lookPos.localPosition.y)), lookPos.localPosition.z);
        }
    }
    //Snap to position
    public void SnapToPos()
    {
        // This is used on start, whenever snap is set, and by ResetCam.
        transform.position = targetPos.position;
        lookPos.localPosition = targetLook.localPosition;
    }
    //Reset cam
    public void ResetCam()
    {
        // Undoes a CheckpointScript camera override by pointing back at the rig's own child
        // targets.
        targetPos = transform.Find("Target Pos").transform;
        targetLook = transform.Find("Target Pos/Target Look Pos").transform;
        SnapToPos();
    }

    //Awake
    public void Awake()
    {
    }
    //OnDestroy
    public void OnDestroy()
    {
    }
    //Update
    public void Update()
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
