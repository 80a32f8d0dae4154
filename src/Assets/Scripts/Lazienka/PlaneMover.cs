using UnityEngine;

public class PlaneMover : MonoBehaviour {
	
	public Transform cam;
	public float speed;
	Vector3 start;
	public float selfmove;
	// Use this for initialization
	void Start () {
		start = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = start;
		// Only x follows the camera, scaled by speed and offset by selfmove; y and z stay at the
		// start position.
		pos.x = selfmove+cam.position.x * speed;
		transform.position = pos;
	}
}
