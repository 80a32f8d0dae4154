/*
 * Plays child keyframes one after another: Start starts the first, Update drives the current one,
 * and when it finishes its id is reported to Animate.Instance.OnFinished, it is stopped and the
 * next is started in the same call.
 */
using UnityEngine;
public class SequenceKeyFrame : IAnimateKeyFrame
{
	public int index = 0;
	public IAnimateKeyFrame[] KeyFrames;
	public int Id;

	public SequenceKeyFrame (int id, params IAnimateKeyFrame[] keyFrames)
	{
		Id = id;
		KeyFrames = keyFrames;
	}
	public void Start ()
	{
		index = 0;
		// An empty array makes this index throw.
		KeyFrames [index].Start ();
	}
	public void Stop () {}
	public bool Update ()
	{
		if (index >= KeyFrames.Length)
		{
			Debug.Log ("Keyframe error " + Id);
			return false;
		}
		if (!KeyFrames [index].Update ())
		{

			Animate.Instance.OnFinished (KeyFrames [index].GetId ());
			KeyFrames [index].Stop ();
			index++;
			if (index >= KeyFrames.Length)
				return false;
			KeyFrames [index].Start ();
		}
		return true;
	}

	public int GetId ()
	{
		return Id;
	}
}
