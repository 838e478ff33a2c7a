/*
 * Restores a part from stored Inspector values. ResetPartInGames uses the in-game start position
 * and ResetPatrtInMenu the menu position, and both apply the same Euler rotation in degrees.
 */
using UnityEngine;

public class ResetPlayers : MonoBehaviour 
{
    public Vector3 _startPositionPart;
    public Vector3 _selectPositionPartInMenu;
    public Vector3 _startRotationPart;

	// Use this for initialization
	void Awake () 
    {
	}

    public void ResetPartInGames()
    {
        transform.position = _startPositionPart;
        transform.rotation = Quaternion.Euler(_startRotationPart.x, _startRotationPart.y, _startRotationPart.z);
    }

    public void ResetPatrtInMenu()
    {
        transform.position = _selectPositionPartInMenu;
        transform.rotation = Quaternion.Euler(_startRotationPart.x, _startRotationPart.y, _startRotationPart.z);
    }
}
