/*
 * Respawns at a fixed point with a random heading on each enable, moves at a constant 8 units per
 * second, and deactivates on touching a "Wall" collider.
 */
using UnityEngine;

public class ZipperControl : MonoBehaviour {

    Rigidbody2D rb;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
    }
	void OnEnable()
    {
        transform.position = new Vector2(0f,-13.44f);
        // The integer overload of Random.Range excludes its maximum, so the angle is 50 to 149
        // degrees.
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(50,150));
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Wall")
        {
            this.gameObject.SetActive(false);
        }
    }
	void FixedUpdate ()
    {
        rb.velocity = transform.InverseTransformDirection(-Vector2.right * 8f);
    }
}
