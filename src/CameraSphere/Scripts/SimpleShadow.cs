/*
 * Each frame while Enabled, sets this object's local x and y scale to baseSize plus the legs'
 * absolute x and y separation times shadowMult; z stays unchanged.
 */
using UnityEngine;

public class SimpleShadow : MonoBehaviour
{
	public Transform LeftLeg;
	public Transform RightLeg;
	public Vector2 shadowMult;
	public Vector2 baseSize;
	public bool Enabled = true;

	void Update()
	{
		if (Enabled)
		{
			Vector2 legsDistance = new Vector2(Mathf.Abs(LeftLeg.position.x - RightLeg.position.x), Mathf.Abs(LeftLeg.position.y - RightLeg.position.y));
			Vector3 scale = transform.localScale;
			// Example: baseSize.x 1, legs 0.4 apart in x and shadowMult.x 2 give a scale of 1.8.
			scale.x = baseSize.x + legsDistance.x * (shadowMult.x);
			scale.y = baseSize.y + legsDistance.y * (shadowMult.y);
			transform.localScale = scale;
		}
	}
}
