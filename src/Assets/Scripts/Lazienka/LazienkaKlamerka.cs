/*
 * Steps an animated system through systemClips, one clip per Pull at triple speed, wrapping to the
 * first clip. LazienkaScene reads intClip, addint, scared and Item to decide when to spawn or drop
 * an item. Pulling also points the camera at targetcamera and sets the scene's cameraLock.
 * MoveFromScene disables the collider and keeps pulling until intClip reaches addint.
 */
using System.Collections;
using UnityEngine;

public class LazienkaKlamerka : AdventureItem
{
	public bool scared;

	public LazienkaScene lazienka;

	public Transform targetcamera;

	public GameObject klamerka;

	public GameObject klamerkaSystem;

	public AnimationClip[] systemClips;

	public ButtonBase button;

	public Transform ItemTransform;

	public GameObject Item;

	public int intClip;

	public Transform violett;

	public Transform placement;

	public int addint;

	public float minRange = 0.5f;

	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		base.OnSwipeSuccess(successVariable, broadcastCollider);
	}

	public void Pulling(string s, int i)
	{
		this.Pull();
		AdventureScene.Instance.adventureCamera.followTarget = this.targetcamera;
		AdventureScene.Instance.adventureCamera.SetFollowSpeed(1f);
		this.lazienka.cameraLock = true;
	}

	private void Pull()
	{
		this.klamerkaSystem.animation.Play(this.systemClips[this.intClip].name);
		this.klamerkaSystem.animation[this.systemClips[this.intClip].name].speed = 3f;
		// intClip names the next clip to play. With 8 clips it goes 7 → 8 → 0.
		this.intClip++;
		if (this.intClip > this.systemClips.Length - 1)
		{
			this.intClip = 0;
		}
		// Clears scared so the scene's mouse release can fire again after each pull.
		this.scared = false;
	}

	public override void Update()
	{
		base.Update();
		if (Vector3.Distance(this.violett.position, this.placement.position) < this.minRange)
		{
			// State.value becomes 16 while Violett is within minRange of placement, otherwise 17.
			State.value = 16;
		}
		else
		{
			State.value = 17;
		}
	}

	private IEnumerator MoveFromSceneCourt()
	{
		// Ends only when intClip equals addint, so addint must be between 0 and Length-1. A new
		// Pull starts only after the previous clip stops playing.
		while (this.intClip != this.addint)
		{
			if (!this.klamerkaSystem.animation.isPlaying)
			{
				this.Pull();
			}
			yield return 0;
		}
		yield break;
	}

	public void MoveFromScene(string s, int i)
	{
		base.collider.enabled = false;
		base.StartCoroutine("MoveFromSceneCourt");
	}
}
