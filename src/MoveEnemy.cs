/*
 * Pulls an enemy toward the player through a spring joint. OnEnable snaps the dragger onto the
 * enemy head and connects the head's body, and each Update eases the dragger toward _playerPos.
 * Unity runs Awake before OnEnable, so springJoint is already set when OnEnable uses it.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class MoveEnemy : MonoBehaviour {

	public GameObject dragger;
	public Rigidbody2D HeadMoveRb;
	public bool forTouchScreen = false;
	SpringJoint2D springJoint;
	bool dragging;
	Camera _camera;
	GameObject _versusPlayer;
	public Transform _playerPos;
	Transform _posHead; 
	float _moveHorizontal;
	float _moveVertical;
	float distance;
	float _maxSpeed = 40f;

	void Awake(){
		springJoint = dragger.GetComponent<SpringJoint2D>();
		_camera = GetComponent<Camera>();
		_versusPlayer = GameObject.Find ("StickmanPlayer");
		_posHead = HeadMoveRb.GetComponent<Transform> ();
	}

	void OnEnable(){
		springJoint.transform.position = HeadMoveRb.transform.position;
		springJoint.connectedBody = HeadMoveRb;
	}


	void Update () {

		// The factor Time.deltaTime * 1.5 moves the dragger about 2.5% of the remaining gap per
		// frame at 60 fps.
		springJoint.transform.position = Vector3.Lerp (springJoint.transform.position, _playerPos.position, Time.deltaTime * 1.5f);
		dragging = true;

	}

	IEnumerator DraggingReset(){
		while (true) {
			yield return new WaitForSeconds (0.1f);
			dragging = false;
		}
	}
}
