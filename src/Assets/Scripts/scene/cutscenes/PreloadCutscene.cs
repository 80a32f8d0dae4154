/*
 * Fetches an item's data record by id from the adventure manager and asks the scene to preload it.
 * A missing record only logs a warning, and the cutscene always finishes at once.
 */
using UnityEngine;

public class PreloadCutscene : Cutscene
{
    public int itemId;

    public PreloadCutscene(GameBinaryReader reader): base(reader)
    {
        this.itemId = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureItemData item = AdventureManager.Instance.GetItemData(this.itemId);
        if (item == null)
        {
            UnityEngine.Debug.LogWarning("PreloadCutscene: item not found");
            return;
        }
        AdventureScene.Instance.PreloadItem(item);
    }
}
