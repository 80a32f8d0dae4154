/*
 * Resolves the numeric expression ids of the Wulkan scene to integers in the same way: comparisons
 * of values fetched by __getVar become 1 or 0 through Convert.ToInt32, and constants are returned
 * unchanged. One case returns a value computed from a variable instead. No fields are kept, so
 * each result depends only on the variables at call time. Ids outside 0 to 71 are handled by
 * BaseSceneEvaluator.
 */
using System;

/// <summary>
/// Evaluator dla: Wulkan (Volcano)
/// </summary>
public class WulkanEvaluator : BaseSceneEvaluator
{
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            case 0:
                return Convert.ToInt32(__getVar(30015) == 0);


            // Ids 1 to 12 come in threes for variables 2201 to 2204: a check for 10, a check for
            // 11, and the constant 10. For example, id 8 is 1 when variable 2203 holds 11, and 0
            // when it holds 10.
            case 1:
                return Convert.ToInt32(__getVar(2201) == 10);


            case 2:
                return Convert.ToInt32(__getVar(2201) == 11);


            case 3:
                return Convert.ToInt32(10);


            case 4:
                return Convert.ToInt32(__getVar(2202) == 10);


            case 5:
                return Convert.ToInt32(__getVar(2202) == 11);


            case 6:
                return Convert.ToInt32(10);


            case 7:
                return Convert.ToInt32(__getVar(2203) == 10);


            case 8:
                return Convert.ToInt32(__getVar(2203) == 11);


            case 9:
                return Convert.ToInt32(10);


            case 10:
                return Convert.ToInt32(__getVar(2204) == 10);


            case 11:
                return Convert.ToInt32(__getVar(2204) == 11);


            case 12:
                return Convert.ToInt32(10);


            // Ids 13 to 21 have the same three-part shape with other values: 2230 and 2228 are
            // tested against 4 and 1 with the constant 4, and 2229 against 7 and 8 with the
            // constant 7.
            case 13:
                return Convert.ToInt32(__getVar(2230) == 4);


            case 14:
                return Convert.ToInt32(__getVar(2230) == 1);


            case 15:
                return Convert.ToInt32(4);


            case 16:
                return Convert.ToInt32(__getVar(2228) == 4);


            case 17:
                return Convert.ToInt32(__getVar(2228) == 1);


            case 18:
                return Convert.ToInt32(4);


            case 19:
                return Convert.ToInt32(__getVar(2229) == 7);


            case 20:
                return Convert.ToInt32(__getVar(2229) == 8);


            case 21:
                return Convert.ToInt32(7);


            case 22:
                return Convert.ToInt32(__getVar(30291) == 2);


            case 23:
                return Convert.ToInt32(0);


            case 24:
                return Convert.ToInt32(__getVar(2220) == 1);


            // Ids 25 to 32 check, one variable per id, that variables 2201 to 2204 and 2221 to
            // 2224 hold 10.
            case 25:
                return Convert.ToInt32(__getVar(2201) == 10);


            case 26:
                return Convert.ToInt32(__getVar(2202) == 10);


            case 27:
                return Convert.ToInt32(__getVar(2203) == 10);


            case 28:
                return Convert.ToInt32(__getVar(2204) == 10);


            case 29:
                return Convert.ToInt32(__getVar(2221) == 10);


            case 30:
                return Convert.ToInt32(__getVar(2222) == 10);


            case 31:
                return Convert.ToInt32(__getVar(2223) == 10);


            case 32:
                return Convert.ToInt32(__getVar(2224) == 10);


            case 33:
                return Convert.ToInt32(__getVar(2220) == 4);


            case 34:
                return Convert.ToInt32(1);


            case 35:
                return Convert.ToInt32(4);


            // Returns one more than the value of 30284 rather than a 0/1 result; a value of 3
            // gives 4.
            case 36:
                return Convert.ToInt32(__getVar(30284) + 1);


            case 37:
                return Convert.ToInt32(0);


            // Ids 38 to 45 pair an equality check with the number it compares against: 2214 with
            // 20, then 2215 to 2217 with 21.
            case 38:
                return Convert.ToInt32(__getVar(2214) == 20);


            case 39:
                return Convert.ToInt32(20);


            case 40:
                return Convert.ToInt32(__getVar(2215) == 21);


            case 41:
                return Convert.ToInt32(21);


            case 42:
                return Convert.ToInt32(__getVar(2216) == 21);


            case 43:
                return Convert.ToInt32(21);


            case 44:
                return Convert.ToInt32(__getVar(2217) == 21);


            case 45:
                return Convert.ToInt32(21);


            // Ids 46 to 52 all evaluate the same test, whether 30292 is above 0; a value of 0 or
            // below gives 0 for each of them.
            case 46:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 47:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 48:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 49:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 50:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 51:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 52:
                return Convert.ToInt32(__getVar(30292) > 0);


            case 53:
                return Convert.ToInt32(__getVar(2225) == 11);


            // Ids 53 to 59 join the check of 2225 == 11 with two tests that 30293 is 0, two tests
            // of 30012, and the constants 10 and 11.
            case 54:
                return Convert.ToInt32(__getVar(30293) == 0);


            case 55:
                return Convert.ToInt32(10);


            case 56:
                return Convert.ToInt32(__getVar(30012) == 2);


            case 57:
                return Convert.ToInt32(__getVar(30293) == 0);


            case 58:
                return Convert.ToInt32(11);


            // Less than 2 also counts negative values, so a value of -1 gives 1 here while id 56
            // gives 0.
            case 59:
                return Convert.ToInt32(__getVar(30012) < 2);


            // Ids 60 to 71 pair a check that one of variables 2231 to 2236 equals 10 with the
            // constant 11, in the order 2231, 2232, 2235, 2236, 2233, 2234.
            case 60:
                return Convert.ToInt32(__getVar(2231) == 10);


            case 61:
                return Convert.ToInt32(11);


            case 62:
                return Convert.ToInt32(__getVar(2232) == 10);


            case 63:
                return Convert.ToInt32(11);


            case 64:
                return Convert.ToInt32(__getVar(2235) == 10);


            case 65:
                return Convert.ToInt32(11);


            case 66:
                return Convert.ToInt32(__getVar(2236) == 10);


            case 67:
                return Convert.ToInt32(11);


            case 68:
                return Convert.ToInt32(__getVar(2233) == 10);


            case 69:
                return Convert.ToInt32(11);


            case 70:
                return Convert.ToInt32(__getVar(2234) == 10);


            case 71:
                return Convert.ToInt32(11);


            // Ids not matched above go to the base evaluator unchanged.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
