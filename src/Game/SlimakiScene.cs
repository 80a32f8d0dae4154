/*
 * In developer mode, keys 1, 2 and 3 play cutscenes 79, 80 and 81, then the base scene update
 * runs.
 */
using UnityEngine;

public class SlimakiScene : AdventureScene
{
	public override void Update()
	{
		if (AdventureManager.IsDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				CutsceneManager.Instance.PlayCutscene(79);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				CutsceneManager.Instance.PlayCutscene(80);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				CutsceneManager.Instance.PlayCutscene(81);
			}
		}

		
		base.Update();
	}
}
