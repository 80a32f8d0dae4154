/// <summary>
/// Reads a power type and an integer state from the data, and when started passes both to the
/// scene's power visibility setter, finishing at once.
/// </summary>
public class EnablePowerCutscene : Cutscene
{
    public AdventureManager.PowerType powerType;
    public int powerState;

    public EnablePowerCutscene(GameBinaryReader reader) : base(reader) 
	{
        powerType = (AdventureManager.PowerType) reader.ReadInt32();
        powerState = reader.ReadInt32();
	}
	
	public override void Start() 
	{
        IsPlaying = false;

        AdventureScene.Instance.SetPowerVisible(powerType, powerState);
	}
}
