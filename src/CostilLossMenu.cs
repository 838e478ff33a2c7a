/*
 * Hides _textWin each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostilLossMenu : MonoBehaviour {

	public Text _textWin;

	void OnEnable(){
		_textWin.enabled = false;
	}
}
