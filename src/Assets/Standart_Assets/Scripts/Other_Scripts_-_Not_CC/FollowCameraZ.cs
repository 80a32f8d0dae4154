/*
 * Keeps this object's z offset from the main camera as measured at Start, leaving x and y alone.
 */
using UnityEngine;

public class FollowCameraZ : MonoBehaviour
{
	private Transform target;
	private float delta;
	
	private void Start()
	{
		target = Camera.main.transform;
		delta = target.position.z - transform.position.z;
	}
	
	private void Update()
	{
		if(target != null)
		{
			Vector3 p = transform.position;
			p.z = target.position.z - delta;
			transform.position = p;
		}
	}
}
