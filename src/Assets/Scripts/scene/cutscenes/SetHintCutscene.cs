/*
 * Changes an item's hint settings: the cursor icon and three allow flags. The constructor reads an
 * item id and a mask, then one value per set bit in fixed order, an int for the cursor and
 * booleans for the rest. Start resolves and caches the item on first use and applies only the
 * masked values, leaving the others untouched.
 */
using UnityEngine;

public class SetHintCutscene : Cutscene
{
    public int itemId;
    public HintCutsceneFlags flags;
    public AdventureItemHintIcon cursor;
    public bool allowInputHint;
    public bool allowUseHint;
    public bool allowHelpHint;
    public BaseAdventureItem item;

    public SetHintCutscene(GameBinaryReader reader): base(reader)
    {
        this.itemId = reader.ReadInt32();
        this.flags = (HintCutsceneFlags)reader.ReadInt32();
        // Values exist in the stream only for set bits. For example, a mask with CursorInfo and
        // AllowHelpHint reads an int and then a single boolean.
        if((flags & HintCutsceneFlags.CursorInfo) == HintCutsceneFlags.CursorInfo)
        {
            this.cursor = (AdventureItemHintIcon)reader.ReadInt32();
        }
        if((flags & HintCutsceneFlags.AllowInputHint) == HintCutsceneFlags.AllowInputHint)
        {
            this.allowInputHint = reader.ReadBoolean();
        }
        if((flags & HintCutsceneFlags.AllowUseHint) == HintCutsceneFlags.AllowUseHint)
        {
            this.allowUseHint = reader.ReadBoolean();
        }
        if((flags & HintCutsceneFlags.AllowHelpHint) == HintCutsceneFlags.AllowHelpHint)
        {
            this.allowHelpHint = reader.ReadBoolean();
        }
    }

    public override void Start()
    {
        this.IsPlaying = false;

        // A failed lookup only logs a warning and leaves the item unchanged; the next Start tries
        // again.
        if (this.item == null)
        {
            this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
            if (this.item == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("SetHintCutscene::item id \"{0}\" not found", this.itemId));
                return;
            }
        }
        
        if((flags & HintCutsceneFlags.CursorInfo) == HintCutsceneFlags.CursorInfo)
        {
            item.SetHint(this.cursor);
        }
        if((flags & HintCutsceneFlags.AllowInputHint) == HintCutsceneFlags.AllowInputHint)
        {
            item.allowInputHint = this.allowInputHint;
        }
        if((flags & HintCutsceneFlags.AllowUseHint) == HintCutsceneFlags.AllowUseHint)
        {
            item.allowUseHint = this.allowUseHint;
        }
        if((flags & HintCutsceneFlags.AllowHelpHint) == HintCutsceneFlags.AllowHelpHint)
        {
            item.allowHelpHint = this.allowHelpHint;
        }
    }
}
