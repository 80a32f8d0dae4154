/*
 * Scene script for this challenge. Entering the scene initializes the drawer minigame and the
 * spiders, and CombatPhase starts the spiders and the NPC's combat together. A click on the
 * surface, or on any item not listed in noItems, plays a zoom-out cutscene when variable 30184 is
 * 1. Each frame, the scene compares Violett's layer value with the previous frame's value and
 * shows or hides her shadow, or changes its render queue, for specific transitions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class KuchniaScene : AdventureScene
{
	public SzufladyMinigra szuflady;
	public PajakManager pajaki;
	public GasienicaNPC gasienica;

	public List<BaseAdventureItem> noItems;

	public AdventureNPC violettNPC;
	public GameObject violettShadow;
	private int lastLayer = -1;

	public override void Start()
	{
		base.Start();
		// Routes every item click through ItemInput so that most clicks also zoom out.
		ItemClicked += new ItemClikedEventHandler(ItemInput);
	}

	public void ItemInput(BaseAdventureItem item)
	{
		if (!noItems.Contains(item))
			ZoomOut();
	}

	public override int OnBeforeEnter(bool play)
	{
		szuflady.Initialize();
		pajaki.Initialize();
		return -1;
	}

	public override void Update()
	{
		base.Update();
		// Developer-only shortcuts that trigger cutscenes and set an inventory entry directly.
		if (AdventureManager.IsDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
				CutsceneManager.Instance.PlayCutscene(73);
			if (Input.GetKeyDown(KeyCode.Alpha2))
				CutsceneManager.Instance.PlayCutscene(74);
			if (Input.GetKeyDown(KeyCode.Alpha3))
				CutsceneManager.Instance.PlayCutscene(75);
			if (Input.GetKeyDown(KeyCode.Alpha4))
				CutsceneManager.Instance.PlayCutscene(72);
			if (Input.GetKeyDown(KeyCode.Alpha5))
				InventorySet(1850, "szklanka", 0);
		}

		// lastLayer starts at -1, so the first frame only records the layer; after that, the
		// shadow pose and queue are resampled from the current layer before transitions are
		// checked.
		if (lastLayer != -1) InitViolettShadow();

		// Each check fires only on the frame the layer changes between the two listed values; for
		// example, 128 to 256 hides the shadow, and 256 to 128 shows it again.
		if (lastLayer == 64 && violettNPC.LayerVariableValue == 256)
			ChangeShadowQueue(string.Empty, 410);
		if (lastLayer == 256 && violettNPC.LayerVariableValue == 128)
			ShadowShow();
		if (lastLayer == 256 && violettNPC.LayerVariableValue == 64)
			ChangeShadowQueue(string.Empty, 501);
		if (lastLayer == 128 && violettNPC.LayerVariableValue == 256)
			ShadowHide();
		if (lastLayer == 128 && violettNPC.LayerVariableValue == 512)
			ShadowHide();
		if (lastLayer == 512 && violettNPC.LayerVariableValue == 128)
			ShadowShow();
		if (lastLayer == 1024 && violettNPC.LayerVariableValue == 131072)
			ShadowHide();
		if (lastLayer == 131072 && violettNPC.LayerVariableValue == 1024)
			ShadowShow();

		// Must come after the checks so that the next frame compares against this frame's value.
		lastLayer = violettNPC.LayerVariableValue;
	}
	
	public void CombatPhase(string s, int p)
	{
		pajaki.StartCombat();
		gasienica.CombatPhase();
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputStarted)
		{
			ZoomOut();
		}
		base.OnSurfaceInput(inputPhase, broadcastCollider);
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputStarted)
		{
			ZoomOut();
		}
		base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
	}

	private void ZoomOut()
	{
		// Cutscene 131 is requested only when variable 30184 equals 1.
		if (AdventureManager.Instance.GetVariable(30184) == 1)
			CutsceneManager.Instance.PlayCutsceneChecked(131, true);
	}

	public void ChangeShadowState(string s, int p)
	{
		if (p == 0) ShadowHide();
		if (p == 1) ShadowShow();
	}

	public void ChangeShadowQueue(string s, int p)
	{
		// Cancels a pending delayed show, so a 410 change cannot override a newer 501 change.
		StopCoroutine("ShadowWaitForShow");
		if (p == 501)
		{
			ShadowShow(0.7f);
			violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(501);
		}
		if (p == 410)
		{
			// Hides three times faster, then after 0.333 seconds switches to queue 410 and shows
			// again.
			ShadowHide(3f);
			StartCoroutine("ShadowWaitForShow");
		}
	}

	private void ShadowShow(float speed = 1)
	{
		// Showing plays the shadow clip backwards from its end, so the clip's start is the visible
		// pose and its end is the hidden pose.
		violettShadow.animation.Play("violett_shadow");
		violettShadow.animation["violett_shadow"].speed = -1 * speed;
		violettShadow.animation["violett_shadow"].normalizedTime = 1f;
	}

	private void ShadowHide(float speed = 1)
	{
		// Hiding plays the same clip forward from its start.
		violettShadow.animation.Play("violett_shadow");
		violettShadow.animation["violett_shadow"].speed = speed;
		violettShadow.animation["violett_shadow"].normalizedTime = 0f;
	}

	private IEnumerator ShadowWaitForShow()
	{
		yield return new WaitForSeconds(0.333f);
		violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(410);
		ShadowShow();
	}

	private void InitViolettShadow()
	{
		// Layers 512, 131072 and 256 start hidden (clip end); all others start visible (clip
		// start). Only layer 64 uses render queue 501.
		if (violettNPC.LayerVariableValue == 512 || violettNPC.LayerVariableValue == 131072 || violettNPC.LayerVariableValue == 256)
			violettShadow.SampleAnimation(violettShadow.animation["violett_shadow"].clip, 1f);
		else
			violettShadow.SampleAnimation(violettShadow.animation["violett_shadow"].clip, 0f);

		if (violettNPC.LayerVariableValue == 64)
			violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(501);
		else
			violettShadow.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(410);
	}
}
