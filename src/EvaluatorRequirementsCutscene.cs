/// <summary>
/// Acts as a gate, not an action: CheckRequirements passes only when every listed expression
/// evaluates to nonzero, returning false at the first zero, and an empty list passes. Start does
/// nothing and finishes at once.
/// </summary>
public class EvaluatorRequirementsCutscene : Cutscene
{
    public int[] expressionsIds;

    public EvaluatorRequirementsCutscene(GameBinaryReader reader) : base (reader) 
	{
        expressionsIds = reader.ReadInt32Array();
	}

	public override void Start()
	{
		IsPlaying = false;
	}
	
	public override bool CheckRequirements() 
	{
        BaseSceneEvaluator evaluator = AdventureScene.Instance.sceneEvaluator;

        for (int i = 0; i < expressionsIds.Length; i++)
        {
            if (evaluator.EvaluateExpression(expressionsIds[i]) == 0)
            {
                return false;
            }
        }

		return true;
	}
}
