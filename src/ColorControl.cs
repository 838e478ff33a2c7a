/*
 * Drives a character selection screen. Stepping methods move one of two indices with wraparound.
 * Each step then applies the matching sprite set to the shared hand, head and body renderers and
 * writes the set's label into _uiTextColors. Player one's choice is _index: it also switches on
 * exactly one object in _allSpriteWeaponsInScene and is applied by SelectColor. Player two's
 * choice is _enum, applied by InsertColorTwoStickman. Both paths write into the same _srForGet
 * renderers, so whichever method ran last decides what they show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorControl : MonoBehaviour {

	public DopHeadPlayer _headPlayer1;
	public DopBodyPlayer[] _bodyPlayer1;
	public SpriteRenderer[] _allPartsStickman1;
	public HeadPlayerAction _headPlayer2;
	public BodyPlayerAction[] _bodyPlayer2;
	public SpriteRenderer[] _allPartsStickman2;
	public GameObject _lockButton;
	public Button _startButtton;
	public Text _uiTextColors;
	private string[] _allColors;
	private SystemLanguage _sl;
	public GameObject _animAds;
	public SpriteRenderer[] _srForGetHands;
	public SpriteRenderer _srForGetHead;
	public SpriteRenderer[] _srForGetAllParts;
	public Sprite _handsC3Po;
	public Sprite _headC3PO;
	public Sprite _allPartsC3Po;
	public Sprite _handsChubakka;
	public Sprite _headChubakka;
	public Sprite _allPartsChubakka;
	public Sprite _handsWhiteShturm;
	public Sprite _headWhiteShturm;
	public Sprite _allPartsWhiteShturm;
	public Sprite _handsYoda;
	public Sprite _headYoda;
	public Sprite _allPartsYoda;
	public Sprite _handsDartWeaider;
	public Sprite _headDartWeaider;
	public Sprite _allPartsDartWeaider;
	private int _index;
	public GameObject[] _allSpriteWeaponsInScene;
	/// <summary>
	/// Player two's selection starts at -1, which is the first sprite set, and ranges from -1 to
	/// _upBorder - 1.
	/// </summary>
	private int _enum = - 1;
	[SerializeField]
	private int _upBorder;
	private int _lockElementsIndex1;
	public int _indexLock;


	// Use this for initialization
	void OnEnable () {
		// Resets the tint on every shared preview renderer so a color left from earlier use does
		// not carry over when the object is enabled again.
		foreach (SpriteRenderer sr in _srForGetHands) {
			sr.color = Color.white;
		}
		foreach (SpriteRenderer sr in _srForGetAllParts) {
			sr.color = Color.white;
		}
		_srForGetHead.color = Color.white;
	}
	void Start () {
		_sl = Application.systemLanguage;
		_index = 0;
		// Only element 0 is switched on here; the others keep whatever active state they had until
		// the first increment or decrement toggles all of them.
		_allSpriteWeaponsInScene [_index].SetActive (true);

	}

	public void IncrementColorOneStickman(){
		_index++;

		// Wraps past the end: with five entries, 4 becomes 5 and then 0.
		if (_index >= _allSpriteWeaponsInScene.Length) {
			_index = 0;
		}

		// Activates only the entry at _index and deactivates every other one, so exactly one stays
		// visible.
		for (int i = 0; i < _allSpriteWeaponsInScene.Length; i++) {
			if (_index == i) {
				_allSpriteWeaponsInScene [i].SetActive (true);
			} else {
				_allSpriteWeaponsInScene [i].SetActive (false);
			}
		}

		SelectColor ();
	}
	public void DecrementColorOneStickman(){
		_index--;

		 // Wraps below zero to the last entry: with five entries, 0 becomes -1 and then 4.
		 if (_index < 0) {
			_index = _allSpriteWeaponsInScene.Length - 1;
		}

		for (int i = 0; i < _allSpriteWeaponsInScene.Length; i++) {
			if (_index == i) {
				_allSpriteWeaponsInScene [i].SetActive (true);
			} else {
				_allSpriteWeaponsInScene [i].SetActive (false);
			}
		}

		SelectColor ();
	}
	public void IncrementColorTwoStickman(){

		_enum++;
		// Wraps to -1, not 0, because -1 is the first set: with _upBorder 4, 3 becomes 4 and then
		// -1.
		if (_enum >= _upBorder) {
			_enum = -1;
		}

		InsertColorTwoStickman ();
	}
	public void DecrementColorTwoStickman(){

		_enum--;
		// Going below -1 wraps to the top: with _upBorder 4, -1 becomes -2 and then 3.
		if (_enum < -1) {
			_enum = _upBorder - 1;
		}
			
		InsertColorTwoStickman ();
	}

	public void InsertColorTwoStickman(){
		// Maps -1 to 3 onto the five sprite sets, one lower than SelectColor's 0 to 4, so _enum -1
		// and _index 0 show the same set. A value with no case leaves sprites and label unchanged.
		// Each case first sets player two's head base color to white, the color its hit flash
		// fades back to.
		switch (_enum) {
		case -1:
			_headPlayer2._colorStickmanPart = Color.white;
			_headPlayer2.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsC3Po;
			}
			_srForGetHead.sprite = _headC3PO;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsC3Po;
			}
			_uiTextColors.text = "C3Po";
			break;
		case 0:
			_headPlayer2._colorStickmanPart = Color.white;
			_headPlayer2.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsChubakka;
			}
			_srForGetHead.sprite = _headChubakka;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsChubakka;
			}

			_uiTextColors.text = "Chubakka";
			break;
		case 1:
			_headPlayer2._colorStickmanPart = Color.white;
			_headPlayer2.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsWhiteShturm;
			}
			_srForGetHead.sprite = _headWhiteShturm;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsWhiteShturm;
			}

			_uiTextColors.text = "Soldier";
			break;
		case 2:
			_headPlayer2._colorStickmanPart = Color.white;
			_headPlayer2.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsYoda;
			}
			_srForGetHead.sprite = _headYoda;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsYoda;
			}

			_uiTextColors.text = "Yoda";
			break;
		case 3:
			_headPlayer2._colorStickmanPart = Color.white;
			_headPlayer2.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsDartWeaider;
			}
			_srForGetHead.sprite = _headDartWeaider;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsDartWeaider;
			}

			_uiTextColors.text = "Weider";
			break;
		}	
	}

	void SelectColor(){
		// Same layout as InsertColorTwoStickman, but indexed 0 to 4 and resetting player one's
		// head color instead of player two's.
		switch (_index) {
		case 0:
			_headPlayer1._colorStickmanPart = Color.white;
			_headPlayer1.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsC3Po;
			}
			_srForGetHead.sprite = _headC3PO;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsC3Po;
			}
			_uiTextColors.text = "C3Po";
			break;
		case 1:
			_headPlayer1._colorStickmanPart = Color.white;
			_headPlayer1.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsChubakka;
			}
			_srForGetHead.sprite = _headChubakka;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsChubakka;
			}
			_uiTextColors.text = "Chubakka";
			break;
		case 2:
			_headPlayer1._colorStickmanPart = Color.white;
			_headPlayer1.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsWhiteShturm;
			}
			_srForGetHead.sprite = _headWhiteShturm;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsWhiteShturm;
			}
			_uiTextColors.text = "Soldier";
			break;
		case 3:
			_headPlayer1._colorStickmanPart = Color.white;
			_headPlayer1.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsYoda;
			}
			_srForGetHead.sprite = _headYoda;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsYoda;
			}
			_uiTextColors.text = "Yoda";
			break;
		case 4:
			_headPlayer1._colorStickmanPart = Color.white;
			_headPlayer1.InsertSpriteRenderer (Color.white);

			foreach(SpriteRenderer sr in _srForGetHands){
				sr.sprite = _handsDartWeaider;
			}
			_srForGetHead.sprite = _headDartWeaider;
			foreach(SpriteRenderer sr in _srForGetAllParts){
				sr.sprite = _allPartsDartWeaider;
			}
			_uiTextColors.text = "Weider";
			break;
		}
	}
	public void UserWatchAdFinish(){
		// The callback is assigned before the video is requested so it is already in place when
		// playback finishes; _animAds is switched on in between.
		AdsController.Instance().onVideoFinished = ShowAd;
		_animAds.SetActive(true);
		AdsController.Instance().TryToShowVideoBanner();
	}
	public void ShowAd(){
	}
}
