/*
 * Runs as a post-processing pass, also in the editor. It writes row counts and player sprite data
 * into effectMaterial and blits the camera image through it. Awake registers this material and the
 * camera named "Cam" with CameraSettings, unless a material is already registered.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelCam : MonoBehaviour {

	public Material effectMaterial;

	public int rows;

	// Use this for initialization
    public void Start() {

	}

    public void Update() {

	}

	public void OnRenderImage(RenderTexture source, RenderTexture destination) {
		// With no CamScript, both row values are the same.
		if (CamScript.camScript == null) {
			effectMaterial.SetFloat("_Rows", rows);
			effectMaterial.SetFloat("_RowsOff", rows);
		}
		else if (PlayerScript.player != null && CamScript.camScript.transform.rotation.eulerAngles.z == 0) {
			SpriteRenderer playerSprite = PlayerScript.player.GetComponent<SpriteRenderer>();
			// The texture offset and scale slots carry the player's world position and its sprite
			// rect in pixels, not real texture transforms.
			effectMaterial.SetTextureOffset("_PlayerDepthTex", new Vector2(playerSprite.transform.position.x, playerSprite.transform.position.y));
			effectMaterial.SetTextureOffset("_PlayerTex", new Vector2(playerSprite.sprite.textureRect.x, playerSprite.sprite.textureRect.y));
			effectMaterial.SetTextureScale("_PlayerTex", new Vector2(playerSprite.sprite.textureRect.width, playerSprite.sprite.textureRect.height));

			effectMaterial.SetFloat("_Rows", rows);
			// _RowsOff scales with the pause background's alpha; for example, 100 rows at alpha
			// 0.5 give 50.
			effectMaterial.SetFloat("_RowsOff", rows * PauseScreen.pauseScreen.pauseBG.GetComponent<SpriteRenderer>().color.a);
		}
		else {
			// Only _Rows is zeroed here; _RowsOff keeps its last value.
			effectMaterial.SetFloat("_Rows", 0);
		}

		Graphics.Blit(source, destination, effectMaterial);
	}

	public void Awake() {
        // The first PixelCam to wake with a camera named "Cam" present wins; later ones leave the
        // registration alone.
        if (CameraSettings.settingsMat == null) {
	    	for (int i = 0; i < Camera.allCameras.Length; i++) {
	    		Camera c = Camera.allCameras[i];
	    		if (c.name == "Cam") {
                    CameraSettings.settingsMat = effectMaterial;
                    CameraSettings.settingsCam = c;
	    			break;
	    		}
	    	}
	    }
	}

	public void OnDestroy() {

	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
