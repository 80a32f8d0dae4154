/// <summary>
/// Evaluates expression ids for a second scene in the same way as the other evaluators: it reads
/// values through the inherited __getVar, turns tests into 1 or 0, and returns literals and
/// plus-one counts as they are. The ids form their own table, so id 0 here tests __getVar(30015)
/// rather than the read used by id 0 in the other scenes. Which evaluator handles a call decides
/// the result. Ids above 88 fall through to the base class.
/// </summary>
public class CzajnikEvaluator : BaseSceneEvaluator {

    public CzajnikEvaluator() {
    }

    /// <summary>
    /// Each case computes its value from reads made during the call. Comparisons give 1 or 0, and
    /// arithmetic cases give the computed number.
    /// </summary>
    public override int EvaluateExpression(int expressionId) {
        switch (expressionId) {
            case 0:
                return System.Convert.ToInt32(__getVar(30015) == 0);
            case 1:
                return System.Convert.ToInt32(__getVar(30154) == 0);
            case 2:
                return System.Convert.ToInt32(__getVar(30151) == 0);
            case 3:
                // Cases 3, 5 and 7 together step a counter toward 5. For example, a read of 4
                // gives 1 from case 3, 5 from case 5 and 0 from case 7. A read of 5 gives 0 from
                // case 3 and 1 from case 7.
                return System.Convert.ToInt32((__getVar(30156) < 5));
            case 4:
                // Cases 4, 8 and 28 negate the test in cases 30 and 49. A value of 2 gives 1 here,
                // because only exactly 1 makes the test false.
                return System.Convert.ToInt32(!(__getVar(30150) == 1));
            case 5:
                return System.Convert.ToInt32(__getVar(30156) + 1);
            case 6:
                return System.Convert.ToInt32(__getVar(30151) == 0);
            case 7:
                return System.Convert.ToInt32(__getVar(30156) == 5);
            case 8:
                return System.Convert.ToInt32(!(__getVar(30150) == 1));
            case 9:
                return System.Convert.ToInt32(0);
            case 10:
                return System.Convert.ToInt32(__getVar(411) == 7);
            case 11:
                return System.Convert.ToInt32(__getVar(416) == 4);
            case 12:
                return System.Convert.ToInt32(1);
            case 13:
                return System.Convert.ToInt32(__getVar(30248) + 1);
            case 14:
                // Case 13 returns the next value and case 14 checks for exactly 3. A read of 4 or
                // more makes case 14 return 0 again, because it tests for equality rather than a
                // threshold.
                return System.Convert.ToInt32(__getVar(30248) == 3);
            case 15:
                return System.Convert.ToInt32(4);
            case 16:
                return System.Convert.ToInt32(__getVar(411) == 8);
            case 17:
                return System.Convert.ToInt32(7);
            case 18:
                return System.Convert.ToInt32(__getVar(412) == 7);
            case 19:
                return System.Convert.ToInt32(__getVar(412) == 8);
            case 20:
                return System.Convert.ToInt32(7);
            case 21:
                return System.Convert.ToInt32(__getVar(414) == 7);
            case 22:
                return System.Convert.ToInt32(__getVar(414) == 8);
            case 23:
                return System.Convert.ToInt32(7);
            case 24:
                return System.Convert.ToInt32(__getVar(30151) == 1);
            case 25:
                return System.Convert.ToInt32(__getVar(30151) == 0);
            case 26:
                return System.Convert.ToInt32(__getVar(402) == 4);
            case 27:
                return System.Convert.ToInt32(__getVar(30152) == 1);
            case 28:
                return System.Convert.ToInt32(!(__getVar(30150) == 1));
            case 29:
                return System.Convert.ToInt32(__getVar(30150) == 0);
            case 30:
                return System.Convert.ToInt32(__getVar(30150) == 1);
            case 31:
                return System.Convert.ToInt32(__getVar(30150) == 2);
            case 32:
                return System.Convert.ToInt32(__getVar(30153) == 1);
            case 33:
                return System.Convert.ToInt32(__getVar(30150) == 0);
            case 34:
                return System.Convert.ToInt32(__getVar(30153) == 1);
            case 35:
                return System.Convert.ToInt32(__getVar(417) == 1);
            case 36:
                return System.Convert.ToInt32(__getVar(417) + 1);
            case 37:
                return System.Convert.ToInt32(2);
            case 38:
                return System.Convert.ToInt32(__getVar(30150) == 0);
            case 39:
                return System.Convert.ToInt32(__getVar(30153) == 1);
            case 40:
                // Case 40 uses less than 1, so 0 and negative reads give 1. Cases 36 and 41 both
                // return the read plus one.
                return System.Convert.ToInt32((__getVar(417) < 1));
            case 41:
                return System.Convert.ToInt32(__getVar(417) + 1);
            case 42:
                return System.Convert.ToInt32(__getVar(30150) == 2);
            case 43:
                return System.Convert.ToInt32(1);
            case 44:
                return System.Convert.ToInt32(1);
            case 45:
                return System.Convert.ToInt32(0);
            case 46:
                return System.Convert.ToInt32(__getVar(30148) == 0);
            case 47:
                return System.Convert.ToInt32(__getVar(30151) == 0);
            case 48:
                return System.Convert.ToInt32(__getVar(402) == 12);
            case 49:
                return System.Convert.ToInt32(__getVar(30150) == 1);
            case 50:
                // Because && binds tighter than ||, this reads as A == 2 || (A == 1 && (B == 4 ||
                // C == 1)). For example, with 30150 = 1, 402 = 12 and 30151 = 1 the result is 1.
                // With 30150 = 0 the result is 0 whatever the other reads are.
                return System.Convert.ToInt32(__getVar(30150) == 2 || __getVar(30150) == 1 && (__getVar(402) == 4 || __getVar(30151) == 1));
            case 51:
                // This repeats case 50 exactly, so editing one leaves the other unchanged.
                return System.Convert.ToInt32(__getVar(30150) == 2 || __getVar(30150) == 1 && (__getVar(402) == 4 || __getVar(30151) == 1));
            case 52:
                // Cases 52 and 53 are complements, and so are 56 and 57 with respect to each
                // other's negation. In fact 56 and 57 are identical tests.
                return System.Convert.ToInt32(!(__getVar(408) == 1));
            case 53:
                return System.Convert.ToInt32(__getVar(408) == 1);
            case 54:
                return System.Convert.ToInt32(__getVar(30153) == 1);
            case 55:
                return System.Convert.ToInt32(12);
            case 56:
                return System.Convert.ToInt32(__getVar(409) == 1);
            case 57:
                return System.Convert.ToInt32(__getVar(409) == 1);
            case 58:
                return System.Convert.ToInt32(4);
            case 59:
                return System.Convert.ToInt32(__getVar(30149) == 1);
            case 60:
                return System.Convert.ToInt32(__getVar(402) == 12);
            case 61:
                return System.Convert.ToInt32(__getVar(30151) == 1);
            case 62:
                return System.Convert.ToInt32(0);
            case 63:
                return System.Convert.ToInt32(4);
            case 64:
                return System.Convert.ToInt32(0);
            case 65:
                return System.Convert.ToInt32(__getVar(30020) == 402);
            case 66:
                return System.Convert.ToInt32(__getVar(402) == 4);
            case 67:
                return System.Convert.ToInt32(__getVar(30155) == 0);
            case 68:
                return System.Convert.ToInt32(__getVar(30151) == 1);
            case 69:
                return System.Convert.ToInt32(12);
            case 70:
                // Cases 70 to 87 pair a test for 10 with the literal 11. The ids run 418 to 420,
                // then 424 to 426, then 421 to 423, so the case order does not follow the id
                // order.
                return System.Convert.ToInt32(__getVar(418) == 10);
            case 71:
                return System.Convert.ToInt32(11);
            case 72:
                return System.Convert.ToInt32(__getVar(419) == 10);
            case 73:
                return System.Convert.ToInt32(11);
            case 74:
                return System.Convert.ToInt32(__getVar(420) == 10);
            case 75:
                return System.Convert.ToInt32(11);
            case 76:
                return System.Convert.ToInt32(__getVar(424) == 10);
            case 77:
                return System.Convert.ToInt32(11);
            case 78:
                return System.Convert.ToInt32(__getVar(425) == 10);
            case 79:
                return System.Convert.ToInt32(11);
            case 80:
                return System.Convert.ToInt32(__getVar(426) == 10);
            case 81:
                return System.Convert.ToInt32(11);
            case 82:
                return System.Convert.ToInt32(__getVar(421) == 10);
            case 83:
                return System.Convert.ToInt32(11);
            case 84:
                return System.Convert.ToInt32(__getVar(422) == 10);
            case 85:
                return System.Convert.ToInt32(11);
            case 86:
                return System.Convert.ToInt32(__getVar(423) == 10);
            case 87:
                return System.Convert.ToInt32(11);
            case 88:
                return System.Convert.ToInt32(__getVar(30151) == 0);
            default:
                // Ids without a case here go to BaseSceneEvaluator.
                return base.EvaluateExpression(expressionId);
        }
    }
}
