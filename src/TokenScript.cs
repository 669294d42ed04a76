/*
 * Drives a collectible token: Start takes its number from the current level and plays its sound,
 * and trigger contacts mark it dead. Update then turns off the collider and audio on
 * tokenTransform and, a frame after the sound stops, calls DestroyToken. Telepad contact kills any
 * token, but only token 6 also gets canDestroy and spawns its effect. TelepadFin kills and unlocks
 * the token only when every other token is already unlocked. DestroyToken does nothing while
 * canDestroy is false, so such tokens stay in the scene after dying.
 */
using UnityEngine;

public class TokenScript : MonoBehaviour {
    public int tokenNum;
    public AudioClip clip;
    public bool dead;
    public bool soundPlayed;
    public AudioSource aSource;
    public bool canDestroy;
    public Transform tokenTransform;
    public GameObject vfxPrefab;
    // Start is called on the frame when a script is enabled just before any of the Update methods are called the first time.
    public void Start() {
        // The number is read from the level at Start, so the token counts as whichever token the
        // level reports as unlocked at that moment.
        tokenNum = GlobalScript.GetInstance().curLevel.GetUnlockedTokenNum();
        aSource = GetComponent<AudioSource>();
        RandomPitch rpScript = GetComponent<RandomPitch>();
        if(rpScript != null) {
            // In this branch only the clip field is set; aSource keeps its own clip when Play
            // runs.
            clip = rpScript.audioClips[0];
        }
        else {
            aSource.clip = clip;
        }

        aSource.Play();
    }

    // Update is called once per frame
    public void Update() {
        if(dead) {
            tokenTransform.GetComponent<Collider2D>().enabled = false;
            tokenTransform.gameObject.GetComponent<AudioSource>().enabled = false;

            // The check comes before soundPlayed is set, so destruction waits one frame after the
            // sound is first seen stopped.
            if(soundPlayed) {
                DestroyToken();
            }

            if(aSource.isPlaying == false) {
                soundPlayed = true;
            }
        }
    }

    public void DestroyToken() {
        if(canDestroy) {
            // The unlock is recorded just before the object goes away; it applies only when
            // canDestroy allows it.
            GlobalScript.GetInstance().curLevel.UnlockToken(tokenNum);
            Destroy(this.gameObject);
        }
    }

    public virtual void SpawnVFX() {
        if(vfxPrefab) {
            Instantiate(vfxPrefab, tokenTransform.position, tokenTransform.rotation);
        }
    }
 
    public void OnTriggerEnter2D(Collider2D collision) {
        GlobalScript gs = GlobalScript.GetInstance();
        // passCheck stays true only when every other token in the level is already unlocked, and
        // also when there is no GlobalScript.
        bool passCheck = true;
        if(gs != null) {
            for(int i = 0; i < gs.curLevel.bubbaTokens.Length; i++) {
                if(i != tokenNum && !gs.curLevel.bubbaTokens[i]) {
                    passCheck = false;
                }
            }
        }
        if(collision.gameObject.CompareTag("Telepad")) {
            dead = true;
            if(tokenNum == 6) {
                canDestroy = true;
                SpawnVFX();
            }
        }
        else if(collision.gameObject.CompareTag("TelepadFin")) {
            if(gs != null) {
                // Token 5 is never unlocked here, and a token already unlocked is ignored; with no
                // GlobalScript any token just dies.
                if(!gs.curLevel.bubbaTokens[tokenNum] && tokenNum != 5 && passCheck) {
                    SpawnVFX();
                    dead = true;
                    gs.curLevel.UnlockToken(tokenNum);
                }
            }
            else {
                dead = true;
            }
        }
    }

    public void Awake() {}

    public void OnDestroy() {}

    public void OnEnable() {}

    public void OnDisable() {}
}
