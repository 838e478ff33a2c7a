/*
 * Puts the object back at _startPositionPart with _startRotationPart applied as Euler angles in
 * degrees, in world space.
 */
using UnityEngine;

public class ResetPositionAndRotation : MonoBehaviour 
{
    public Vector3 _startPositionPart;
    public Vector3 _startRotationPart;
	// Use this for initialization
	void Awake () {
	
	}
	
    public void ResetPart()
    {
        transform.position = _startPositionPart;
        transform.rotation = Quaternion.Euler(_startRotationPart.x, _startRotationPart.y, _startRotationPart.z);
    }

}
