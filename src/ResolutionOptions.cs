/*
 * Applies the saved resolution choice on every frame until the game manager reports the game
 * started; Start also fetches a PauseOption from the same object.
 */
using UnityEngine;

public class ResolutionOptions : MonoBehaviour
{
    public PauseOption po;

    // Start is called before the first frame update
    public void Start()
    {
        po = gameObject.GetComponent<PauseOption>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (!GameManager.gameManager.started) SetResolution();
    }
    public void SetResolution()
    {
        // Values 0 to 3 each pick a fixed full-screen size; a key never saved reads 0, the
        // smallest, and any other value changes nothing.
        int resolution = PlayerPrefs.GetInt("Resolution");
        if (resolution == 0)
        {
            Screen.fullScreen = true;
            Screen.SetResolution(384, 256, true);
        }
        if (resolution == 1)
        {
            Screen.fullScreen = true;
            Screen.SetResolution(768, 512, true);
        }
        if (resolution == 2)
        {
            Screen.fullScreen = true;
            Screen.SetResolution(1152, 768, true);
        }
        if (resolution == 3)
        {
            Screen.fullScreen = true;
            Screen.SetResolution(1920, 1080, true);
        }
    }
}
