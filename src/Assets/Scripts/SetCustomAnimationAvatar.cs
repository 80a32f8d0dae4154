/*
 * Exposes methods that set an Animator integer parameter and queue cutscenes by id or by one of
 * three fixed names, ignoring id 0 and any other name.
 */
using UnityEngine;
public class SetCustomAnimationAvatar : MonoBehaviour
{
	public Animator animator;
	void Start ()
	{
		// Falls back to an Animator on the same GameObject when none is assigned.
		if (!animator)
			animator = GetComponent<Animator> ();
	}
	public void CustomAnimation (int CustomAnimation)
	{
		if (animator)
			animator.SetInteger ("CustomAnimation", CustomAnimation);
	}

	public void QueueCutscen (int CutsceneId)
	{
		if (CutsceneId != 0)
			CutsceneManager.Instance.QueueCutscene (CutsceneId);
	}
	public void PlayCutscen (string CutsceneName)
	{
		if (CutsceneName == "Slimor_wojak_na_zwiad")
		{
			CutsceneManager.Instance.QueueCutscene (50);
		}
		if (CutsceneName == "Slimor_wojak_ze_zwiadu")
			CutsceneManager.Instance.QueueCutscene (51);
		if (CutsceneName == "Slimor_wojak_koniec_zwiadu")
			CutsceneManager.Instance.QueueCutscene (52);
	}
}
