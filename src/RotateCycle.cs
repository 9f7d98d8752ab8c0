using UnityEngine;

/// <summary>
/// Spins the object about z by one degree per frame, so the speed depends on frame rate.
/// </summary>
public class RotateCycle : MonoBehaviour {

	Vector3 rotate;

	// Use this for initialization
	void Start () {

		rotate = gameObject.transform.eulerAngles;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		gameObject.transform.eulerAngles = rotate;

		rotate.z += 1;

	}
}
