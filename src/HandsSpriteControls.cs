/*
 * Keeps list entries locked until a rewarded video is watched. On enable it reads a saved status
 * for the entry from PlayerPrefs. Entries below _borderForIndex and already unlocked entries stay
 * open. Otherwise it shows the lock and wires the yes button to start the video, whose finish
 * callback saves the unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandsSpriteControls : MonoBehaviour 
{
    int _status;
    [HideInInspector]
    public int _indexGroup;
    public int _borderForIndex = 2;
    SystemLanguage _sl;
    string _forSend;
    GameManager _gm;


    public string _rus;
    public string _eng;
    public int _index;

    //хардкод для костыля с существованием определённых элементов
    public GameObject _lockButtonParentPanel;
    public GameObject _lockButton;
    public string _setNameGroupIndexes;

    //первая группа родителей
    public GameObject _panelShowAd;
    public Button _yesButtonShowAd;
    public Text _forSetText;
    public GameObject _animAds;



    void Awake()
    {
        // Chooses the prompt text once. Any system language other than Russian gets _eng.
        _sl = Application.systemLanguage;
        if (_sl == SystemLanguage.Russian)
        {
            _forSend = _rus;
        }
        else
        {
            _forSend = _eng;
        }
    }


    void OnEnable()
    {
        // The key is the group name plus the index, so "G" and 3 give "G3". A key never saved
        // reads as 0, meaning locked.
        _status = PlayerPrefs.GetInt(_setNameGroupIndexes + _index, 0);
        
        if (_index < _borderForIndex)
        {
            _lockButton.SetActive(false);
            return;
        }
        
            else
            {
                if (_status > 0)
                {
                    _lockButton.SetActive(false);
                }
                else
                {
                    _forSetText.text = _forSend;
                    // Clearing first keeps repeated enables from stacking handlers on the shared
                    // button.
                    _yesButtonShowAd.onClick.RemoveAllListeners();
                    _yesButtonShowAd.onClick.AddListener(SendShowAd);
                    _lockButtonParentPanel.SetActive(true);
                    _lockButton.SetActive(true);
                }
            }
    }

    public void CanvasGroupResetStatus()
    {
    }

    public void SendShowAd()
    {
        AdsController.Instance().onVideoFinished = ShowAd;
        _animAds.SetActive(true);
        AdsController.Instance().TryToShowVideoBanner();
    }


    public void ShowAd()
    {
        _status = 1;
        PlayerPrefs.SetInt(_setNameGroupIndexes + _index, _status);
        _lockButton.SetActive(false);
    }
}
