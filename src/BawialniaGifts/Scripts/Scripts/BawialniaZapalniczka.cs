using UnityEngine;

// The lighter of the Goldberg machine: struck by the trapdoor (BawialniaZapadka), it lights
// its flame and the first fuse, whose spark then runs along the fuse path.
public class BawialniaZapalniczka : BawialniaBasic {

	public AnimationClip clip;
	public GameObject fire;
	public CurvePaths lontPath;

	private bool lit;

	public override void Activate()
	{
		if (lit)
			return;
		lit = true;
		SoundPlayer sound = GetComponent<SoundPlayer>();
		if (sound != null)
			sound.Play();
		if (clip != null)
			animation.Play(clip.name);
		if (fire != null)
			fire.SetActive(true);

		machine.lont1.Activate();
		if (lontPath != null && machine.lont1.mover != null)
			machine.lont1.mover.curvePaths.Add(lontPath);
	}

	public override void ResetAnim()
	{
		if (lit)
			base.ResetAnim();
		if (fire != null)
			fire.SetActive(false);
		lit = false;
	}
}
