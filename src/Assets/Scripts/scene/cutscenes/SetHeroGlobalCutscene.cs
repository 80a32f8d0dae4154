/*
 * Sets up to three permission flags on an item. The constructor reads an item id and a mask, then
 * one boolean for each set bit, in fixed order. Start resolves and caches the item on first use
 * and copies only the masked values. Flags whose bits are clear keep their current value on the
 * item.
 */
using UnityEngine;

public class SetHeroGlobalCutscene : Cutscene
{
    public int itemId;
    public HeroGlobalCutsceneFlags flags;
    public bool allowViolettHmmCutscene;
    public bool allowViolettUseWithHmmCutscene;
    public bool allowViolettNoNoCutscene;
    public BaseAdventureItem item;

    public SetHeroGlobalCutscene(GameBinaryReader reader): base(reader)
    {
        this.itemId = reader.ReadInt32();
        this.flags = (HeroGlobalCutsceneFlags)reader.ReadInt32();
        
        // A boolean is present only for each set bit, so the read order must match how the stream
        // was written. For example, a mask with only the first and third bits set reads exactly
        // two booleans.
        if((flags & HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettHmmCutscene)
        {
            this.allowViolettHmmCutscene = reader.ReadBoolean();
        }
        
        if((flags & HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene)
        {
            this.allowViolettUseWithHmmCutscene = reader.ReadBoolean();
        }
        
        if((flags & HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) == HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene)
        {
            this.allowViolettNoNoCutscene = reader.ReadBoolean();
        }
    }

    public override void Start()
    {
        this.IsPlaying = false;

        // A failed lookup returns without changing anything and is retried on the next Start.
        if (this.item == null)
        {
            this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
            if (this.item == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("SetHeroGlobalCutscene::item id \"{0}\" not found", this.itemId));
                return;
            }
        }
        
        if((flags & HeroGlobalCutsceneFlags.AllowViolettHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettHmmCutscene)
        {
            item.allowViolettHmmCutscene = this.allowViolettHmmCutscene;
        }
        
        if((flags & HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene) == HeroGlobalCutsceneFlags.AllowViolettUseWithHmmCutscene)
        {
            item.allowViolettUseWithHmmCutscene = this.allowViolettUseWithHmmCutscene;
        }
        
        if((flags & HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene) == HeroGlobalCutsceneFlags.AllowViolettNoNoCutscene)
        {
            item.allowViolettNoNoCutscene = this.allowViolettNoNoCutscene;
        }
    }
}
