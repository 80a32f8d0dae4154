/*
 * Shows an animated finger over a world Transform for the swipe and click tutorials. Each Show
 * method blocks cutscenes, places the finger and plays "palec_on". AnimationPlayer end events then
 * chain to the click or swipe clip, then "palec_off", then FingerHide, which re-allows cutscenes
 * and stamps the last cutscene time. Every handler removes itself before adding the next, so each
 * end event advances exactly one step. PoczatekManager starts and stops the coroutines by name.
 */
using System.Collections;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public GameObject finger;

	public PoczatekManager manager;

	public Transform finger_pos1;

	public Transform finger_pos2;

	public Transform finger_pos3;

	/// <summary>
	/// While true, Update keeps the finger over fingerTarget.
	/// </summary>
	private bool isFingerShown;

	private Transform fingerTarget;

	private void Start()
	{
		finger.SetActive(value: false);
	}

	/// <summary>
	/// Projecting again every frame keeps the finger on target if the main camera moves.
	/// </summary>
	private void Update()
	{
		if (isFingerShown)
		{
			Vector3 cameUIPosition = GetCameUIPosition(fingerTarget.position);
			finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		}
	}

	public Vector3 GetCameUIPosition(Vector3 gamePosition)
	{
		// Goes from world to screen through the main camera, then from screen to world through the
		// UI camera, keeping the screen depth value.
		Vector3 position = Camera.main.WorldToScreenPoint(gamePosition);
		return AdventureScene.Instance.gameUI.cam.ScreenToWorldPoint(position);
	}

	private IEnumerator ShowSwipeFinger()
	{
		// Waits one frame before showing the finger.
		yield return null;
		ShowFingerSwipe(finger_pos1);
	}

	private IEnumerator ShowKartkaClickFinger()
	{
		do
		{
			yield return null;
		}
		while (CutsceneManager.Instance.LastCutsceneTime + 4f > Time.time || !AdventureScene.Instance.CanPlayCutscene);
		CutsceneManager.Instance.SetLastCutsceneTime();
		ShowFingerClick(finger_pos2);
	}

	private IEnumerator ShowGuzikClickFinger()
	{
		do
		{
			yield return null;
		}
		while (CutsceneManager.Instance.LastCutsceneTime + 4f > Time.time || !AdventureScene.Instance.CanPlayCutscene);
		ShowFingerClick(finger_pos3);
	}

	public void ShowFingerClick(Transform target)
	{
		AdventureScene.Instance.AllowCutscene = false;
		fingerTarget = target;
		Vector3 cameUIPosition = GetCameUIPosition(target.position);
		finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		finger.SetActive(value: true);
		isFingerShown = true;
		// Holds the first frame of the coming clip while "palec_on" plays.
		finger.SampleAnimation(finger.animation.GetClip("palec_click"), 0f);
		finger.GetComponent<AnimationPlayer>().Play("palec_on", 0f, 1f, -1f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerClickShow;
	}

	public void FingerClickShow(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerClickShow;
		finger.GetComponent<AnimationPlayer>().Play("palec_click", 0f, 1f, 2.75f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerEnded;
	}

	public void ShowFingerSwipe(Transform target)
	{
		AdventureScene.Instance.AllowCutscene = false;
		fingerTarget = target;
		Vector3 cameUIPosition = GetCameUIPosition(target.position);
		finger.transform.position = cameUIPosition + Vector3.forward * 5f;
		finger.SetActive(value: true);
		isFingerShown = true;
		finger.SampleAnimation(finger.animation.GetClip("palec_swipe"), 0f);
		finger.GetComponent<AnimationPlayer>().Play("palec_on", 0f, 1f, -1f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerSwipeShow;
	}

	public void FingerSwipeShow(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerSwipeShow;
		finger.GetComponent<AnimationPlayer>().Play("palec_swipe", 0f, 1f, 4f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerEnded;
	}

	public void FingerEnded(string name)
	{
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerEnded;
		finger.GetComponent<AnimationPlayer>().Play("palec_off", 0f, 1f, -1f);
		finger.GetComponent<AnimationPlayer>().onAnimationEnded += FingerHide;
	}

	/// <summary>
	/// Last step of the chain: it undoes the cutscene block set by ShowFingerClick or
	/// ShowFingerSwipe.
	/// </summary>
	public void FingerHide(string name)
	{
		CutsceneManager.Instance.SetLastCutsceneTime();
		finger.GetComponent<AnimationPlayer>().onAnimationEnded -= FingerHide;
		finger.SetActive(value: false);
		AdventureScene.Instance.AllowCutscene = true;
		isFingerShown = false;
	}
}
