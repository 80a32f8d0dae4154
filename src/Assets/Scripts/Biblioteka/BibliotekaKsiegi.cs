/*
 * Coordinates three book items plus a falling sheet and a candy. PlayAnimations plays the page
 * animation on all three books. It passes 5 and starts a cutscene when a listed pair of Next_Index
 * values matches and that pair's flag variable is still 0; otherwise it passes 4. Update counts
 * waitTime down and finishes all three animations when it expires. KartkaSpada and CukierekSpada
 * run coroutines, and sheet progress is stored in variable 1243.
 */
using System.Collections;
using UnityEngine;

public class BibliotekaKsiegi : MonoBehaviour
{
	public delegate void AnimationFinishedDelegate(int state);

	public KsiegaItem ksiega_prawa;

	public KsiegaItem ksiega_gorna;

	public KsiegaItem ksiega_dolna;

	public GameObject kartkaMol;

	public GameObject cukierek;

	public GameObject kartkaCollider;

	public Material kartkaFall;

	public Material kartkaNormal;

	public int ksiegaState;

	public int QueueFlip = -1;

	/// <summary>
	/// A negative value means no countdown is running; a positive value is counted down by Update.
	/// </summary>
	public float waitTime = -1f;

	public void Initialize()
	{
		waitTime = -1f;
		// Variable 1243 records how far the sheet has fallen; any nonzero value restores the
		// fallen material on load.
		ksiegaState = AdventureManager.Instance.GetVariable(1243);
		if (ksiegaState > 0)
		{
			kartkaMol.renderer.material = kartkaFall;
			kartkaMol.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(2);
		}
	}

	public void Update()
	{
		if (waitTime > 0f)
		{
			waitTime -= Time.deltaTime;
			if (waitTime < 0f)
			{
				ksiega_prawa.ksiega.animacja.Finish();
				ksiega_dolna.ksiega.animacja.Finish();
				ksiega_gorna.ksiega.animacja.Finish();
			}
		}
	}

	public void PlayAnimations()
	{
		// Four index pairs are special. The first two pair with variable 30208 and cutscene 13,
		// the last two with 30209 and cutscene 12. For example, gorna 3 with prawa 5 while 30208
		// is 0 plays 5 and cutscene 13. A matched pair whose variable is already nonzero falls
		// through to 4.
		if ((ksiega_gorna.ksiega.Next_Index == 3 && ksiega_prawa.ksiega.Next_Index == 5) || (ksiega_gorna.ksiega.Next_Index == 5 && ksiega_prawa.ksiega.Next_Index == 4) || (ksiega_dolna.ksiega.Next_Index == 1 && ksiega_prawa.ksiega.Next_Index == 4) || (ksiega_dolna.ksiega.Next_Index == 4 && ksiega_prawa.ksiega.Next_Index == 1))
		{
			if ((ksiega_gorna.ksiega.Next_Index == 3 && ksiega_prawa.ksiega.Next_Index == 5) || (ksiega_gorna.ksiega.Next_Index == 5 && ksiega_prawa.ksiega.Next_Index == 4))
			{
				if (AdventureManager.Instance.GetVariable(30208) == 0)
				{
					ksiega_prawa.ksiega.PlayPageAnimation(5f);
					ksiega_dolna.ksiega.PlayPageAnimation(5f);
					ksiega_gorna.ksiega.PlayPageAnimation(5f);
					CutsceneManager.Instance.PlayCutsceneChecked(13, true);
					return;
				}
			}
			if ((ksiega_dolna.ksiega.Next_Index == 1 && ksiega_prawa.ksiega.Next_Index == 4) || (ksiega_dolna.ksiega.Next_Index == 4 && ksiega_prawa.ksiega.Next_Index == 1))
			{
				if (AdventureManager.Instance.GetVariable(30209) == 0)
				{
					ksiega_prawa.ksiega.PlayPageAnimation(5f);
					ksiega_dolna.ksiega.PlayPageAnimation(5f);
					ksiega_gorna.ksiega.PlayPageAnimation(5f);
					CutsceneManager.Instance.PlayCutsceneChecked(12, true);
					return;
				}
			}
			ksiega_prawa.ksiega.PlayPageAnimation(4f);
			ksiega_dolna.ksiega.PlayPageAnimation(4f);
			ksiega_gorna.ksiega.PlayPageAnimation(4f);
		}
		else
		{
			ksiega_prawa.ksiega.PlayPageAnimation(4f);
			ksiega_dolna.ksiega.PlayPageAnimation(4f);
			ksiega_gorna.ksiega.PlayPageAnimation(4f);
		}
	}

	public void KartkaSpada(int etap)
	{
		// Once stage 2 has been reached, neither stage replays.
		if (AdventureManager.Instance.GetVariable(1243) > 1)
		{
			return;
		}
		kartkaMol.animation["Kartka_spada"].speed = 2.2f;
		kartkaMol.animation["Kartka_spada_dalej"].speed = 1.5f;
		if (etap == 1)
		{
			kartkaMol.SetActive(true);
			kartkaMol.animation.Play("Kartka_spada");
			// Sample applies the clip's pose immediately rather than at the next animation update.
			kartkaMol.animation.Sample();
			// Coroutines are started by name, so those strings must match the method names.
			StartCoroutine("Kartka_Spada");
			AdventureManager.Instance.SetVariable(1243, 1);
		}
		if (etap == 2)
		{
			// Stage 2 crossfades into the continuation after 0.4 s and enables the sheet's
			// collider 3 s after that.
			StartCoroutine("Kartka_Spada_Wait", 0.4f);
			AdventureManager.Instance.SetVariable(1243, 2);
		}
	}

	private IEnumerator Kartka_Spada_Wait(float time)
	{
		yield return new WaitForSeconds(time);
		kartkaMol.animation.CrossFade("Kartka_spada_dalej", 0.8f);
		yield return new WaitForSeconds(3f);
		kartkaCollider.SetActive(true);
	}

	private IEnumerator Kartka_Spada()
	{
		yield return new WaitForSeconds(1f);
		kartkaMol.renderer.material = kartkaFall;
		kartkaMol.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(2);
	}

	public void CukierekSpada()
	{
		StartCoroutine("Cukierek_Spada");
	}

	/// <summary>
	/// Shows the candy posed at frame 0 of Cukierek_3, then plays cutscene 6 after 0.2 s.
	/// </summary>
	private IEnumerator Cukierek_Spada()
	{
		cukierek.SetActive(true);
		cukierek.SampleAnimation(cukierek.animation["Cukierek_3"].clip, 0f);
		yield return new WaitForSeconds(0.2f);
		CutsceneManager.Instance.PlayCutsceneChecked(6, true);
	}
}
