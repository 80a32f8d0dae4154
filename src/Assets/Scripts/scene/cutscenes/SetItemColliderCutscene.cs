/*
 * Enables or disables an item's colliders by passing the stored state and recursive flag to
 * SetColliderEnabled. The item is looked up in the constructor and again at Start if it was
 * missing. A still-missing item only logs a warning, and Start always finishes at once.
 */
using UnityEngine;

public class SetItemColliderCutscene : Cutscene
{
    public int itemId;
    public bool state;
    public bool recursively;
    public BaseAdventureItem item;

    public SetItemColliderCutscene(GameBinaryReader reader): base(reader)
    {
        this.itemId = reader.ReadInt32();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();
        this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
    }

    public override void Start()
    {
        this.IsPlaying = false;

        if (this.item == null)
        {
            this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
            if (this.item == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("SetItemColliderCutscene::item id \"{0}\" not found", this.itemId));
            }
        }
        if (this.item != null)
        {
            this.item.SetColliderEnabled(this.state, this.recursively);
        }
    }
}
