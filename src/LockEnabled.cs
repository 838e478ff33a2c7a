/*
 * Each enabled instance adds one to GameManager._counterLock and disables the play button. On
 * disable it subtracts one, floors the count at zero, and re-enables the button once the count
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockEnabled : MonoBehaviour 
{
    GameManager _gm;
    public Button _playButton;

    void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _gm._counterLock++;
        _playButton.interactable = false;
    }

    void OnDisable()
    {
        _gm._counterLock--;

        _gm._counterLock = Mathf.Clamp(_gm._counterLock, 0, _gm._counterLock);

        if (_gm._counterLock == 0)
        {
            _playButton.interactable = true;
        }
    }
}
