/*
 * Moves a pooled projectile that resets to its spawn transform on each enable, deactivates itself
 * after a timer, and reverses its diagonal travel whenever it hits a collider tagged "Wall".
 */
using UnityEngine;

public class ShelBlasterControl : MonoBehaviour {
    
    Rigidbody2D rb;

    public Transform _posSpawn;

    bool _direction;

    public float _timeToDestroy = 3.9f;

    public float _speed = 15f;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
    }

    void OnEnable()
    {
        transform.position = _posSpawn.position;
        transform.rotation = _posSpawn.transform.rotation;
        _direction = false;
        // This is scheduled on every enable, so each reuse from the pool gets a fresh lifetime.
        Invoke("DestrojObj",_timeToDestroy);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Wall")
        {
            _direction = !_direction;
        }
    }

    void FixedUpdate()
    {
        if (_direction)
        {
            // With a speed of 15 this is (15,15), about 21.2 units per second, before the
            // transform's rotation is applied.
            rb.velocity = transform.InverseTransformDirection(Vector2.one * _speed);
        }
        else
        {
            rb.velocity = transform.InverseTransformDirection(-Vector2.one * _speed);
        }

    }

    void DestrojObj()
    {
        this.gameObject.SetActive(false);
    }

}
