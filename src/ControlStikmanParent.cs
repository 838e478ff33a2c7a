using UnityEngine;

public class ControlStikmanParent : MonoBehaviour {

	/// <summary>
	/// Tags of the other player's weapons, filled in from the Inspector.
	/// </summary>
	public string[] _namesTagsWeaponsOtherPlayer;

	// Use this for initialization
	void Start () {
		
	}
	

}
