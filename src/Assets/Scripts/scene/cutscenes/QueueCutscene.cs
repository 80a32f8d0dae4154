/*
 * Hands a cutscene id to the cutscene manager's queue and finishes at once, without waiting for
 * the queued cutscene.
 */
using UnityEngine;

public class QueueCutscene : Cutscene
{
    public int cutsceneId;
    public QueueCutscene(GameBinaryReader reader): base(reader)
    {
        this.cutsceneId = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        CutsceneManager.Instance.QueueCutscene(this.cutsceneId);
    }
}
