/*
 * Has no data of its own; when started it cancels the current inventory use and finishes
 * immediately.
 */
using UnityEngine;

public class InventoryCancelUseCutscene : Cutscene {

	public InventoryCancelUseCutscene (GameBinaryReader reader) : base(reader)
	{
	}
	
	public override void Start()
	{
        IsPlaying = false;
        AdventureScene.Instance.InventoryCancelUse();
	}
}
