/*
 * Shows the end screen. Half a second after entry, the theEnd material fades in at 0.33 alpha per
 * second (about 3 seconds) and holds for 2 seconds. The screen then switches to Credits and fades
 * the alpha back out. Entering also clears IsTheEnd, so the next menu start opens on Main.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_5 : MenuScreen 
{
	public GameObject theEnd;
	public GameObject black;

	Material mat;

    public override void Initialize()
    {
        base.Initialize();
		
		mat = theEnd.renderer.material;
    }

	public override void OnEnter()
	{
		base.OnEnter();
		ViolettMenuScene.IsTheEnd = false;
		StartCoroutine("ShowTheEnd");
		// Alpha is set to 0 right away, because the coroutine's first change only comes after its
		// 0.5 second wait.
		SetColor(0);
	}

	/// <summary>
	/// Changes only the alpha of the cached material colour.
	/// </summary>
	void SetColor(float alpha)
	{
		Color color = mat.color;
		color.a = alpha;
		mat.color = color;
	}

	IEnumerator ShowTheEnd()
	{	
		yield return new WaitForSeconds(0.5f);

		float alpha = 0;

		while (alpha < 1)
		{
			alpha += Time.deltaTime * 0.33f;
			SetColor(Mathf.Clamp01(alpha));
			yield return 0;
		}

		yield return new WaitForSeconds(2);

		alpha = 1;

		menuScene.SwitchScreen(ViolettMenuScene.MenuScreens.Credits);

		while (alpha > 0)
		{
			alpha -= Time.deltaTime * 0.33f;
			SetColor(Mathf.Clamp01(alpha));			
			yield return 0;
		}

	}


	void fade_FadeFinished(FadeType fadeType)
	{
		menuScene.fade.FadeFinished -= new FadeFinishedEventHandler(fade_FadeFinished);
	}
}
