/*
 * Abstract component; each subclass defines what happens when Pound is called.
 */
using UnityEngine;

public abstract class Poundable : MonoBehaviour {
    public abstract void Pound();
}
