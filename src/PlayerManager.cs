/*
 * Holds one player's health and its on-screen number, resets the body parts whenever the object is
 * enabled, and reports defeat to GameManager once health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
	public Text HealthUI;
	public bool _gameMode;
	public GameManager _gameManager;
	public Vector2 StartPosition;
	public string _namePlayer;
	public int PlayerHealth = 100;
	public ResetPlayers[] _allPartsPlayers;
	public SpriteRenderer[] _allSpriteRendererReset;
	// Use this for initialization
	void Awake ()
	{
		// Awake shows 100, but OnEnable runs afterwards and sets 150 through BackUpHealth.
		HealthUI.text = PlayerHealth.ToString();
	}
	void OnEnable(){
		BackUpHealth ();
		// _gameMode selects the in-game reset; otherwise the menu reset runs and the listed
		// renderers are whitened.
		if (_gameMode) {
			foreach (ResetPlayers rp in _allPartsPlayers) {
				rp.ResetPartInGames ();
			}
		} else {
			foreach (ResetPlayers rp in _allPartsPlayers) {
				rp.ResetPatrtInMenu ();
			}
			foreach (SpriteRenderer sr in _allSpriteRendererReset) {
				sr.color = Color.white;
			}
		}
	}
	public void DecrementHealthPlayer(int _crush){
		PlayerHealth -= _crush;
		HealthUI.text = PlayerHealth.ToString ();
		// Health has no lower clamp: at 10, a hit of 17 shows -7, then the object deactivates and
		// LossPlayer is called.
		if (PlayerHealth <= 0) {
			gameObject.SetActive (false);
			_gameManager.LossPlayer ();
		}
	}
	public void BackUpHealth(){
		PlayerHealth = 150;
		HealthUI.text = PlayerHealth.ToString ();
	}
	public void OnInsertGameMode(){
		_gameMode = !_gameMode;
	}
	public void SetModeSeconddPlayer(){
		_gameMode = false;
	}
}
