/*
 * Animates an adventure item found by its id: the item is looked up when the cutscene is read, and
 * again at start if it was missing then.
 */
using UnityEngine;

public class AnimationItemCutscene : AnimationSequenceCutscene
{
    public int itemId;
    public BaseAdventureItem item;

    public AnimationItemCutscene(GameBinaryReader reader): base(reader)
    {
        // The target id comes before the play mode and clips in the stream, so it must be read
        // first.
        this.itemId = reader.ReadInt32();
        ReadSequence(reader);
        this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
    }

    protected override GameObject FindAnimatedObject()
    {
        if (this.item == null)
        {
            this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
            if (this.item == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("AnimationItemCutscene: item with id {0} cannot be found", this.itemId));
                return null;
            }
        }
        return this.item.gameObject;
    }
}
