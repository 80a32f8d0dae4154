/*
 * Reads a power type and an amount from the data, and when started adds that amount through the
 * scene's IncPower, finishing at once.
 */
using UnityEngine;

public class IncrementPowerCutscene : Cutscene
{
    public AdventureManager.PowerType powerType;
    public int val;

    public IncrementPowerCutscene(GameBinaryReader reader) : base(reader) 
	{
        powerType = (AdventureManager.PowerType) reader.ReadInt32();
        val = reader.ReadInt32();
	}
	
	public override void Start() 
	{
        IsPlaying = false;

        AdventureScene.Instance.IncPower(powerType, val);
	}
}
