/*
 * Each time the object is enabled, hides every pick and then shows one at random from the first
 * three.
 */
using UnityEngine;

public class PicksControl : MonoBehaviour {
	public GameObject[] _picksObjects;

	void OnEnable(){
		foreach (GameObject pick in _picksObjects) {
			pick.SetActive (false);
		}
		int rand = Random.Range (0, 3);
		_picksObjects [rand].SetActive (true);
	}

}
