/*
 * Runs a 3x3 grid game of charge pieces. StartInvoke builds the grid from three rows of transforms
 * and places the pieces from ladunki: in list order when variable 30245 is 1, otherwise at random.
 * MoveToPole checks that the neighbouring cell is free, stores the piece and direction, and starts
 * cutscene 24. AcceptMove later applies that stored move to the grid and the piece coordinates. It
 * then checks for a win, which updates variable 30245 and the lights.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BawialniaMiniGiera : AdventureItem
{
	public enum MoveDirection
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public List<MiniLadunek> ladunki;

	public GameObject greenLight;

	public GameObject redLight;

	public ParticleSystem powerOnParticle;

	public AdventureNPC npc;

	public Transform[] polaY0;

	public Transform[] polaY1;

	public Transform[] polaY2;

	private MiniPole[,] pola;

	private MiniLadunek lad;

	private MoveDirection dir;

	public override void OnInitialize()
	{
		base.OnInitialize();
		// StartInvoke is called by name 0.01 s later, so renaming the method breaks this call.
		Invoke("StartInvoke", 0.01f);
	}

	private void StartInvoke()
	{
		// A stored 1 means the solved layout: the green light is shown and pieces are placed in
		// list order rather than randomly.
		bool flag = AdventureManager.Instance.GetVariable(30245) == 1;
		if (flag)
		{
			greenLight.SetActive(true);
			redLight.SetActive(false);
		}
		// The grid is indexed [column, row]: j is x, i is y, and polaY0, polaY1 and polaY2 supply
		// rows 0, 1 and 2.
		pola = new MiniPole[3, 3];
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				pola[j, i] = new MiniPole();
				switch (i)
				{
				case 0:
					pola[j, i].transform = polaY0[j];
					break;
				case 1:
					pola[j, i].transform = polaY1[j];
					break;
				case 2:
					pola[j, i].transform = polaY2[j];
					break;
				}
				// When the list runs out, the remaining cells get no piece and stay empty. A null
				// list entry also produces an empty cell.
				if (ladunki.Count <= 0)
				{
					continue;
				}
				if (flag)
				{
					pola[j, i].slot = ladunki[0];
					if (ladunki[0] != null)
					{
						ladunki[0].transform.position = pola[j, i].transform.position;
						ladunki[0].x = j;
						ladunki[0].y = i;
					}
					ladunki.RemoveAt(0);
					continue;
				}
				// Each chosen piece is removed from the list, so no piece is placed twice.
				int index = UnityEngine.Random.Range(0, ladunki.Count);
				if (ladunki[index] != null)
				{
					ladunki[index].transform.position = pola[j, i].transform.position;
					ladunki[index].x = j;
					ladunki[index].y = i;
				}
				pola[j, i].slot = ladunki[index];
				ladunki.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Returns false both for a target outside the grid and for an occupied cell.
	/// </summary>
	private bool IsPoleAvailable(MiniLadunek lad, MoveDirection dir)
	{
		switch (dir)
		{
		case MoveDirection.DOWN:
			if (PoleExist(lad.x, lad.y + 1))
			{
				return pola[lad.x, lad.y + 1].slot == null;
			}
			break;
		case MoveDirection.UP:
			if (PoleExist(lad.x, lad.y - 1))
			{
				return pola[lad.x, lad.y - 1].slot == null;
			}
			break;
		case MoveDirection.LEFT:
			if (PoleExist(lad.x - 1, lad.y))
			{
				return pola[lad.x - 1, lad.y].slot == null;
			}
			break;
		case MoveDirection.RIGHT:
			if (PoleExist(lad.x + 1, lad.y))
			{
				return pola[lad.x + 1, lad.y].slot == null;
			}
			break;
		}
		return false;
	}

	private bool PoleExist(int x, int y)
	{
		if (x > -1 && y > -1 && x < 3)
		{
			return y < 3;
		}
		return false;
	}

	public Vector3 GetPolePosition(int x, int y)
	{
		// Before StartInvoke has built the grid, this returns the origin.
		if (pola != null)
		{
			return pola[x, y].transform.position;
		}
		return Vector3.zero;
	}

	public bool MoveToPole(MiniLadunek lad, MoveDirection dir)
	{
		// During a cutscene the press is swallowed: returning true stops MiniLadunek from trying
		// the other directions.
		if (CutsceneManager.Instance.IsPlaying)
		{
			return true;
		}
		if (!IsPoleAvailable(lad, dir))
		{
			return false;
		}
		// AcceptMove reads these fields, not parameters, to know which move to apply.
		this.lad = lad;
		this.dir = dir;
		CutsceneManager.Instance.PlayCutsceneChecked(24, true);
		return true;
	}

	public void AcceptMove(string s, int i)
	{
		// The old cell is cleared before the neighbour is filled and the piece's x or y is
		// shifted. UpdateMe then glides the piece to its new cell.
		pola[lad.x, lad.y].slot = null;
		switch (dir)
		{
		case MoveDirection.DOWN:
			pola[lad.x, lad.y + 1].slot = lad;
			lad.y++;
			lad.UpdateMe();
			break;
		case MoveDirection.UP:
			pola[lad.x, lad.y - 1].slot = lad;
			lad.y--;
			lad.UpdateMe();
			break;
		case MoveDirection.LEFT:
			pola[lad.x - 1, lad.y].slot = lad;
			lad.x--;
			lad.UpdateMe();
			break;
		case MoveDirection.RIGHT:
			pola[lad.x + 1, lad.y].slot = lad;
			lad.x++;
			lad.UpdateMe();
			break;
		}
		// The solved flag is set only on the first winning move. Any non-winning move resets it to
		// 0 and turns the green light off after 0.6 s.
		if (CheckIfWon())
		{
			if (AdventureManager.Instance.GetVariable(30245) == 0)
			{
				AdventureManager.Instance.SetVariable(30245, 1);
				Invoke("WonInvoke", 0.6f);
			}
		}
		else
		{
			AdventureManager.Instance.SetVariable(30245, 0);
			Invoke("PlayingInvoke", 0.6f);
		}
	}

	private void WonInvoke()
	{
		greenLight.SetActive(true);
		// Emission is pulsed for 0.2 s.
		powerOnParticle.enableEmission = true;
		Invoke("DisableParticle", 0.2f);
	}

	private void PlayingInvoke()
	{
		greenLight.SetActive(false);
	}

	private void DisableParticle()
	{
		powerOnParticle.enableEmission = false;
	}

	/// <summary>
	/// The game is won when every cell in row 0 holds a Dodatni piece and every cell in row 2 holds
	/// an Ujemny piece. The middle row is not checked.
	/// </summary>
	private bool CheckIfWon()
	{
		for (int i = 0; i < 3; i++)
		{
			if (pola[i, 0].slot == null || pola[i, 0].slot.ladunek != MiniLadunek.Ladunek.Dodatni)
			{
				return false;
			}
		}
		for (int j = 0; j < 3; j++)
		{
			if (pola[j, 2].slot == null || pola[j, 2].slot.ladunek != MiniLadunek.Ladunek.Ujemny)
			{
				return false;
			}
		}
		return true;
	}
}
