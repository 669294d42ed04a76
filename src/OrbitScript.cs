/*
 * Each frame, puts the object on node's position and turns it about its own up axis at speed
 * degrees per second. At Start, every Animator parameter is set through SetFloat to a random value
 * between 0 and 1.
 */
using UnityEngine;

public class OrbitScript : MonoBehaviour {

	public float speed;

	public Transform node;

    public Animator anim;

	// Use this for initialization
    public virtual void Start() {
        anim = GetComponent<Animator>();
        foreach (AnimatorControllerParameter p in anim.parameters) {
            anim.SetFloat(p.name, Random.Range(0f, 1f));
        }
	}

    public virtual void Update() {
        transform.position = node.position;
        transform.Rotate(Vector3.up, speed * Time.deltaTime);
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
