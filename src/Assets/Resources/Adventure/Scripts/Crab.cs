/*
 * Puts the object at the sourcePosition pose on start and turns its collider off when a press on
 * its BroadcastCollider is released. Falling moves, turns and scales it from the source pose to
 * fallingTarget over fallingTime seconds, then starts Floating, which only waits floatingTime
 * seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BroadcastCollider))]
public class Crab : MonoBehaviour
{
	public Transform sourcePosition;
	public Transform fallingTarget;

	private BroadcastCollider broadcast;

	public float fallingTime = 0.2f;
	public float floatingTime = 5.0f;

	private void Start()
	{
		broadcast = GetComponent<BroadcastCollider>();
		broadcast.Input += OnInput;

		// Copying local position, rotation and scale makes the starting pose match sourcePosition
		// exactly.
		transform.localPosition = sourcePosition.localPosition;
		transform.localRotation = sourcePosition.localRotation;
		transform.localScale = sourcePosition.localScale;
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Up)
		{
			collider.enabled = false;
		}
	}

	private IEnumerator Falling()
	{
		float travelled = 0.0f;
		while (travelled < fallingTime)
		{
			travelled += Time.deltaTime;

			// travelled / fallingTime can pass 1 on the last frame, but Lerp and Slerp clamp it,
			// so the loop ends on the target pose; with 0.05 s frames the fraction steps 0.25,
			// 0.5, 0.75, then about 1.
			transform.localPosition = Vector3.Lerp(sourcePosition.position, fallingTarget.position, (travelled / fallingTime));
			transform.localRotation = Quaternion.Slerp(sourcePosition.localRotation, fallingTarget.localRotation, (travelled / fallingTime));
			transform.localScale = Vector3.Lerp(sourcePosition.localScale, fallingTarget.localScale, (travelled / fallingTime));
			yield return 0;
		}
		//start floating
		StartCoroutine(Floating());
	}

	private IEnumerator Floating()
	{
		yield return new WaitForSeconds(floatingTime);
	}

	private IEnumerator Sinking()
	{
		yield return 0;
	}
}
