/*
 * On wake, scales the object to a tenth of its sprite's bounds: 20 units wide gives 2.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RepeatSpriteBoundary : MonoBehaviour
{
    public SpriteRenderer sprite;

    public void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        transform.localScale = sprite.bounds.size / 10;
    }
}
