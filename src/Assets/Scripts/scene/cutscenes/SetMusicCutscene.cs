/*
 * Sets the named track through the sound system with the Repeat and Music flags, and finishes at
 * once.
 */
using UnityEngine;

public class SetMusicCutscene : Cutscene
{
    public string musicName;
    public SetMusicCutscene(GameBinaryReader reader): base(reader)
    {
        this.musicName = reader.ReadString();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        SoundSystem.Instance.SetMusic(SoundSystem.SoundPlayFlags.Repeat | SoundSystem.SoundPlayFlags.Music, this.musicName);
    }
}
