/*
 * Turns an NPC toward a scene object found by name and waits until the controller reports the turn
 * done. Start retries the target search, optionally stops the NPC, subscribes to WalkFinished and
 * calls RotateTo. It stays playing until OnWalkFinished clears IsPlaying and unsubscribes. Stop
 * also unsubscribes, and halts the NPC if the turn was still running. Any failed precondition
 * makes Start finish at once with a warning.
 */
using UnityEngine;

public class RotateToCutscene : Cutscene
{
    public GameObject rotateToGameObject;
    public AdventureNPC npc;
    public string rotationTo;
    public bool needStop;

    public RotateToCutscene(GameBinaryReader reader): base(reader)
    {
        this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>(reader.ReadInt32());
        this.rotationTo = reader.ReadString();
        this.needStop = reader.ReadBoolean();
        this.FindParams();
    }

    public override void Initialize()
    {
        base.Initialize();

        if (this.npc == null)
        {
            UnityEngine.Debug.LogWarning("[WalkCutscene::Initialize] NPC item not found");
        }
    }
    
	/// <summary>
	/// The search runs only when a name is given and no target is cached, so a failed search
	/// repeats on every Start. GameObject.Find returns only active objects.
	/// </summary>
	protected void FindParams()
	{
		if (string.IsNullOrEmpty(this.rotationTo))
		{
			return;
		}
		
        if (this.rotateToGameObject == null)
        {
            this.rotateToGameObject = GameObject.Find(this.rotationTo);
            if (this.rotateToGameObject == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("[WalkCutscene::WalkCutscene] cannot find rotate to target gameobject: \"{0}\"", this.rotationTo));                
            }
        }
	}

    public override void Start()
    {
        base.Start();
		FindParams();
        if (this.npc != null && this.npc.NPCController != null && this.rotateToGameObject != null)
        {
            this.IsPlaying = true;

            if (needStop)
            {
                this.npc.NPCController.Stop(true);
            }

            // The handler is attached before RotateTo, so it is in place even if the turn finishes
            // during that call.
            this.npc.NPCController.WalkFinished += this.OnWalkFinished;
            this.npc.NPCController.RotateTo(this.rotateToGameObject, this.needStop);
        }
        else
        {
            UnityEngine.Debug.LogWarning("rotateto cutscene failed");
            this.IsPlaying = false;
        }
    }

    public override void Stop()
    {
        // IsPlaying is read before base.Stop, so the NPC is halted only if the turn was still in
        // progress when Stop was called.
        bool playing = this.IsPlaying;
        base.Stop();
        if (this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.WalkFinished -= this.OnWalkFinished;
        }
        if (playing && this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.Stop(false);            
        }

    }
	
	private void OnWalkFinished()
	{
        if(DebuggerLog.Cutscenes) Debug.Log("[RotateToCutscene] OnWalkFinished");
		IsPlaying = false;
        if (this.npc != null && this.npc.NPCController != null)
        {
            this.npc.NPCController.WalkFinished -= this.OnWalkFinished;
        }
	}
}
