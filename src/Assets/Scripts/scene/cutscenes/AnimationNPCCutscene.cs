/*
 * Animates an NPC found by its id as an AdventureNPC; a lookup that gave null when the cutscene
 * was read is retried at start, and a still missing NPC logs a warning and returns null.
 */
using UnityEngine;

public class AnimationNPCCutscene : AnimationSequenceCutscene
{
    public int npcId;
    public AdventureNPC npc;

    public AnimationNPCCutscene(GameBinaryReader reader): base(reader)
    {
        this.npcId = reader.ReadInt32();
        ReadSequence(reader);
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(this.npcId);
    }

    protected override GameObject FindAnimatedObject()
    {
        if (this.npc == null)
        {
            this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(this.npcId);
            if (this.npc == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("AnimationNPCCutscene: npc with id {0} cannot be found", this.npcId));
                // A null object makes the base Start end the cutscene at once.
                return null;
            }
        }
        return this.npc.gameObject;
    }
}
