/// <summary>
/// Evaluates a separate table of expression ids through the inherited __getVar, returning 1 or 0
/// for tests and literals as they are. Ids above 15 go to the base class.
/// </summary>
public class GlobalsEvaluator : BaseSceneEvaluator {

    public GlobalsEvaluator() {
    }

    public override int EvaluateExpression(int expressionId) {
        switch (expressionId) {
            case 0:
                return System.Convert.ToInt32(__getVar(802) == 8);
            case 1:
                return System.Convert.ToInt32(7);
            case 2:
                // This is true only for 10 and 11. For example, 12 fails the second test and 9
                // fails the first.
                return System.Convert.ToInt32(__getVar(30014) >= 10 && !(__getVar(30014) > 11));
            case 3:
                return System.Convert.ToInt32(__getVar(30014) == 803);
            case 4:
                return System.Convert.ToInt32(__getVar(802) == 7);
            case 5:
                return System.Convert.ToInt32(8);
            case 6:
                return System.Convert.ToInt32(1);
            case 7:
                return System.Convert.ToInt32(!(__getVar(0) == 0));
            case 8:
                return System.Convert.ToInt32(__getVar(0) == 0);
            case 9:
                // Cases 9 to 12 return fixed flags: case 9 gives 1, and cases 10 to 12 give 0.
                return System.Convert.ToInt32(true);
            case 10:
                return System.Convert.ToInt32(false);
            case 11:
                return System.Convert.ToInt32(false);
            case 12:
                return System.Convert.ToInt32(false);
            case 13:
                return System.Convert.ToInt32(12);
            case 14:
                // This is equivalent to __getVar(0) < 51 * (8 - __getVar(30018)). For example,
                // with 30018 = 6 the bound is 102, so a value of 100 gives 1 and 102 gives 0.
                return System.Convert.ToInt32((__getVar(0) - 3 * (8 - __getVar(30018)) * 17 < 0));
            case 15:
                return System.Convert.ToInt32(__getVar(802) == 8);
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
