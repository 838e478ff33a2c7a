/*
 * Sets the Text on this object once in Start: _rus for Russian systems, _eng for every other
 * language.
 */
using UnityEngine.UI;
using UnityEngine;

public class localization : MonoBehaviour {
	private SystemLanguage _sl;
	private Text _text;
	public string _rus;
	public string _eng;

	void Start () {
		_text = GetComponent<Text> ();
        _sl = Application.systemLanguage;
		if (_sl == SystemLanguage.Russian) {
			_text.text = _rus;
		} else {
			_text.text = _eng;
		}
		}
	
}
