/*
 * Wraps one Animation. Change starts a clip and records it as both the start clip and the current
 * clip. ChangeInMotion switches to another clip mid-play and mirrors its progress.
 */
using UnityEngine;

public class Anim
{
	public const string Left = "1stPage";

	public const string Right = "2ndPage";

	public const string Open = "Otwieranie";

	public const string Close = "Zamkniecie";

	public Animation animation;

	public bool runing;

	public string startName = string.Empty;

	public string curentName = string.Empty;

	public Anim(Animation animation)
	{
		this.animation = animation;
	}

	public void Change(string name, float delay)
	{
		animation.CrossFade(name, delay);
		startName = name;
		curentName = name;
	}

	public void ChangeInMotion(string name)
	{
		if (!(name == curentName))
		{
			float progress = animation[curentName].time / animation[curentName].length;
			// The fade peaks at 0.25 s at mid-clip. At progress 0.2 it is 0.25 - |0.1 - 0.25| =
			// 0.1 s, and the new clip starts at 80% of its length.
			float fadeLength = 0.25f - Mathf.Abs(progress * 0.5f - 0.25f);
			animation.CrossFade(name, fadeLength);
			curentName = name;
			animation[curentName].time = animation[curentName].length * (1f - progress);
		}
	}
}
