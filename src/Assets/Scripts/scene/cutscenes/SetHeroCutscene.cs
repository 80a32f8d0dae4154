using UnityEngine;

public class SetHeroCutscene : Cutscene
{
    public int heroId;

    public SetHeroCutscene(GameBinaryReader reader): base(reader)
    {
        this.heroId = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.CurrentHeroId = this.heroId;
    }
}
