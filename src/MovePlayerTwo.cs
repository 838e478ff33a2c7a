/*
 * Uses the same spring-joint dragging as player one but reads the Horizontal2 and Vertical2 axes,
 * so player two's target comes from its own input pair. It gates on the same press condition, the
 * mouse button or any touch.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MovePlayerTwo : MonoBehaviour {

	public GameObject dragger;
	public Rigidbody2D HeadMoveRb;
	public bool forTouchScreen = false;
	SpringJoint2D springJoint;
	bool dragging;
	Camera _camera;
	Transform _posHead; 
	float _maxSpeed = 40f;

	void Start () {
		springJoint = dragger.GetComponent<SpringJoint2D>();
		_camera = GetComponent<Camera>();
		_posHead = HeadMoveRb.GetComponent<Transform> ();
	}


	void Update () {
		if (springJoint && (forTouchScreen ? Input.touchCount > 0 : Input.GetMouseButton (0))) {
			// Axis values of -1 and 1 give a target of (-60, 70), and the dragger eases toward it
			// at the same 0.3 * deltaTime rate.
			Vector3 pos = new Vector2(CrossPlatformInputManager.GetAxis ("Horizontal2") * 60f, CrossPlatformInputManager.GetAxis ("Vertical2") * 70f);
			springJoint.transform.position = Vector3.Lerp (springJoint.transform.position, pos, Time.deltaTime * 0.3f);

			if (!dragging) {
				springJoint.anchor = springJoint.transform.InverseTransformPoint (_posHead.position);
				springJoint.connectedAnchor = _posHead.transform.InverseTransformPoint (_posHead.position);
				springJoint.connectedBody = HeadMoveRb;
				// The joint breaks above torque 1 and is destroyed; the null checks on springJoint
				// cover that.
				springJoint.breakTorque = 1;
				dragging = true;
			}
		} else {

			if (springJoint) {
				springJoint.connectedBody = null;
			}
			dragging = false;
		}
	}
}
