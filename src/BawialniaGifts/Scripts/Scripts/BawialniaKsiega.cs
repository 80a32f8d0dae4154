/*
 * Machine part holding the ksiega state; reset plays the reset clip only once it is Przesunieta.
 */
using UnityEngine;

public class BawialniaKsiega : BawialniaBasic {
	
	public AnimationClip clipSucces;
	public AnimationClip clipFailed;
	
	public AnimationClip clipFalldown;
	
	public enum State
	{
		Nieruszona,
		Przesunieta
	}
	
	public State state = State.Nieruszona;
	
	public override void ResetAnim ()
	{
		if (state == State.Przesunieta)
			base.ResetAnim ();
	}
}
