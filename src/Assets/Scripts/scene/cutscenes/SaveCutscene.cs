/*
 * Saves the game into the slot number read from the stream and finishes at once.
 */
using UnityEngine;

public class SaveCutscene : Cutscene
{
    public int slot;
    public SaveCutscene(GameBinaryReader reader): base(reader)
    {
        this.slot = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureManager.Instance.SaveGame(this.slot);
    }
}
