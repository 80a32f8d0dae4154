/*
 * Turns this object each frame to face the target smoothly, and makes the candle light's intensity
 * pulse along a cosine.
 */
using UnityEngine;

public class BudowaFlame : MonoBehaviour {

	public Transform target;
	private Quaternion targetRotation;
	public float speed;
	public Light candleLight;
	private float frame;

	void Start() {

	}

	public void Update() {
		targetRotation = Quaternion.LookRotation(target.position - transform.position,Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime * 10);
		frame += speed * Time.deltaTime;
		// Cosine runs from -1 to 1, so intensity stays between 0.5 and 2.5.
		candleLight.intensity =  Mathf.Cos(frame) + 1.5f;
	}


}
