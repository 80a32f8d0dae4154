/*
 * Runs the tower scene. On entry it initializes fire control and the elevator, then builds a
 * single-bit nav mesh mask for each of Layer1 to Layer9. Every LateUpdate it lets Violett's layer
 * change only to layers allowed by the posibleMoves entry of her last layer, and otherwise reverts
 * it. Surface clicks are filtered by CanWalk against the elevator position variable 3808. An
 * elevator start can halt her walk through CanContinueWalk, which uses the target index recorded
 * by OnPathFound. ResetElevator fades out, restores levers, elevator and Violett's position, then
 * fades back in.
 */
using UnityEngine;
using System.Collections.Generic;

public class WiezaScene : AdventureScene
{
	[System.Serializable]
	public class PosibleWalks
	{
		public List<Collider> canMove;
		public List<Collider> canElevator;
		public int elevatorPos;
		public int layerMask;
	}

	public WiezaFireControl fireControl;
	public WiezaWinda winda;
	public PosibleWalks[] posibleMoves;
	public AdventureNPC violett;

	private List<int> layerMask;
	public int[] opositeLayer;

	/// <summary>
	/// -2 means unknown. LateUpdate then adopts Violett's current layer on its next run.
	/// </summary>
	private int lastLayer = -2;
	private int targetMask;
	public ParticleSystem zaworSwist;

	public GameObject[] wajchaItem;

	public Transform resetTransform;

	public override int OnBeforeEnter(bool play)
	{
		// fireControl
		fireControl.Initialize();
		// winda
		winda.FastInitialize();

		// layerMask
		layerMask = new List<int>();
		// Index 0 holds Layer1 and index 8 holds Layer9. Each entry has one bit set, so IndexOf on
		// a layer value gives 0 to 8, or -1 for anything else.
		for (int id = 1; id < 10; id++)
		{
			int layer = NavMesh.GetNavMeshLayerFromName("Layer" + id);
			layerMask.Add(1 << layer);
		}

		violett.NPCController.PathFound += OnPathFound;

		// Restores the layer saved in SaveGame. A stored 1 is treated as unknown.
		lastLayer = AdventureManager.Instance.GetVariable(30426);
		if (lastLayer == 1)
			lastLayer = -2;

		return -1;
	}

