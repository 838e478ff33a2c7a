using UnityEngine;
using UnityEngine.UI;

public class KickUiText : MonoBehaviour {

	Animator anim;
	Text _textKickl;
	RectTransform rt;

	void Awake(){
		anim = GetComponent<Animator> ();
		_textKickl = GetComponent<Text> ();
		rt = GetComponent<RectTransform> ();

	}


		public void ShowKickText(string _text, Vector2 _pos){
		// Turning the Animator off and on resets it, so the clip starts over on every call.
		anim.enabled = false;
		Vector2 newPos = transform.TransformPoint(_pos);
		rt.anchoredPosition = newPos;
		_textKickl.text = _text;
		_textKickl.enabled = true;
		anim.enabled = true;
		anim.Play ("UIKickText", 0);
		// A call made within a second of an earlier one drops the earlier timer, so the new text
		// shows its full second.
		CancelInvoke ("DisableAgain");
		Invoke ("DisableAgain", 1);
		}

	void DisableAgain(){
		_textKickl.enabled = false;
		anim.enabled = false;
	}

}
