/*
 * Runs the wave loop and the pause, menu and player-mode switches. Awake finds the camera rig,
 * main camera and wave texts by object name. Initialize activates a random number of enemies for
 * the current _level and registers them with the camera. RemoveConcreteEnemies counts them down
 * and schedules the next wave, and LossPlayer tears the wave down. Pausing and resuming share one
 * pattern: the rigidbodies switch between Static and Dynamic, the camera control is toggled,
 * _pauseGame is set, and the culling mask narrows to layer 5 or opens to all layers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {

	private SystemLanguage _sl;



	CameraControl _cameraControl;
	Transform _transformCameraControl;
	Camera _cam;
	Text _waveUi;
	Text _winText;
	/// <summary>
	/// Public and static. Whenever it is below 1, Update slows time to half speed until the scaled
	/// deltaTime brings it back to 1.
	/// </summary>
	public static float _time;




	// Префаб кровищи
	public GameObject Blood;



	public int _level;
	public int _randNumb;

	public GameObject[] _enemiesObjects;
	public Transform[] _enemiesTransform;
	public MoveEnemy[] _enemiesDraggerControl;

	public GameObject _playerObj;
	public GameObject _playerObj2;

	public Transform _playerTwoTransform;
	public PlayerManager _pm;
	public GameObject _lossMenu;


	public bool _firstPlayerMode;
	public bool _twoPlayerMode;
	public GameObject _mainMenu;






	public Image _stick1;
	public Image _stick2;
	public Image _stick3;
	public Image _stick4;
	public Text _winTextTwoPlayerMode;

	public GameObject[] _healthUi;
	public GameObject[] _resetWeapons;
	public GameObject[] _resetWeaponsPlayer2;
	public GameObject[] _resetColors;
	public GameObject[] _resetColorsPlayer2;
	public GameObject _animAds;

	public string _moreGames;
	public string _privacyPolicy;

	public Rigidbody2D[] _playerRbMassiv;
	public CameraControl _camCon;

	public int _counterLock;
	public int _counterRestart;

	void Awake()
	{
		_firstPlayerMode =false;
		_twoPlayerMode = false;
		_time = 1;
		// GameObject.Find matches the exact object name and returns null when nothing matches, so
		// the GetComponent calls here need CameraRig, Main Camera, CountWave and WinText to exist
		// under those names.
		_cameraControl = GameObject.Find ("CameraRig").GetComponent<CameraControl> ();
		_transformCameraControl = GameObject.Find ("CameraRig").GetComponent<Transform> ();
		_cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		_level = 1;
		_waveUi = GameObject.Find ("CountWave").GetComponent<Text>();
		_winText = GameObject.Find ("WinText").GetComponent<Text>();


	}


	void Start(){
		_sl = Application.systemLanguage;
	}
		void Update(){
			// Time.deltaTime is scaled, so at timeScale 0.5 _time climbs at half the real rate.
			_time += Time.deltaTime;
		if (_pauseGame == false) {
			if (_time < 1) {
				Time.timeScale = 0.5f;
			} else {
				Time.timeScale = 1;
			}
		}
		}



	/// <summary>
	/// Read by Update above. It starts true, so Update leaves Time.timeScale alone until a mode
	/// method, ResumeGame or ShowAd clears it.
	/// </summary>
	bool _pauseGame = true;

	public void Initialize(){
		if (_playerObj.activeInHierarchy == false) {
			_playerObj.SetActive (true);
		}

		_winText.enabled = false;

		if (_sl == SystemLanguage.Russian) {
			_waveUi.text = "В о л н а  " + _level;
		} else {
			_waveUi.text = "W a v e  " + _level;
		}

			// _randNumb holds the index of the last enemy, not a count. Below level 10,
			// Random.Range(0, 3) gives 0 to 2, which activates 1 to 3 enemies. From level 10,
			// Range(2, 5) gives 2 to 4, which activates 3 to 5 enemies, so the three enemy arrays
			// need at least five entries.
			if (_level < 10) {
		_randNumb = UnityEngine.Random.Range (0, 3);
				for (int i = 0; i <= _randNumb; i++) {
					_enemiesObjects [i].SetActive(true);
					_enemiesDraggerControl [i].enabled = true;
					_cameraControl.AddEnemyTransform (_enemiesTransform [i]);
				}
		}else if(_level >= 10){
			_randNumb = UnityEngine.Random.Range (2, 5);
			for (int i = 0; i <= _randNumb; i++) {
				_enemiesObjects [i].SetActive(true);
				_enemiesDraggerControl [i].enabled = true;
				_cameraControl.AddEnemyTransform (_enemiesTransform [i]);
			}
			}

	}

		public void InitTwoPlayersGame(){
		if (_playerObj.activeInHierarchy == false) {
			_playerObj.SetActive (true);
		}
		if (_playerObj2.activeInHierarchy == false) {
			_playerObj2.SetActive (true);
		}


			_waveUi.enabled = false;

			// Player two is added as a camera target only while the camera tracks at most one
			// target, so a second call finds two targets and adds nothing.
			if (_cameraControl.m_Targets.Count <=1) {
					_cameraControl.AddEnemyTransform (_playerTwoTransform);
			}
	}

	/// <summary>
	/// Each call drops one enemy from the camera and lowers _randNumb. The wave ends on the call
	/// that takes it below 0: with _randNumb 2, the third removal gives -1. That call restores
	/// health, shows the win text and schedules Initialize two seconds later, by which time _level
	/// has already been raised.
	/// </summary>
	public void RemoveConcreteEnemies(int index){

			_cameraControl.DeleteEnemyTransform (_enemiesTransform [index]);
			_randNumb--;
			if (_randNumb < 0) {
				_pm.BackUpHealth();
				_winText.enabled = true;
		 	 	// Invoke finds the method by its name string, so the string must match Initialize.
		 	 	Invoke ("Initialize", 2);
				_level++;
			}

	}


	public void LossPlayer(){
		// Only active enemies are disabled and removed from the camera, so inactive slots are
		// skipped.
		for (int i = 0; i < _enemiesObjects.Length; i++) {
			if (_enemiesObjects [i].activeInHierarchy) {
				_enemiesObjects [i].SetActive (false);
				_enemiesDraggerControl [i].enabled = false;
				_cameraControl.DeleteEnemyTransform (_enemiesTransform [i]);
			}
		}

		if (_twoPlayerMode) {
			// In two-player mode the winner is whichever player object is still active.
			if (_playerObj.activeInHierarchy) {
				_winTextTwoPlayerMode.text = "Player 1 W IN!";
			} else {
				_winTextTwoPlayerMode.text = "Player 2 W IN!";
			}
			_winTextTwoPlayerMode.enabled = true;
			Invoke ("ContinueMenuAfterLossTwoPlayers", 2f);
		} else {
			PauseGame ();
			_stick1.enabled = false;
			_stick2.enabled = false;
			_lossMenu.SetActive (true);
		}
	}
		
	public void PauseGame(){
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Static;
		}
		_camCon.enabled = false;
		_pauseGame = true;
		// 1 << 5 is 32, so the camera draws only layer 5; the -1 used elsewhere sets every bit and
		// draws all layers.
		_cam.cullingMask = 1 << 5;
	}
	public void ResumeGame(){
		Time.timeScale = 1;
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Dynamic;
		}
		_camCon.enabled = true;
		
		_pauseGame = false;
		_stick1.enabled = true;
		_stick2.enabled = true;
		_cam.cullingMask = -1;

		// Every second resume shows a large banner: the counter goes 1, then 2, resets to 0 and
		// calls IntersitialBanner.
		_counterRestart++;
		if (_counterRestart == 2) {
			_counterRestart = 0;
			IntersitialBanner ();
		}

		// Initialize spawns a new wave at the current _level.
		Initialize ();
	}

	/// <summary>
	/// Uses the same unpause steps as ResumeGame but leaves the sticks alone and does not count
	/// toward the banner.
	/// </summary>
	public void ShowAd(){
		Time.timeScale = 1;
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Dynamic;
		}
		_camCon.enabled = true;

		_pauseGame = false;
		_cam.cullingMask = -1;


		Initialize ();
	}

		/// <summary>
		/// Deactivates active enemies as LossPlayer does, resets both players' modes and hides
		/// them, recentres the camera rig, hides all four sticks and puts _level back to 1.
		/// </summary>
		public void DisableAllEnemies(){
			for (int i = 0; i < _enemiesObjects.Length; i++) {
				if (_enemiesObjects [i].activeInHierarchy) {
					_enemiesObjects [i].SetActive (false);
					_enemiesDraggerControl [i].enabled = false;
					_cameraControl.DeleteEnemyTransform (_enemiesTransform [i]);
				}
			}
			_playerObj.GetComponent<PlayerManager>().OnInsertGameMode();
			_playerObj2.GetComponent<PlayerManager>().SetModeSeconddPlayer();
			_playerObj.SetActive (false);
			_playerObj2.SetActive(false);
			_transformCameraControl.position = new Vector3 (0f, 0f, 0f);
			_stick1.enabled = false;
			_stick2.enabled = false;
			_stick3.enabled = false;
			_stick4.enabled = false;
			_level = 1;
		}

	public void FirstPlayerModeInstall(){
		_firstPlayerMode =true;
		_twoPlayerMode = false;
	}

	public void TwoPlayerModeInstall(){
		_firstPlayerMode =false;
		_twoPlayerMode = true;
	}

	public void FirstPlayerMode(){
			_cam.cullingMask = -1;
			foreach (Rigidbody2D rb in _playerRbMassiv) {
				rb.bodyType = RigidbodyType2D.Dynamic;
			}
			_camCon.enabled = true;
			_pauseGame = false;

			_playerObj.GetComponent<PlayerManager>().OnInsertGameMode();
			_playerObj.SetActive (true);
			FirstPlayerModeInstall ();
	}

	/// <summary>
	/// _twoPlayerMode is not set here, so LossPlayer's two-player branch depends on
	/// TwoPlayerModeInstall having been called.
	/// </summary>
	public void TwoPlayerMode(){
		_cam.cullingMask = -1;
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Dynamic;
		}
		_camCon.enabled = true;
		_pauseGame = false;

		_playerObj.GetComponent<PlayerManager>().OnInsertGameMode();
		_playerObj.SetActive(true);
		_playerObj2.GetComponent<PlayerManager>().OnInsertGameMode();
		_playerObj2.SetActive(true);
	}

	/// <summary>
	/// Pauses as PauseGame does and resets _level to 1. Unlike the two-player version, it does not
	/// activate _mainMenu or reset the health icons.
	/// </summary>
	public void ContinueMenuAfterLoss(){
		_cam.cullingMask = 1 << 5;
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Static;
		}
		_camCon.enabled = false;
		_playerObj.GetComponent<PlayerManager>().OnInsertGameMode();
		_pauseGame = true;
		_playerObj.SetActive (false);
		_playerObj2.SetActive(false);
		_transformCameraControl.position = new Vector3 (0f, 0f, 0f);
		_stick1.enabled = false;
		_stick2.enabled = false;
		_stick3.enabled = false;
		_stick4.enabled = false;
		_level = 1;
	}

	public void ContinueMenuAfterLossTwoPlayers(){
		_cam.cullingMask = 1 << 5;
		foreach (Rigidbody2D rb in _playerRbMassiv) {
			rb.bodyType = RigidbodyType2D.Static;
		}
		_camCon.enabled = false;
		_playerObj.GetComponent<PlayerManager>().OnInsertGameMode();
		_playerObj2.GetComponent<PlayerManager>().OnInsertGameMode();
		_pauseGame = true;
		_mainMenu.SetActive (true);
		_winTextTwoPlayerMode.enabled = false;
		_stick1.enabled = false;
		_stick2.enabled = false;
		_stick3.enabled = false;
		_stick4.enabled = false;
		_playerObj.SetActive(false);
		_playerObj2.SetActive(false);
		_transformCameraControl.position = new Vector3 (0f, 0f, 0f);
		ResetHealthUi ();
	}
	public void ResetHealthUi(){
		foreach (GameObject obj in _healthUi) {
			obj.SetActive (false);
		}
	}

	public void InsertLayerPlayersShowMenu(){
		// Bits 5, 8 and 10 give 32 | 256 | 1024 = 1312, so the camera draws those three layers
		// only.
		_cam.cullingMask = (1 << 5) | (1 << 8) | (1 << 10);
		_cam.orthographicSize = 10;
	}
	public void InsertLayerPlayersDontShowMenu(){
		_cam.cullingMask = 1 << 5;
		_playerObj.SetActive (false);
	}


	/// <summary>
	/// Shows player one for the menu and hides every object in _resetWeapons.
	/// </summary>
	public void InstallPositionOnePlayersMenu(){
		_playerObj.SetActive(true);
		_playerObj2.SetActive (false);
		foreach (GameObject obj in _resetWeapons) {
			obj.SetActive (false);
		}
	}

	public void InstallPositionTwoPlayersMenu(){
		_playerObj.SetActive(false);
		_playerObj2.SetActive (true);
		foreach (GameObject obj in _resetWeaponsPlayer2) {
			obj.SetActive (false);
		}
	}

	public void MoreGames(){
		Application.OpenURL (_moreGames);
	}

	public void PrivacyPolicy(){
		Application.OpenURL (_privacyPolicy);
	}

	public void IntersitialBanner(){
		AdsController.Instance ().TryToShowLargeBanner ();
	}

}
