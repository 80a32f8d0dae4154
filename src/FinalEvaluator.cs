/// <summary>
/// Adds no expressions of its own: every id goes to the base class's EvaluateExpression.
/// </summary>
public class FinalEvaluator : BaseSceneEvaluator {

    public FinalEvaluator() {
    }

    public override int EvaluateExpression(int expressionId) {
        switch (expressionId) {
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
