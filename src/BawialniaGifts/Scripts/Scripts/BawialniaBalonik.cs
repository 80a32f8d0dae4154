/*
 * With the sruba rotated, Activate plays clip at speed 4, activates the polka and parents the
 * mover to the polka slot. Once the polka clip is halfway, it adds path to the mover. Without the
 * sruba rotated, it plays clip2 and resets the whole machine two seconds later.
 */
using UnityEngine;
using System.Collections;

public class BawialniaBalonik : BawialniaBasic {

	public AnimationClip clip;
	public AnimationClip clip2;
	public CurvePathMover mover;
	public CurvePaths path;
	
	public override void Activate ()
	{
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		if (machine.sruba.rotated)
		{
			animation.Play(clip.name);
			animation[clip.name].speed = 4;
			machine.polka.Activate();
			mover.transform.parent = machine.polka.slot.transform;
			StartCoroutine("ActionTracking");
		}
		else
		{
			animation.Play(clip2.name);
			animation[clip2.name].speed = 4;
			Invoke("WaitReset", 2);
		}
	}
	
	void WaitReset()
	{
		machine.ResetAnim();
	}
	
	public override void ResetAnim ()
	{
		base.ResetAnim ();
	}
	
	IEnumerator ActionTracking()
	{
		// Polls each frame until the polka clip time reaches half its length.
		while (machine.polka.animation[machine.polka.clip.name].time < machine.polka.animation[machine.polka.clip.name].length * 0.5f)
		{
			yield return 0;
		}
				
		mover.curvePaths.Add(path);
		StopCoroutine("ActionTracking");
		yield return 0;
	}
}
