/*
 * Scene logic that reacts to where the character's path ends, intercepts taps while variable 30389
 * is 1, and toggles the cylinder's input hint. Start builds a list of bit masks for navmesh layers
 * Layer1 to Layer9 so OnPathFound can turn a found path's mask into a layer number. Taps on the
 * surface or on items outside noItems play cutscene 24 instead of their usual handling whenever
 * ViolettStopPlay allows it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StalagnatScene : AdventureScene
{
	public StalagnatCylinder cylinder;
	private List<int> layerMask;
	public NPCController npcController;
	public BroadcastCollider underLewo;
	public BroadcastCollider underPrawo;
	public List<BaseAdventureItem> noItems;
	private int targetMask = 0;
	
	public AdventureItem cylinder_item;
	public override void Start()
	{
		base.Start();
		ItemClicked += ItemInput;
		layerMask = new List<int>();
		for (int i = 1; i < 10; i++)
		{
			// List index i holds the mask of Layer(i+1), so index plus one gives the layer number.
			layerMask.Add(1 << NavMesh.GetNavMeshLayerFromName("Layer" + i));
		}
		npcController.PathFound += OnPathFound;
	}
	
	public override int OnBeforeEnter(bool play)
	{
		int body = AdventureManager.Instance.GetVariable(3441);
		if (body == 1)
		{
			// Variable 3441 moves from 1 to 8 on entry; other values stay.
			AdventureManager.Instance.SetVariable(3441, 8);
		}
		return -1;
	}
	
	public override void Update()
	{
		base.Update();

		if (AdventureManager.IsDeveloper)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				CutsceneManager.Instance.PlayCutscene(28);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				CutsceneManager.Instance.PlayCutscene(27);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				CutsceneManager.Instance.PlayCutscene(29);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				CutsceneManager.Instance.PlayCutscene(17);
			}
			if (Input.GetKeyDown(KeyCode.Alpha5))
			{
				CutsceneManager.Instance.PlayCutscene(16);
			}
		}
	}

	public void ItemInput(BaseAdventureItem item)
	{
		if (!noItems.Contains(item))
		{
			if (AdventureManager.Instance.GetVariable(30389) == 1)
			{
				ViolettStopPlay();
			}
		}
	}
	
	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Up)
		{
			// Only release phases are handled, and other phases skip base handling too; if
			// cutscene 24 plays, the tap is consumed.
			if (!ViolettStopPlay())
			{
				base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
			}
		}
	}

	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Up)
		{
			if (!ViolettStopPlay())
			{
				base.OnSurfaceInput(inputPhase, broadcastCollider);
			}
		}
	}

	private bool ViolettStopPlay()
	{
		if (CanPlayCutscene)
		{
			if (AdventureManager.Instance.GetVariable(30389) == 1)
			{
				CutsceneManager.Instance.PlayCutscene(24);
				return true;
			}
		}
		return false;
	}

	private void OnPathFound(LayerMask mask)
	{
		if (!AdventureScene.Instance.CanPlayCutscene)
		{
			return;
		}

		// A mask not in the list gives IndexOf -1, so targetMask 0, which matches no case below;
		// the Layer8 mask sits at index 7 and gives 8.
		targetMask = (layerMask.IndexOf(mask.value) + 1);

		int body = AdventureManager.Instance.GetVariable(30391);
		if (body == 0)
		{
			return;
		}

		// With variable 30010 at 17 only cutscene 5 can play; otherwise layers 3 or 9 with body 2
		// give cutscene 8, and layer 8 with body 1 gives 7.
		if (AdventureManager.Instance.GetVariable(30010) == 17)
		{
			if (targetMask == 8 && body == 1)
			{
				CutsceneManager.Instance.PlayCutscene(5);
			}
		}
		else
		{
			if (targetMask == 3 || targetMask == 9)
			{
				if (body == 2)
				{
					CutsceneManager.Instance.PlayCutscene(8);
				}
			}

			if (targetMask == 8 && body == 1)
			{
				CutsceneManager.Instance.PlayCutscene(7);
			}
		}
	}

	public void CylinderAllowHint(string s, int p)
	{
		// p 0 disables and p 1 enables the hint; other values leave it unchanged.
		if (p == 0)
		{
			cylinder_item.allowInputHint = false;
		}
		if (p == 1)
		{
			cylinder_item.allowInputHint = true;
		}
		
	}
}
