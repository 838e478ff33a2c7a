/*
 * Caps a body's speed and spin on every physics step.
 */
using UnityEngine;

public class SpeedControl : MonoBehaviour {

    Rigidbody2D rb;

    float _maxSpeed = 10f;                     
    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody2D>();
    }
	
	void FixedUpdate ()
    {
        if (rb.velocity.magnitude > _maxSpeed)
        {
            // This keeps the direction but limits the length: (12,16), with magnitude 20, becomes
            // (6,8).
            rb.velocity = rb.velocity.normalized * _maxSpeed;
        }

        // Angular velocity is clamped to the range -50 to 50 degrees per second.
        if (rb.angularVelocity > 50f)
        {
            rb.angularVelocity = 50f;
        }
        else if (rb.angularVelocity < -50f)
        {
            rb.angularVelocity = -50f;
        }
	}
}
