/*
 * A ladder whose rungs appear as progress grows. Progress comes from variable 30387 on entering
 * and decides how many rungs, counted from the first, are shown; AddSzczebel adds as many as
 * variable 30397 holds, one every half second, then saves the new progress and resets 30397 and
 * 30400 to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StalagnatDrabina_0 : StalagnatDrabina
{
	public GameObject[] szczebel;
	private int progress;
	public AdventureCamera advCamera;
	public NPCHeadController lookAt;
	public Transform[] szczebelPos;

	public int Progress
	{
		get { return progress; }
	}
	public override int OnBeforeEnter(bool play)
	{
		progress = AdventureManager.Instance.GetVariable(30387);
		SetLadderProgress(progress);

		return -1;
	}

	private void SetLadderProgress(int progress)
	{
		this.progress = progress;

		for (int i = 0; i < szczebel.Length; i++)
		{
			if (i < progress)
			{
				szczebel[i].SetActive(true);
			}
			else
			{
				szczebel[i].SetActive(false);
			}
		}
	}

	IEnumerator AddSzczeble(int count)
	{
		int i = progress;
		// E.g. progress 2 and count 2 reveal rungs 2 and 3 and leave progress 4; szczebel must
		// have that many entries.
		while (i < progress + count)
		{
			yield return new WaitForSeconds(0.5f);
			Debug.Log("WAIT " + i);
			szczebel[i].SetActive(true);
			szczebel[i].animation.Play("szczebel_hole_show");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "17/metal szczebel drabina");
			i++;
		}
		progress += count;
		Debug.Log("KONIEC");
		AdventureManager.Instance.SetVariable(30400, 0);
		AdventureManager.Instance.SetVariable(30397, 0);
		AdventureManager.Instance.SetVariable(30387, progress);
	}
	
	public void AddSzczebel(string s, int p)
	{
		int count = AdventureManager.Instance.GetVariable(30397);
		StartCoroutine("AddSzczeble", count);
	}

	public void ViolettLookAtSzczebel(string s, int p)
	{
		int index = progress + AdventureManager.Instance.GetVariable(30397);
		// The index is progress plus the pending count, clamped to 0 to 4: progress 3 with 2
		// pending gives 5, clamped to 4. The camera moves only when p is not 1.
		index = Mathf.Clamp(index, 0, 4);
		if (p != 1)
		{
			advCamera.LookAt(szczebelPos[index], 0, 0.5f, true);
		}
		lookAt.SetTarget(szczebelPos[index], false);
	}
}
