/*
 * Runs the spider waves of the combat phase using one reusable PajakAgent. Three entry directions
 * are tracked by game variables: 30170 for West, 30172 for East and 30173 for North, where 0 means
 * still open. Variable 30178 records the North rope state: 0 is absent, 1 is lowered and 2 is cut.
 * Each deployment subscribes to the spider's events. A node attack makes the NPC attack, and the
 * end of that attack ends the spider's path. Every death unsubscribes, then redeploys after a
 * random 3.5 to 5 seconds while the NPC is still under attack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PajakManager : MonoBehaviour
{
	/// <summary>
	/// The integer values 0, 1 and 2 double as path ids in DeploySpider and RandomizeEnter; None
	/// marks that no spider has been deployed.
	/// </summary>
	public enum EnterDir { East, West, North, None }
	public GasienicaNPC npc;
	public PajakAgent spider;
	public PajakPath[] enter_east;
	public PajakPath[] enter_west;
	public PajakPath[] enter_north;
	public GameObject pajakLina;
	private EnterDir currDir;

	public OnAnimationEvent wentylator;
	private bool linaCut;

	public void StartCombat()
	{
		spider.gameObject.SetActive(true);
		int state = AdventureManager.Instance.GetVariable(30178);
		// The first wave checks directions in the order West, East, then North; if none is open,
		// the spider stays inactive.
		if (AdventureManager.Instance.GetVariable(30170) == 0) DeploySpider(1);
		else if (AdventureManager.Instance.GetVariable(30172) == 0) DeploySpider(0);
		else if (AdventureManager.Instance.GetVariable(30173) == 0)
		{
			if (state == 0)
				StartCoroutine("SetPajakLine");
			else
				DeploySpider(2);
		}
		else spider.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores the rope pose from 30178 by sampling the last frame of the matching clip, so no
	/// animation replays on entry.
	/// </summary>
	public void Initialize()
	{
		currDir = EnterDir.None;
		spider.gameObject.SetActive(false);
		int state = AdventureManager.Instance.GetVariable(30178);
		if (state == 0)
		{
			pajakLina.SetActive(false);
		}
		if (state == 1)
		{
			pajakLina.SetActive(true);
			pajakLina.SampleAnimation(pajakLina.animation["Lina1"].clip, pajakLina.animation["Lina1"].length);
		}
		if (state == 2)
		{
			pajakLina.SetActive(true);
			pajakLina.SampleAnimation(pajakLina.animation["Lina2Cut"].clip, pajakLina.animation["Lina2Cut"].length);
			linaCut = true;
		}
		// The fan event is needed only while North is still open.
		if (AdventureManager.Instance.GetVariable(30173) == 0)
			wentylator.onAnimationEvent += new OnEvent(PajakLinaCutOff);
	}

	private void PajakLinaCutOff(int id)
	{
		// Removes itself on the first event, so the rope is cut once.
		wentylator.onAnimationEvent -= new OnEvent(PajakLinaCutOff);
		pajakLina.animation.Play("Lina2Cut");
		linaCut = true;
		// A sliding spider that is still moving on the rope dies with it.
		if (!spider.walkState && spider.IsMoving)
			OnDeath();
		AdventureManager.Instance.SetVariable(30178, 2);
	}

	/// <summary>
	/// Returns an open direction that differs from the previous one where possible, or -1 when none
	/// remain.
	/// </summary>
	private int RandomizeEnter()
	{
		List<int> availablePaths = new List<int>();
		if (AdventureManager.Instance.GetVariable(30172) == 0) availablePaths.Add((int)EnterDir.East);
		if (AdventureManager.Instance.GetVariable(30170) == 0) availablePaths.Add((int)EnterDir.West);
		if (AdventureManager.Instance.GetVariable(30173) == 0) availablePaths.Add((int)EnterDir.North);

		int id = -1;
		// When all three directions are open, a random id from 0 to 2 is rerolled until it differs
		// from currDir.
		if (availablePaths.Count > 2)
		{
			do { id = Random.Range(0, 3); }
			while (id == (int)currDir);
		}
		// With two directions open, the first is taken unless it was used last.
		if (availablePaths.Count == 2)
		{
			if (availablePaths[0] != (int)currDir) id = availablePaths[0];
			else id = availablePaths[1];
		}
		// With a single direction open, it may repeat.
		if (availablePaths.Count == 1) id = availablePaths[0];
		return id;
	}
	
	private void DeploySpider(int pathId)
	{
		// -1 from RandomizeEnter means every direction is closed, so combat ends.
		if (pathId == -1)
		{
			npc.PajakiDisable();
			return;
		}
		currDir = (EnterDir)pathId;
		if (currDir == EnterDir.East)
		{
			int randomIndex = UnityEngine.Random.Range(0, enter_east.Length);
			spider.Deploy(enter_east[randomIndex], 0, EnterDir.East);
			AttachSpiderEvents();
		}
		if (currDir == EnterDir.West)
		{
			int randomIndex = UnityEngine.Random.Range(0, enter_west.Length);
			spider.Deploy(enter_west[randomIndex], 0, EnterDir.West);
			AttachSpiderEvents();
		}
		if (currDir == EnterDir.North)
		{
			if (AdventureManager.Instance.GetVariable(30178) == 0)
				StartCoroutine("SetPajakLine");
			else
			{
				int randomIndex = UnityEngine.Random.Range(0, enter_north.Length);
				spider.Deploy(enter_north[randomIndex], 0, EnterDir.North, true);
				AttachSpiderEvents();
				if (!linaCut)
					pajakLina.animation.CrossFade("LinaIdle", 1f);
			}
		}
	}

	private void AttachSpiderEvents()
	{
		spider.onDestinationReached += new PajakAgent.OnDestinationReached(OnDeath);
		spider.onAttackStart += new PajakAgent.OnAttackStart(PrepareAttack);
		// The attack is chosen against this path's nodes, so at least one node can trigger it.
		spider.attackType = npc.ChooseAttack(spider.path);
	}

	/// <summary>
	/// Lowers the rope first, saving state 1, and deploys the sliding spider one second later.
	/// </summary>
	private IEnumerator SetPajakLine()
	{
		pajakLina.SetActive(true);
		pajakLina.animation.Play("Lina1");
		AdventureManager.Instance.SetVariable(30178, 1);
		yield return new WaitForSeconds(1f);
		int randomIndex = UnityEngine.Random.Range(0, enter_north.Length);
		spider.Deploy(enter_north[randomIndex], 0, EnterDir.North, true);
		AttachSpiderEvents();
		pajakLina.animation.CrossFade("LinaIdle", 1f);
	}

	private void PrepareAttack(int spiderId)
	{
		// Unsubscribes at once, so later matching nodes do not start a second attack.
		spider.onAttackStart -= new PajakAgent.OnAttackStart(PrepareAttack);
		npc.onAttackEnd += new GasienicaNPC.OnAttackEnd(AttackEnded);
		npc.Attack();
	}

	private void AttackEnded()
	{
		npc.onAttackEnd -= new GasienicaNPC.OnAttackEnd(AttackEnded);
		// Ending the path raises onDestinationReached, which routes into OnDeath.
		spider.EndOfPath();
	}

	private void OnDeath()
	{
		// Both handlers are removed here, so the next AttachSpiderEvents does not stack
		// duplicates.
		spider.onDestinationReached -= new PajakAgent.OnDestinationReached(OnDeath);
		spider.onAttackStart -= new PajakAgent.OnAttackStart(PrepareAttack);
		spider.PlayDeath();
		if (spider.Dir == EnterDir.North && !linaCut)
			pajakLina.animation.CrossFade("LinaIdle_prosta", 4f);
		if (npc.isUnderAttack)
		{
			// Restarting the coroutine keeps at most one redeploy pending.
			StopCoroutine("DeployDelay");
			StartCoroutine("DeployDelay");
		}
	}

	private IEnumerator DeployDelay()
	{
		// Once all three directions are closed, combat ends before the wait, so the isUnderAttack
		// check after it skips redeploying.
		if (AdventureManager.Instance.GetVariable(30172) == 1 &&
		    AdventureManager.Instance.GetVariable(30170) == 1 &&
		    AdventureManager.Instance.GetVariable(30173) == 1)
			npc.PajakiDisable();
		yield return new WaitForSeconds(Random.Range(3.5f, 5f));
		if (npc.isUnderAttack)
		{
			// While the rope has not been lowered, the next spider always comes from the North.
			if (AdventureManager.Instance.GetVariable(30178) == 0)
				DeploySpider(2);
			else
				DeploySpider(RandomizeEnter());
		}
	}


}
