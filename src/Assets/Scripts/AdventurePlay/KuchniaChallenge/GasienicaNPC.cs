/*
 * Runs this NPC's side of the spider fight. CombatPhase caches the attack animation states and
 * starts the looping combat idles. ChooseAttack picks an attack that the spider's path allows, and
 * Attack cross-fades to that clip, schedules its sound and queues three idles behind it. Update
 * watches the playing attack clip, and once it passes a per-clip fraction, AttackEnded raises
 * onAttackEnd. PajakiDisable ends combat, after which cutscene 13 is requested. CombatPhase must
 * run before any Attack, because attackState is only filled there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GasienicaNPC : AdventureNPC
{
	/// <summary>
	/// Each value is a single bit so that PajakNode can store a combined mask of allowed attacks;
	/// Attack below only recognises exact single values.
	/// </summary>
	[Flags]
	public enum AttackType
	{
		Slash 	= 1,
		Thrust1 = 2,
		Thrust2 = 4,
		Stab1 	= 8 ,
		Stab2 	= 16
	}

	public delegate void OnAttackEnd();
	public event OnAttackEnd onAttackEnd;

	public AnimationClip[] attackClip;
	private AnimationState[] attackState;
	public bool isUnderAttack;
	private int idleId = 0;
	/// <summary>
	/// Fixed ten-step pattern read cyclically by QueueIdle: 0 queues CombatIdle1 and 1 queues
	/// CombatIdle2.
	/// </summary>
	private int[] randomIdleLoop = new int[] { 0, 0, 1, 0, 1, 0, 1, 0, 1, 1 }; 

	public AttackType attackType;
	public NPCHeadController npcHeadCombat;
	private List<AttackType> possibleAttack;

	public SoundPlayer[] attackSfx;
	private bool inAttackState;

	public GameObject weapon;
	public GameObject faja;

	public override int OnBeforeEnter(bool play)
	{
		return -1;
	}

	public void CombatPhase()
	{
		LookAtCtrl = npcHeadCombat;
		// Five slots, indexed 0 to 4 in Attack and Update, so attackClip is expected to list the
		// clips in Slash, Thrust1, Thrust2, Stab1, Stab2 order.
		attackState = new AnimationState[5];
		for (int i = 0; i < attackClip.Length; i++)
			attackState[i] = animation[attackClip[i].name];
		animation["CombatIdle1"].wrapMode = WrapMode.Loop;
		animation["CombatIdle2"].wrapMode = WrapMode.Loop;
		isUnderAttack = true;
		inAttackState = false;
		idleId = 0;
		QueueIdle();

	}

	public override void Update()
	{
		// An attack counts as finished before its clip ends, at roughly 29 to 46 percent of its
		// normalized time depending on the clip; AttackEnded clears inAttackState, so it fires
		// once per attack.
		if (inAttackState)
		{
			if (attackState[0].enabled && attackState[0].normalizedTime >= 0.456f)
				AttackEnded();
			if (attackState[1].enabled && attackState[1].normalizedTime >= 0.455)
				AttackEnded();
			if (attackState[2].enabled && attackState[2].normalizedTime >= 0.462f)
				AttackEnded();
			if (attackState[3].enabled && attackState[3].normalizedTime >= 0.305f)
				AttackEnded();
			if (attackState[4].enabled && attackState[4].normalizedTime >= 0.29)
				AttackEnded();
		}
	}

	public AttackType ChooseAttack(PajakPath path)
	{
		possibleAttack = new List<AttackType>();

		foreach (AttackType value in Enum.GetValues(typeof(AttackType)))
		{
			if (path.IsAttackPosible(value))
				possibleAttack.Add(value);
		}

		// Picks uniformly among the attacks the path accepts, because Random.Range on ints
		// excludes the upper bound.
		attackType = possibleAttack[UnityEngine.Random.Range(0, possibleAttack.Count)];

		return attackType;
	}

	private void QueueIdle()
	{
		// Queues the next three pattern entries, wrapping past index 9; for example, idleId 8
		// reads entries 8, 9, 0 and queues CombatIdle2, CombatIdle2, CombatIdle1.
		for (int i = 0; i < 3; i++)
		{
			int currId = idleId + i;
			if (currId >= 10) currId -= 10;
			if (randomIdleLoop[currId] == 0)
				animation.CrossFadeQueued("CombatIdle1");
			if (randomIdleLoop[currId] == 1)
				animation.CrossFadeQueued("CombatIdle2");
		}

	}

	public void Attack()
	{
		if (attackType == AttackType.Slash)
		{
			// PlayMode.StopAll drops the idles queued earlier; the new idles are queued after the
			// attack by QueueIdle below.
			animation.CrossFade(attackState[0].name, 0.3f, PlayMode.StopAll);
			Invoke("PlaySlashSound", 0.2f);
		}
		if (attackType == AttackType.Thrust1)
		{
			animation.CrossFade(attackState[1].name, 0.3f, PlayMode.StopAll);
			Invoke("PlayAttackSound", 0.45f);
		}
		if (attackType == AttackType.Thrust2)
		{
			animation.CrossFade(attackState[2].name, 0.3f, PlayMode.StopAll);
			Invoke("PlayAttackSound", 0.45f);
		}
		if (attackType == AttackType.Stab1)
		{
			animation.CrossFade(attackState[3].name, 0.3f, PlayMode.StopAll);
			Invoke("PlayAttackSound", 0.3f);
		}
		if (attackType == AttackType.Stab2)
		{
			animation.CrossFade(attackState[4].name, 0.3f, PlayMode.StopAll);
			Invoke("PlayAttackSound", 0.3f);
		}
		inAttackState = true;
		// Shifts the idle pattern by one step per attack, so successive attacks are followed by
		// different idle runs.
		idleId++;
		if (idleId >= 10) idleId = 0;
		QueueIdle();
	}

	private void PlaySlashSound()
	{
		attackSfx[0].Play();
	}

	private void PlayAttackSound()
	{
		// Integer Range(1, 4) yields 1, 2 or 3, so attackSfx needs at least four entries; entry 0
		// is reserved for the slash.
		attackSfx[UnityEngine.Random.Range(1, 4)].Play();
	}

	private void AttackEnded()
	{
		inAttackState = false;
		if (onAttackEnd != null)
			onAttackEnd();
		// If combat was disabled while this attack played, the closing cutscene is requested once
		// the attack ends.
		if (!isUnderAttack)
			CutsceneManager.Instance.PlayCutsceneChecked(13, true);
	}

	public void PajakiDisable()
	{
		isUnderAttack = false;
		inAttackState = false;
		// Switching to Once stops the combat idle from looping after the fight.
		animation["CombatIdle1"].wrapMode = WrapMode.Once;
		animation.CrossFade("CombatIdle1", 1f);
		if (!inAttackState)
			CutsceneManager.Instance.PlayCutsceneChecked(13, true);
	}

	public void SchowajBron(string s, int p)
	{
		weapon.SetActive(false);
	}

	public void PokazFaje(string s, int p)
	{
		// Values other than 0 and 1 leave the object unchanged.
		if (p == 0)
			faja.SetActive(false);
		if (p == 1)
			faja.SetActive(true);
	}
}
