using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Changes volume while the pause menu shows neither tips nor level select.
/// </summary>
public class VolumeScript : MonoBehaviour {
    public PauseOption po;
    public int lastOption;

    // Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    public void Start() {}

    // Update is called once per frame
    public void Update() {
        if(po.showingTips == false && po.showingLevelSelect == false) {
            // Runs every frame the axis is held, so volume keeps changing while held.
            if(Input.GetAxisRaw("Horizontal") > 0) {
                GlobalScript.GetInstance().ChangeVolume(true);
            }
            else if(Input.GetAxisRaw("Horizontal") < 0) {
                GlobalScript.GetInstance().ChangeVolume(false);
            }
        }
    }
}
