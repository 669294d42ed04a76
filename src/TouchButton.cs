using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Circular on-screen button that fires UnityEvents for press, hold and release.
/// </summary>
public class TouchButton : MonoBehaviour {
    public float radius;
    public bool touched;
    public bool touchedDown;
    public bool touchedUp;

    public UnityEvent touchMethods;
    public UnityEvent touchDownMethods;
    public UnityEvent touchUpMethods;

    // Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    public void Start() {}

    // Update is called once per frame
    public void Update() {
        // Any horizontal or vertical axis input also counts as a press, tested at the current
        // mouse position.
        if(Input.GetMouseButtonDown(0) || Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) {
            if(CheckPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition))) {
                touchedDown = true;
                // Press events fire only on the first frame before touched is set below.
                if(!touched) {
                    touchDownMethods.Invoke();
                }
            }
        }
        else if(Input.GetMouseButtonUp(0)) {
            if(CheckPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition))) {
                touchedUp = true;
                if(touched) {
                    touchUpMethods.Invoke();
                }
            }
        }

        // Held events run every frame from the press until a release on the button clears both
        // flags.
        if(touchedDown) {
            touched = true;
            touchMethods.Invoke();
            if(touchedUp) {
                touchedDown = touchedUp = false;
            }
        }
        else {
            touched = false;
        }
    }

    /// <summary>
    /// Inclusive distance test in world space; the z offset from the camera conversion adds to the
    /// distance.
    /// </summary>
    public bool CheckPoint(Vector3 point) {
        return (point - transform.position).magnitude <= radius;
    }

    public void Awake() {}

    public void OnDestroy() {}

    public void OnEnable() {}

    public void OnDisable() {}
}
