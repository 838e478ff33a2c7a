using UnityEngine;

public class RevolverShoot : MonoBehaviour 
{
    float _time;
    public float _timeToShoot = 3f;

    public GameObject _shell;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Time keeps adding up while the shell is out. With a 3-second delay and the shell back at
        // 5 s, it fires again in the next frame.
        _time += Time.deltaTime;

        if (_time >= _timeToShoot && !_shell.activeInHierarchy)
        {
            _shell.SetActive(true);
            _time = 0;
        }
	}
}
