/*
 * Activate plays the shoot clips on this object and on lowerPart together. ResetAnim rewinds both
 * and puts mover back at socket with zero local offset and rotation.
 */
using UnityEngine;

public class BawialniaKatapulta : BawialniaBasic {

	public AnimationClip clipShootUpper;
	public AnimationClip clipShootLower;
	public GameObject lowerPart;
	public AnimationClip lowerPartReset;
	
	public CurvePathMover mover;
	public Transform socket;
	
	public override void ResetAnim()
	{
		base.ResetAnim();
		lowerPart.animation.Play(lowerPartReset.name);
		mover.transform.parent = socket.transform;
		mover.transform.localPosition = Vector3.zero;
		mover.transform.localRotation = Quaternion.identity;
	}
	
	public override void Activate()
	{
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		animation.Play(clipShootUpper.name);
		lowerPart.animation.Play(clipShootLower.name);
	}
}
