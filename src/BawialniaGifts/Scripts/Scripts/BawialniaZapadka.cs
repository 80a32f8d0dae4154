using UnityEngine;
using System.Collections;

// The trapdoor of the Goldberg machine: the opened stove (BawialniaKuchenka) knocks it,
// it falls open and, when its animation ends, strikes the lighter.
public class BawialniaZapadka : BawialniaBasic {

	public AnimationClip clipOpen;

	private bool opened;

	public override void Activate()
	{
		if (opened)
			return;
		opened = true;
		SoundPlayer sound = GetComponent<SoundPlayer>();
		if (sound != null)
			sound.Play();
		if (clipOpen != null)
			animation.Play(clipOpen.name);
		StartCoroutine("TouchNext");
	}

	IEnumerator TouchNext()
	{
		while (clipOpen != null && animation.IsPlaying(clipOpen.name))
		{
			yield return 0;
		}

		machine.zapalniczka.Activate();
	}

	public override void ResetAnim()
	{
		StopCoroutine("TouchNext");
		if (opened)
			base.ResetAnim();
		opened = false;
	}
}
