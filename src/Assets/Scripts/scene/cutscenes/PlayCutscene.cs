/*
 * Starts another cutscene by id through the manager's checked play, passing true, and finishes at
 * once.
 */
using UnityEngine;

public class PlayCutscene : Cutscene
{
    public int cutsceneId;
    public PlayCutscene(GameBinaryReader reader): base(reader)
    {
        this.cutsceneId = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        CutsceneManager.Instance.PlayCutsceneChecked(this.cutsceneId, true);
    }
}
