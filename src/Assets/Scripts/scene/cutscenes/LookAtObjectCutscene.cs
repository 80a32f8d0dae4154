/*
 * Makes an NPC look at a scene object found by its hierarchy path. The constructor reads the NPC
 * id, path and now flag, and looks up the NPC. Start finds the object with GameObject.Find and
 * caches its transform, retries the NPC lookup if needed, calls LookAt and finishes at once.
 * GameObject.Find returns only active objects.
 */
using UnityEngine;

public class LookAtObjectCutscene : Cutscene
{
    public int npcId;
    public AdventureNPC npc;
    public string objPath;
    public bool now;
    public Transform lookAtTr;

    public LookAtObjectCutscene(GameBinaryReader reader): base(reader)
    {
        this.npcId = reader.ReadInt32();
        this.objPath = reader.ReadString();
        this.now = reader.ReadBoolean();
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(this.npcId);
    }

    public override void Start()
    {
        this.IsPlaying = false;
        
        // With an empty path no search happens, and whatever lookAtTr already holds (null unless
        // set from outside) goes to LookAt.
        if (!string.IsNullOrEmpty (objPath) && this.lookAtTr == null)
        {
		    if (DebuggerLog.Cutscenes) UnityEngine.Debug.Log("Looking for Look...");
            GameObject go = GameObject.Find(this.objPath);
            if (go != null) 
			{
				this.lookAtTr = go.transform;
			    if (DebuggerLog.Cutscenes) UnityEngine.Debug.Log("...Found..." + this.lookAtTr.name);
			}
			 
            // A missing target ends Start before the NPC is touched. The next Start searches
            // again, because lookAtTr is still null.
            if (this.lookAtTr == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("LookAtObjectCutscene::object \"{0}\" not found", this.objPath));
                return;
            }
        }
        else           
		    if (DebuggerLog.Cutscenes) UnityEngine.Debug.Log("...Theres no need to look for target...");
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
