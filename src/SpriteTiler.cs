/*
 * At start, builds a child object that draws this object's sprite tiled to the size of its
 * BoxCollider2D, with the set colour and sorting order; this object needs both a SpriteRenderer
 * and a BoxCollider2D.
 */
using UnityEngine;

public class SpriteTiler : MonoBehaviour
{
    public Sprite sprite;
    public GameObject spriteObject;
    public Transform colliderEmpty;
    public Color spriteColor;
    public int sortingOrder;

    // Start is called before the first frame update
    public void Start()
    {
        sprite = GetComponent<SpriteRenderer>().sprite;
        spriteObject = new GameObject();
        spriteObject.AddComponent<SpriteRenderer>();
        spriteObject.GetComponent<SpriteRenderer>().color = spriteColor;
        spriteObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        spriteObject.transform.SetParent(transform);
        spriteObject.transform.localPosition = new Vector3(0, 0, 0);

        // The limiter, with distance 0.25, sets the child's size and draw mode again on every
        // frame after this.
        spriteObject.AddComponent<SpriteDistanceLimiter>();
        spriteObject.GetComponent<SpriteDistanceLimiter>().sr = spriteObject.GetComponent<SpriteRenderer>();
        spriteObject.GetComponent<SpriteDistanceLimiter>().distance = 0.25f;

        // SortOrderScript applies this order and the "Main Level Entities" layer when its own
        // Start runs, after these fields are set.
        spriteObject.AddComponent<SortOrderScript>();
        spriteObject.GetComponent<SortOrderScript>().sortOrder = sortingOrder;
        spriteObject.GetComponent<SortOrderScript>().sortLayer = "Main Level Entities";

        spriteObject.GetComponent<SpriteRenderer>().sprite = sprite;
        spriteObject.GetComponent<SpriteRenderer>().drawMode = SpriteDrawMode.Tiled;
        // Collider bounds are in world units, so the tiled size matches the collider's world
        // extent.
        spriteObject.GetComponent<SpriteRenderer>().size = gameObject.GetComponent<BoxCollider2D>().bounds.size;
    }

    // Update is called once per frame
    public void Update()
    {
    }
}
