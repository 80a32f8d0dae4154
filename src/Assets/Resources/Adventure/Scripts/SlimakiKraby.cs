/*
 * Plays random clips back to back, avoiding an immediate repeat when several exist.
 */
using UnityEngine;

public class SlimakiKraby : AdventureNPC
{
	public AnimationClip[] clips;
	private bool playlock = false;
	private int lx = -1;
	public override void OnInitialize()
	{
		base.OnInitialize();
		RandomAnim("", 0);
	}

	public override void Update()	
	{
		base.Update();
		if (!playlock && !animation.isPlaying) 
		{
			playlock = true;
			// The int overload of Random.Range excludes 3, so the delay is 0, 1 or 2 seconds;
			// playlock stops Update from scheduling again meanwhile.
			Invoke("RandomInvoke", Random.Range(0, 3));
		}
	}

	private void RandomInvoke()
	{
		RandomAnim("", 0);
	}

	public void RandomAnim(string s, int i)
	{
		int a = -1;
		do
		{
			a = Random.Range(0, clips.Length);	
		} while (a == lx && clips.Length > 1);

		animation.Play(clips[a].name);

		lx = a;

		playlock = false;
	}
}
