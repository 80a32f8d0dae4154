/*
 * Stops the AnimationPlayer animation whenever a press begins on the BroadcastCollider.
 */
using UnityEngine;

public class TutorialHide : MonoBehaviour
{
	public BroadcastCollider broadcastCollider;

	public AnimationPlayer player;

	private void Awake()
	{
		broadcastCollider.Input += OnInput;
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			player.StopAnimation();
		}
	}
}
