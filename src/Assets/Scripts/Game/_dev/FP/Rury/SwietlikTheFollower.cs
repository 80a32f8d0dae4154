/*
 * Makes this object trail a target in x and y with a side offset, keeping its own z, and mirrors
 * its x onto hole's local position. When useOffset is set, CalculateOffset picks a side from the
 * target's yaw. It swaps to the other side if a forward raycast from a probe point hits nothing on
 * the "Tag_1" layer. With useOffset cleared the offset is zero.
 */
using UnityEngine;

public class SwietlikTheFollower : MonoBehaviour 
{
	public Transform followTarget;

	public GameObject hole;

	public Vector3 offset;

	int sidePosition;

	float speed = 5.0f;

	Vector3 targetPosition;

	public Collider meshCollider;
	int mask;

	private bool useOffset;

	void Start()
	{
		mask = 1 << LayerMask.NameToLayer("Tag_1");
		useOffset = true;

		SetOffset(new Vector3(0.3f, -0.08f, 0.0f));
	}

	public Vector3 FollowerTargetPosition()
	{
		float x = followTarget.position.x;
		// Uses only the vertical part of the offset.
		float y = followTarget.position.y - offset.y;
		float z = followTarget.position.z;

		return new Vector3(x, y, z);
	}

	void LateUpdate()
	{
		if(useOffset)
			CalculateOffset();
		else
			SetOffset(Vector3.zero);

		// SmoothStep with t = deltaTime × 5 eases each axis part of the way toward the target
		// every frame.
		float x = Mathf.SmoothStep(transform.position.x, followTarget.position.x - offset.x,Time.deltaTime * speed);
		float y = Mathf.SmoothStep(transform.position.y, followTarget.position.y - offset.y,Time.deltaTime * speed);
		float z = transform.position.z;
		transform.position = new Vector3(x, y, z);
		// hole's local x is the negated follower x, and its z is copied from hole's world z.
		hole.transform.localPosition = new Vector3(-transform.position.x, transform.position.y, hole.transform.position.z);
	}

	public void SetOnTarget()
	{
		hole.SetActive(true);
		transform.position = new Vector3(followTarget.position.x - offset.x, followTarget.position.y - offset.y, transform.position.z);
		hole.transform.localPosition = new Vector3(-transform.position.x, transform.position.y, hole.transform.position.z);	
	}

	public void SetFollowTarget(Transform followTarget, bool useOffset)
	{
		this.useOffset = useOffset;
		this.followTarget = followTarget;
	}



	public void SetOffset(Vector3 offset)
	{
		this.offset = offset;
	}

	/// <summary>
	/// Raycasts 100 units along +z from the given point against the "Tag_1" layer only.
	/// </summary>
	bool CanMove(Vector3 position)
	{
		if(Physics.Raycast(position, Vector3.forward, 100.0f, mask))
			return true;

		return false;
	}

	/// <summary>
	/// Example: at yaw 270 the offset is (0.3, -0.08), putting the follower 0.3 left of the target
	/// and 0.08 above it. The probe then sits 0.26 left and 0.02 above the target; if it hits
	/// nothing, the follower moves to the right.
	/// </summary>
	void CalculateOffset()
	{
		if(followTarget.transform.rotation.eulerAngles.y > 180 && followTarget.transform.rotation.eulerAngles.y < 360)
		{
			SetOffset(new Vector3(0.3f, -0.08f, 0.0f));

			if(!CanMove(followTarget.position - new Vector3(0.26f, -0.02f, 0.0f)))
				SetOffset(new Vector3(-0.3f, -0.08f, 0.0f));
		}
		else
		{
			SetOffset(new Vector3(-0.3f, -0.08f, 0.0f));

			if(!CanMove(followTarget.position - new Vector3(-0.26f, -0.02f, 0.0f)))
				SetOffset(new Vector3(0.3f, -0.08f, 0.0f));
		}
	}
}
