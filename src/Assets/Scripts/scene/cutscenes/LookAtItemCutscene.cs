/*
 * Makes an NPC turn to look at an item. The constructor looks both up by id, and Start looks them
 * up again if they were missing then. Start takes the transform of the item's master game object
 * as the target, passes it with the now flag to the NPC's LookAt, and finishes at once.
 */
using UnityEngine;

public class LookAtItemCutscene : Cutscene
{
    public int npcId;
    public AdventureNPC npc;
    public int itemId;
    public bool now;
    public Transform lookAtTr;
    public BaseAdventureItem item;

    public LookAtItemCutscene(GameBinaryReader reader): base(reader)
    {
        this.npcId = reader.ReadInt32();
        this.itemId = reader.ReadInt32();
        this.now = reader.ReadBoolean();
        this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(this.npcId);
    }

    public override void Start()
    {
        this.IsPlaying = false;
        
        // The target is resolved only while lookAtTr is null, so later runs reuse the cached
        // transform. If the master game object is null, lookAtTr stays null and is passed on as
        // null.
        if (this.lookAtTr == null)
        {
            // An id of -1 skips the retry lookup.
            if(itemId != -1 && this.item == null)
            {
                this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
                if (this.item == null)
                {
                    UnityEngine.Debug.LogWarning(string.Format("LookAtItemCutscene::item \"{0}\" not found", this.itemId));
                    return;
                }
            }
			
			GameObject targetGameobject = item.GetMasterGameObject();
			if (targetGameobject != null)
			{
				this.lookAtTr = targetGameobject.transform;
			}
        }
        if(npcId != -1 && this.npc == null)
        {
            this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(this.npcId);
            if (this.npc == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("LookAtObjectCutscene::npc \"{0}\" not found", this.npcId));
                return;
            }
        }

        this.npc.LookAt(this.lookAtTr, this.now);
    }
}
