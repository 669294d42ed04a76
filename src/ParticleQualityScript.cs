/*
 * Sets the particle emission multiplier once at Start from partMultiplier, indexed by the stored
 * QualitySetting, so the array needs one entry for each quality index.
 */
using UnityEngine;

public class ParticleQualityScript : MonoBehaviour {

    public float[] partMultiplier;

	public float GetPartMultiplier() {
		return partMultiplier[PlayerPrefs.GetInt("QualitySetting")];
	}

	// Use this for initialization
    public virtual void Start() {
		var emission = gameObject.GetComponent<ParticleSystem>().emission;
		emission.rateOverTimeMultiplier = GetPartMultiplier();
	}

    public virtual void Awake() {

	}

    public virtual void OnDestroy() {

	}

    public virtual void Update() {

	}

    public virtual void OnEnable() {

	}

    public virtual void OnDisable() {

	}
}
