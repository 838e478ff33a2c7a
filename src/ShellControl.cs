/*
 * Uses the same spawn, timer and diagonal motion as the blaster shell at a slower default speed,
 * but a "Wall" hit deactivates it instead of bouncing.
 */
using UnityEngine;

public class ShellControl : MonoBehaviour {

    Rigidbody2D rb;


    public Transform _posSpawn;

    public float _timeToDestroy = 2.9f;

    public float _speed = 10f;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();

    }
	
	void OnEnable()
    {
        transform.position = _posSpawn.position;
        transform.rotation = _posSpawn.transform.rotation;
        Invoke("DestrojObj",_timeToDestroy);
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
        // Velocity is rewritten every physics step, so collisions cannot change its heading.
        rb.velocity = transform.InverseTransformDirection(Vector2.one * _speed);
    }


    void DestrojObj()
    {
        this.gameObject.SetActive(false);
    }
}
