/// <summary>
/// When started, evaluates a scene expression by id and stores the integer result in a game
/// variable by id, finishing immediately; the data stores the variable id first.
/// </summary>
public class EvaluateCutscene : Cutscene {

    public int variableId;
    public int expressionId;

	public EvaluateCutscene (GameBinaryReader reader) : base(reader)
	{
        variableId = reader.ReadInt32();
        expressionId = reader.ReadInt32();
	}
	
	public override void Start()
	{
        int result = AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressionId);
        AdventureManager.Instance.SetVariable(variableId, result);
        IsPlaying = false;
	}
	
}
