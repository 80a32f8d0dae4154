/*
 * A tappable charge piece of the grid game. On press it tries to move left, right, up, then down,
 * stopping at the first MoveToPole that returns true. UpdateMe then glides it to its new cell.
 */
using System.Collections;
using UnityEngine;
public class MiniLadunek : MonoBehaviour
{
	public enum Ladunek
	{
		Dodatni,
		Ujemny,
		Neutralny
	}

	public ButtonBase button;

	public Ladunek ladunek;

	public BawialniaMiniGiera minig;

	public AdventureNPC npc;

	private Vector2 firstTouch;

	private Vector2 lastTouch;

	/// <summary>
	/// Grid column and row; BawialniaMiniGiera sets these at placement and on each move.
	/// </summary>
	public int x;

	public int y;

	private void Start()
	{
		button.OnClick += Click;
	}

	private void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			bool flag = false;
			if (!flag)
			{
				flag = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.LEFT);
			}
			if (!flag)
			{
				flag = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.RIGHT);
			}
			if (!flag)
			{
				flag = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.UP);
			}
			if (!flag)
			{
				flag = minig.MoveToPole(this, BawialniaMiniGiera.MoveDirection.DOWN);
			}
			LookNone();
			button.OnFocusOff();
		}
		if (inputPhase == InputPhase.InputEnded)
		{
			// The look target is cleared one second after release.
			Invoke("LookNone", 1f);
			button.OnFocusOff();
		}
	}

	private void LookNone()
	{
		npc.LookAt(null, false);
	}

	public void UpdateMe()
	{
		// The glide starts 0.5 s after the move is applied.
		Invoke("UpdateMeInvoke", 0.5f);
	}

	private void UpdateMeInvoke()
	{
		StartCoroutine("Uppos");
	}

	private IEnumerator Uppos()
	{
		// Each frame it closes 10·deltaTime of the remaining gap and stops within 0.01 units. The
		// cell position is re-read every frame.
		while (Vector3.Distance(base.transform.position, minig.GetPolePosition(x, y)) > 0.01f)
		{
			base.transform.position = Vector3.Lerp(base.transform.position, minig.GetPolePosition(x, y), 10f * Time.deltaTime);
			yield return 0;
		}
	}
}
