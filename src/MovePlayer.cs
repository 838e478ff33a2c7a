/*
 * Drags player one's head with a spring joint while the mouse button is held or, with
 * forTouchScreen, while any touch is down. On the first dragging frame the anchors are set to the
 * head's current position and the head's body is connected. Releasing input disconnects the body
 * and clears dragging, so the next press sets the anchors again.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MovePlayer : MonoBehaviour {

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
			// Axis values of 1 and -0.5 give a target of (60, -35). At 60 fps the factor 0.3 *
			// deltaTime covers 0.5% of the gap per frame.
			Vector3 pos = new Vector2(CrossPlatformInputManager.GetAxis ("Horizontal") * 60f, CrossPlatformInputManager.GetAxis ("Vertical") * 70f);
			springJoint.transform.position = Vector3.Lerp (springJoint.transform.position, pos, Time.deltaTime * 0.3f);

			if (!dragging) {
				springJoint.anchor = springJoint.transform.InverseTransformPoint (_posHead.position);
				springJoint.connectedAnchor = _posHead.transform.InverseTransformPoint (_posHead.position);
				springJoint.connectedBody = HeadMoveRb;
				// With this low limit the joint breaks easily, and Unity then destroys it. The
				// checks on springJoint guard against that.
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
