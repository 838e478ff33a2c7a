using UnityEngine;

public class CircularControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 1000 degrees per second around Z, whatever the frame rate.
		gameObject.transform.Rotate (new Vector3 (0, 0, 1000 * Time.deltaTime));
	}
}
