using UnityEngine;

public class ControlPosSliderOne : MonoBehaviour {

	private GameManager gm;
	private RectTransform rt;

	// Use this for initialization
	void Start () {
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		rt = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		// This is checked every frame, so the slider follows a mode change at once. The z of 90 is
		// dropped because anchoredPosition is a Vector2.
		if (gm._firstPlayerMode) {
			rt.anchoredPosition = new Vector3(-28,-22,90);
		} else {
			rt.anchoredPosition = new Vector3(-28,-225,90);
		}
	}
}
