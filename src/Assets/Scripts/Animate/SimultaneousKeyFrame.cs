/*
 * Runs all child keyframes at once, keeping the unfinished ones in a list; each finished child is
 * reported through Animate.Instance.OnFinished and removed, and the group ends when none remain.
 */
using UnityEngine;
using System.Collections.Generic;
public class SimultaneousKeyFrame : IAnimateKeyFrame
{
	public IAnimateKeyFrame[] KeyFrames;
	private List<IAnimateKeyFrame> playingFrames;
	public int Id;
	public SimultaneousKeyFrame (int id, params IAnimateKeyFrame[] keyFrames)
	{
		Id = id; 
		KeyFrames = keyFrames;
		playingFrames = new List<IAnimateKeyFrame> ();
	}
	public void Start ()
	{
		playingFrames.Clear ();
		for (int i = 0; i < KeyFrames.Length; i++)
		{
			KeyFrames [i].Start ();
			playingFrames.Add (KeyFrames [i]);
		}
	}
	public void Stop () {}
	public bool Update ()
	{
		for(int i=0;i<playingFrames.Count;)
		{
			if (!playingFrames [i].Update ())
			{
				Animate.Instance.OnFinished (playingFrames [i].GetId ());
				// i is not advanced after RemoveAt because the next child shifts into slot i.
				playingFrames.RemoveAt (i);			
			} else
				i++;
		}
		return (playingFrames.Count > 0);
	}

	public int GetId ()
	{
		return Id;
	}
}
