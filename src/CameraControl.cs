using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the camera rig on the mean position of the targets that are active: the player's head,
/// and the heads of the enemies or of player two that GameManager adds.
/// </summary>
public class CameraControl : MonoBehaviour {

	public List<Transform> m_Targets = new List<Transform> ();

	void Update () {
		Vector3 sum = Vector3.zero;
		int count = 0;
		foreach (Transform target in m_Targets) {
			if (target.gameObject.activeInHierarchy) {
				sum += target.position;
				count++;
			}
		}
		if (count > 0) {
			transform.position = sum / count;
		}
	}

	public void AddEnemyTransform(Transform target){
		m_Targets.Add (target);
	}

	public void DeleteEnemyTransform(Transform target){
		m_Targets.Remove (target);
	}
}
