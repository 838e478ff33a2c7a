using UnityEngine;

public class BobbinaControl : MonoBehaviour {

	private float _time;

	public GameObject _zipper;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		// Every 7 seconds this re-enables the zipper, which is hidden when it hits a head.
		if (_time >= 7) {
			_zipper.SetActive(true);
			_time = 0;
		}
	}
}
