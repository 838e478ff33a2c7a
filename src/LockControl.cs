/*
 * Keeps the Next button disabled while any lock icon is shown. Showing an icon disables the
 * button, and hiding one re-enables it only when no icon is still active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockControl : MonoBehaviour
{
    public GameObject[] _allBlocksIcon;
    public Button _buttonNext;
    void Awake()
    {
        
    }

    public void SetActiveLock(int index)
    {
        _allBlocksIcon[index].SetActive(true);
        _buttonNext.interactable = false;
    }

    public void DeactivateLock(int index)
    {
        _allBlocksIcon[index].SetActive(false);
        foreach (var x in _allBlocksIcon)
        {
            if (x.activeInHierarchy)
            {
                _buttonNext.interactable = false;
                return;
            }
        }

        _buttonNext.interactable = true;
    }
}
