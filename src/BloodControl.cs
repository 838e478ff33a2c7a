using UnityEngine;

public class BloodControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
	}

	/// <summary>
	/// Hides the blood object. Nothing in this class calls it.
	/// </summary>
	void SetActiveBlood(){
		gameObject.SetActive (false);
	}
}
