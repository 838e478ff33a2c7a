/*
 * Cycles a selection through two arrays that are indexed together: the preview at _index in
 * _allSpriteWeaponsInScene is shown while the rest are hidden, and the object at the same index in
 * _objectsInGameScreen becomes _currentWeapon and is activated. Start picks index 0 unless isTrap
 * is set, in which case it only draws one random index into the four lock fields.
 * UserWatchAdFinish assigns ShowAd as the ad controller's onVideoFinished handler, and ShowAd
 * passes _indexLock to _lc.DeactivateLock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlIndexShop : MonoBehaviour {

	private SystemLanguage _sl;
	public LockControl _lc;
	public int _indexLock;


	public int IndexPartsStickman;
	public int UpBorderNumber = 8;
	public int DownBorderNumber = -1;
	public GameObject[] PartsStickmans;
	public Text _textName;
	public GameObject _lockButton;
	public Button _startButtton;
	public bool isTrap;
	public GameObject _animAds;
	int _lockElementsIndex1;
	int _lockElementsIndex2;
	int _lockElementsIndex3;
	int _lockElementsIndex4;
	int _index;
	[HideInInspector]
	public GameObject _currentWeapon;


	public GameObject[] _allSpriteWeaponsInScene;
	public GameObject[] _objectsInGameScreen;

	void Start () {
		
		_sl = Application.systemLanguage;
		// IndexPartsStickman starts at the lower border, which is -1 unless the Inspector changes
		// it.
		IndexPartsStickman = DownBorderNumber;

		// The non-trap branch shows slot 0 in both arrays, so _objectsInGameScreen must be at
		// least as long as _allSpriteWeaponsInScene for the stepping methods below.
		if (!isTrap) {
			_index = 0;
			_allSpriteWeaponsInScene [_index].SetActive (true);
			_currentWeapon = _objectsInGameScreen [_index];
			_currentWeapon.SetActive (true);
		} else { 
			// Integer Random.Range excludes its upper bound, so the result is a valid
			// PartsStickmans index, and all four lock indices get that same value.
			_lockElementsIndex1 = Random.Range (0, PartsStickmans.Length);
			_lockElementsIndex2 = _lockElementsIndex1;
			_lockElementsIndex3 = _lockElementsIndex1;
			_lockElementsIndex4 = _lockElementsIndex1;
		}
	}

	public void IncrementIndex(){
		_index++;
		// Stepping past the end wraps: with three previews, _index 2 becomes 3 and then 0.
		if (_index >= _allSpriteWeaponsInScene.Length) {
			_index = 0;
		}
		// After this loop exactly one preview is active, the one at _index.
		for (int i = 0; i < _allSpriteWeaponsInScene.Length; i++) {
			if (_index == i) {
				_allSpriteWeaponsInScene [i].SetActive (true);
			} else {
				_allSpriteWeaponsInScene [i].SetActive (false);
			}
		}
		
		// The old on-screen object is hidden before _currentWeapon is replaced, so only one stays
		// visible.
		_currentWeapon.SetActive (false);
		_currentWeapon = _objectsInGameScreen[_index];
		_currentWeapon.SetActive (true);
	}

	public void DecrementIndex(){
		_index --;
		// Stepping back from 0 wraps to the last slot, Length - 1, which is 2 for three previews.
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

		_currentWeapon.SetActive (false);
		_currentWeapon = _objectsInGameScreen[_index];
		_currentWeapon.SetActive (true);

	}

	/// <summary>
	/// Runs the same wrap-and-show steps as IncrementIndex on the same shared _index.
	/// </summary>
	public void IncrementIndexTypes(){
		_index++;
		if (_index >= _allSpriteWeaponsInScene.Length) {
			_index = 0;
		}
		for (int i = 0; i < _allSpriteWeaponsInScene.Length; i++) {
			if (_index == i) {
				_allSpriteWeaponsInScene [i].SetActive (true);
			} else {
				_allSpriteWeaponsInScene [i].SetActive (false);
			}
		}

		_currentWeapon.SetActive (false);
		_currentWeapon = _objectsInGameScreen[_index];
		_currentWeapon.SetActive (true);
		}

	/// <summary>
	/// Runs the same steps as DecrementIndex on the same shared _index.
	/// </summary>
	public void DecrementIndexTypes(){
		_index --;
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

		_currentWeapon.SetActive (false);
		_currentWeapon = _objectsInGameScreen[_index];
		_currentWeapon.SetActive (true);
	}
		


	public void UserWatchAdFinish(){
		
			// The handler is attached before the video is requested, and _animAds is shown while
			// the request runs.
			AdsController.Instance().onVideoFinished = ShowAd;
			_animAds.SetActive (true);
			AdsController.Instance ().TryToShowVideoBanner ();

	}

	public void ShowAd(){
		_lc.DeactivateLock (_indexLock);
	}
}