	public override void Update()
	{
		base.Update();

		if (AdventureManager.IsDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				// have water power
				HasPower(string.Empty, 1);
			}
		}
	}

	public override void SaveGame( int slot, AdventureManager.SaveMode saveMode, bool now ) {
		AdventureManager.Instance.SetVariable(30426, lastLayer);
		base.SaveGame( slot, saveMode, now);
	}

	public void LateUpdate()
	{
		// Example: with lastLayer equal to layerMask[2], a new layer missing from
		// posibleMoves[2].layerMask is written back to lastLayer. The step is undone.
		if (lastLayer == -2)
			lastLayer = violett.LayerVariableValue;

		int id = layerMask.IndexOf(lastLayer);
		int idNext = layerMask.IndexOf(violett.LayerVariableValue);

		// If either layer is not one of the nine, the rule table cannot apply, so tracking resets
		// to unknown.
		if (id < 0 || id > 8 || idNext < 0 || idNext > 8)
		{
			lastLayer = -2;
			return;
		}

		if ((posibleMoves[id].layerMask & violett.LayerVariableValue) != 0)
			lastLayer = violett.LayerVariableValue;
		else
			violett.LayerVariableValue = lastLayer;
	}

	public void HasPower(string s, int p)
	{
		// Only 0 and 1 change anything. Granting power also sets variable 30009 to 16.
		if (p == 0)
			fireControl.waterPower = false;
		else if (p == 1)
		{
			fireControl.waterPower = true;
			AdventureManager.Instance.SetVariable(30009, 16);
		}
	}

	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Began)
		{
			// A rejected click returns before the cutscene and the detach.
			if (!CanWalk(broadcastCollider.collider))
				return;

			CutsceneManager.Instance.PlayCutsceneChecked(8, true);
			// Violett is detached only while the elevator is standing or waiting, never while it
			// moves.
			if (winda.IsViolettAttached && (winda.CurrState == WiezaWinda.ElevatorState.Standing ||
				winda.CurrState == WiezaWinda.ElevatorState.Waiting))
			{
				winda.DetachViolett();
			}
			base.OnSurfaceUnderInput( inputPhase, broadcastCollider );
		}
	}

	protected override void OnSurfaceInput( InputPhase inputPhase, BroadcastCollider broadcastCollider ) {
		if (inputPhase == InputPhase.Began)
		{
			if (!CanWalk(broadcastCollider.collider))
				return;

			CutsceneManager.Instance.PlayCutsceneChecked(8, true);
			if (winda.IsViolettAttached && (winda.CurrState == WiezaWinda.ElevatorState.Standing ||
				winda.CurrState == WiezaWinda.ElevatorState.Waiting))
			{
				winda.DetachViolett();
			}
			base.OnSurfaceInput( inputPhase, broadcastCollider );
		}
	}

	private bool CanWalk(Collider collider)
	{
		// With an unknown layer any click is allowed. Example: if posibleMoves[id].elevatorPos is
		// 2 and variable 3808 is 2, both collider lists are accepted; if 3808 is 9, as WiezaWinda
		// sets it while moving, only canMove counts.
		int id = layerMask.IndexOf(lastLayer);
		int elevPos = AdventureManager.Instance.GetVariable(3808);

		if (id < 0 || id > 8)
			return true;

		if (posibleMoves[id].elevatorPos == elevPos)
		{
			if (posibleMoves[id].canMove.Contains(collider) || posibleMoves[id].canElevator.Contains(collider))
				return true;
		}
		else if (posibleMoves[id].canMove.Contains(collider))
			return true;

		return false;
	}

	private bool CanContinueWalk()
	{
		int id = layerMask.IndexOf(lastLayer);

		if (id < 0 || id > 8)
			return true;

		// targetMask is an index from OnPathFound. The walk must stop when it equals this layer's
		// opositeLayer entry.
		if (opositeLayer[id] == targetMask)
			return false;

		return true;
	}

	public void ElevatorStarted(string s, int p) {
		if (violett.NPCController.state == NPCController.State.ToTarget &&
			!CanContinueWalk())
		{
			// Clears the target so later checks do not match it again until a new path is found.
			targetMask = -1;
			violett.NPCController.Stop(true);
		}
	}

	private void OnPathFound(LayerMask mask)
	{
		// Turns the path's layer mask into an index of 0 to 8, or -1 if it is not one of the nine
		// single-layer masks.
		targetMask = layerMask.IndexOf(mask.value);
		winda.SetCollider();
	}

	public void ChangeZawor(string s, int p)
	{
		if (p == 1)
			zaworSwist.enableEmission = true;
		if (p == 0)
			zaworSwist.enableEmission = false;
	}

	public void ResetElevator(string s, int p)
	{
		fade.StartFade(FadeType.FadeOut, 1.0f);
		// The handler runs MakeReset once the fade-out completes. Input stays disabled until the
		// fade-in finishes.
		fade.FadeFinished += MyOnFadeFinished;
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "18/reset");

		DisableInput();
	}

	private void MakeReset()
	{
		// The lever variables 3801 to 3807 and the sampled lever poses must agree. This
		// 0,1,0,0,1,1,0 pattern matches the string WiezaWinda.Reset hard-codes.
		AdventureManager.Instance.SetVariable(3801, 0);
		AdventureManager.Instance.SetVariable(3802, 1);
		AdventureManager.Instance.SetVariable(3803, 0);
		AdventureManager.Instance.SetVariable(3804, 0);
		AdventureManager.Instance.SetVariable(3805, 1);
		AdventureManager.Instance.SetVariable(3806, 1);
		AdventureManager.Instance.SetVariable(3807, 0);
		wajchaItem[0].SampleAnimation(wajchaItem[0].animation["wajcha_off"].clip, 0);
		wajchaItem[1].SampleAnimation(wajchaItem[1].animation["wajcha_on"].clip, 0);
		wajchaItem[2].SampleAnimation(wajchaItem[2].animation["wajcha_off"].clip, 0);
		wajchaItem[3].SampleAnimation(wajchaItem[3].animation["wajcha_off"].clip, 0);
		wajchaItem[4].SampleAnimation(wajchaItem[4].animation["wajcha_on"].clip, 0);
		wajchaItem[5].SampleAnimation(wajchaItem[5].animation["wajcha_on"].clip, 0);
		wajchaItem[6].SampleAnimation(wajchaItem[6].animation["wajcha_off"].clip, 0);

		winda.Reset();
		// Sets lastLayer to a fixed single-bit mask instead of unknown, so LateUpdate checks the
		// next move from that layer.
		lastLayer = 64;
		Vector3 resetPoint = resetTransform.position;
		Quaternion resetRotation = resetTransform.rotation;
		violett.SetPosition( ref resetPoint, false );
        violett.SetRotation(ref resetRotation, false);
	}

	private void MyOnFadeFinished(FadeType fadeType)
	{
		// The reset runs while the screen is dark. The fade-in branch unsubscribes so the handler
		// does not pile up across resets.
		if (fadeType == FadeType.FadeOut)
		{
			fade.StartFade(FadeType.FadeIn, 1.0f);
			MakeReset();
		}

		if (fadeType == FadeType.FadeIn)
		{
			fade.FadeFinished -= MyOnFadeFinished;
			EnableInput();
			AdventureManager.Instance.SetVariable(30427, 0);
		}
	}

}
