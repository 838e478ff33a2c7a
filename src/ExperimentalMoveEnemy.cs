/*
 * Each frame sets the spring joint's anchor to _headPlayer's position in local space, measured
 * before moving, then moves onto _headPlayer and logs its coordinates.
 */
using UnityEngine;

public class ExperimentalMoveEnemy : MonoBehaviour 
{

    SpringJoint2D _sj;
    public Transform _headPlayer;


	void Awake () 
    {
        _sj = GetComponent<SpringJoint2D>();
	}

    void Update()
    {
        _sj.anchor = transform.InverseTransformPoint(_headPlayer.position);
        transform.position = _headPlayer.position;
        Debug.Log("_headPlayer.position.x - " + _headPlayer.position.x);
        Debug.Log("_headPlayer.position.y - " + _headPlayer.position.y);
    }
}
