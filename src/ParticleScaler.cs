/*
 * At Start, sets each listed particle system's emission multiplier to scale × speed; for example,
 * scale 2 and speed 1.5 give 3. Later changes to either field have no effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleScaler : MonoBehaviour {

	public float scale;
	public float speed;

	public List<ParticleSystem> parts;

	// Use this for initialization
    public virtual void Start() {
        foreach (ParticleSystem p in parts) {
            var emission = p.emission;
            emission.rateOverTimeMultiplier = scale * speed;
        }
	}

    public virtual void Update() {

	}

    public virtual void Awake() {

	}

    public virtual void OnDestroy() {

	}

    public virtual void OnEnable() {

	}

    public virtual void OnDisable() {

	}
}
