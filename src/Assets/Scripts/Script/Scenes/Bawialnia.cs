/// <summary>
/// Turns a numeric expression id into an integer for a scene. Most ids compare one variable read
/// through __getVar with a fixed number and return 1 if they are equal and 0 if not. Other ids
/// return a constant, and any id not listed is passed to the base class. The class keeps no state
/// of its own, so each result depends on what __getVar returns at the moment of the call.
/// </summary>
public class BawialniaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Does no setup of its own; only the base class's parameterless constructor runs.
    /// </summary>
    public BawialniaEvaluator()
    {
    }
    /// <summary>
    /// Each call works out its case from scratch and caches nothing, so asking for the same id
    /// twice can give different answers if the variable changed in between.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            // If __getVar(30015) returns 0, the test is true and Convert.ToInt32(true) gives 1;
            // any other value gives 0.
            case 0: return System.Convert.ToInt32((__getVar(30015) == 0));
            case 1: return System.Convert.ToInt32((__getVar(1417) == 4));
            case 2: return System.Convert.ToInt32((__getVar(1406) == 18));
            case 3: return System.Convert.ToInt32((__getVar(1405) == 12));
            case 4: return System.Convert.ToInt32((__getVar(30247) == 1));
            case 5: return System.Convert.ToInt32((__getVar(1408) == 7));
            case 6: return System.Convert.ToInt32((__getVar(30247) == 1));
            case 7: return System.Convert.ToInt32((__getVar(1414) == 19));
            // Ids 8, 9 and 10 form a group, as do 12 to 14 and 16 to 18: two values of one
            // variable are tested, then variable 1414 is compared with 18.
            case 8: return System.Convert.ToInt32((__getVar(1419) == 7));
            case 9: return System.Convert.ToInt32((__getVar(1419) == 8));
            case 10: return System.Convert.ToInt32((__getVar(1414) == 18));
            // The comparison with 1024 needs an exact match and does not test bits: a stored 1025
            // gives 0 here.
            case 11: return System.Convert.ToInt32(7);
            case 12: return System.Convert.ToInt32((__getVar(1420) == 7));
            case 13: return System.Convert.ToInt32((__getVar(1420) == 8));
            case 14: return System.Convert.ToInt32((__getVar(1414) == 18));
            // Returns 1 whatever the variables hold, and case 27 returns 0 in the same way.
            case 15: return System.Convert.ToInt32(7);
            case 16: return System.Convert.ToInt32((__getVar(1421) == 7));
            // Returns the plain number 19 rather than a 0/1 test result, so the method's results
            // are not limited to 0 and 1.
            case 17: return System.Convert.ToInt32((__getVar(1421) == 8));
            case 18: return System.Convert.ToInt32((__getVar(1414) == 18));
            case 19: return System.Convert.ToInt32(7);
            case 20: return System.Convert.ToInt32((__getVar(1414) == 18));
            case 21: return System.Convert.ToInt32((__getVar(1414) == 18));
            case 22: return System.Convert.ToInt32((__getVar(30020) == 1024));
            case 23: return System.Convert.ToInt32((__getVar(30243) == 1));
            case 24: return System.Convert.ToInt32((__getVar(30244) == 1));
            case 25: return System.Convert.ToInt32((__getVar(1416) == 10));
            case 26: return System.Convert.ToInt32(1);
            case 27: return System.Convert.ToInt32(0);
            case 28: return System.Convert.ToInt32(19);
            case 29: return System.Convert.ToInt32((__getVar(30020) == 1024));
            case 30: return System.Convert.ToInt32(1);
            case 31: return System.Convert.ToInt32(0);
            case 32: return System.Convert.ToInt32((__getVar(1414) == 19));
            case 33: return System.Convert.ToInt32((__getVar(30245) == 1));
            case 34: return System.Convert.ToInt32((__getVar(30020) == 1024));
            case 35: return System.Convert.ToInt32(18);
            case 36: return System.Convert.ToInt32((__getVar(30020) == 1024));
            case 37: return System.Convert.ToInt32((__getVar(1417) == 1));
            // Cases 49 and 50 test the same variable for 10 and 11. For any one value at most one
            // of them gives 1, and both give 0 if it holds neither.
            case 38: return System.Convert.ToInt32((__getVar(1414) == 19));
            case 39: return System.Convert.ToInt32((__getVar(30011) == 1));
            case 40: return System.Convert.ToInt32((__getVar(30012) == 1));
            case 41: return System.Convert.ToInt32((__getVar(30013) == 1));
            case 42: return System.Convert.ToInt32(4);
            case 43: return System.Convert.ToInt32((__getVar(1418) == 1));
            case 44: return System.Convert.ToInt32((__getVar(1414) == 18));
            // From here to case 73, each pair tests one variable for 10 and then returns the
            // constant 11. For example, if __getVar(1422) is 10, case 56 gives 1, while case 57
            // gives 11 in every case.
            case 45: return System.Convert.ToInt32(1);
            case 46: return System.Convert.ToInt32(1);
            case 47: return System.Convert.ToInt32(4);
            case 48: return System.Convert.ToInt32((__getVar(1414) == 18));
            case 49: return System.Convert.ToInt32((__getVar(1416) == 10));
            case 50: return System.Convert.ToInt32((__getVar(1416) == 11));
            case 51: return System.Convert.ToInt32(10);
            case 52: return System.Convert.ToInt32(11);
            case 53: return System.Convert.ToInt32((__getVar(1406) == 19));
            case 54: return System.Convert.ToInt32(18);
            case 55: return System.Convert.ToInt32(19);
            case 56: return System.Convert.ToInt32((__getVar(1422) == 10));
            case 57: return System.Convert.ToInt32(11);
            case 58: return System.Convert.ToInt32((__getVar(1423) == 10));
            case 59: return System.Convert.ToInt32(11);
            case 60: return System.Convert.ToInt32((__getVar(1424) == 10));
            case 61: return System.Convert.ToInt32(11);
            case 62: return System.Convert.ToInt32((__getVar(1428) == 10));
            case 63: return System.Convert.ToInt32(11);
            case 64: return System.Convert.ToInt32((__getVar(1429) == 10));
            case 65: return System.Convert.ToInt32(11);
            case 66: return System.Convert.ToInt32((__getVar(1430) == 10));
            case 67: return System.Convert.ToInt32(11);
            case 68: return System.Convert.ToInt32((__getVar(1425) == 10));
            case 69: return System.Convert.ToInt32(11);
            case 70: return System.Convert.ToInt32((__getVar(1426) == 10));
            case 71: return System.Convert.ToInt32(11);
            case 72: return System.Convert.ToInt32((__getVar(1427) == 10));
            case 73: return System.Convert.ToInt32(11);
            // Any id not matched above, including a negative one or one over 73, goes to the base
            // class's EvaluateExpression, and its result is returned unchanged.
            default: return base.EvaluateExpression(expressionId);
        }
    }
}
