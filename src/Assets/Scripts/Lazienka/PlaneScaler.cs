using UnityEngine;

public class PlaneScaler : MonoBehaviour {
	
	public Camera cam;
	public float mult;
	Vector3 start_size;
	float orto;
	// Use this for initialization
	void Start () {
		start_size = transform.localScale;
		orto = cam.orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Adds mult per unit of orthographic size change since Start, e.g. size 5 to 7 with mult 2
		// adds 4 to x and y.
		float diff = (cam.orthographicSize - orto)*mult;
		
		Vector3 size = start_size;
		
		size = size+new Vector3(diff,diff,0);
		
		transform.localScale = size;
	}
}
