/*
 * Maps numeric expression ids to integer results for one scene, answering ids 0 through 25 itself
 * and handing every other id to the base evaluator.
 */
using System;
using System.Runtime.CompilerServices;

public class WieliczkaEvaluator : BaseSceneEvaluator
{
    public WieliczkaEvaluator() : base()
    {
    }
    
    /// <summary>
    /// Even ids n test whether variable 2601 + n/2 equals 10, and each odd id returns the constant
    /// 11.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            // Convert.ToInt32 on a bool yields 1 or 0. For example, id 4 reads variable 2603 and
            // returns 1 only when it holds exactly 10.
            case 0: return Convert.ToInt32(__getVar(2601) == 10);
            // No variable is read here, so this result never changes.
            case 1: return Convert.ToInt32(11);
            case 2: return Convert.ToInt32(__getVar(2602) == 10);
            case 3: return Convert.ToInt32(11);
            case 4: return Convert.ToInt32(__getVar(2603) == 10);
            case 5: return Convert.ToInt32(11);
            case 6: return Convert.ToInt32(__getVar(2604) == 10);
            case 7: return Convert.ToInt32(11);
            case 8: return Convert.ToInt32(__getVar(2605) == 10);
            case 9: return Convert.ToInt32(11);
            case 10: return Convert.ToInt32(__getVar(2606) == 10);
            case 11: return Convert.ToInt32(11);
            case 12: return Convert.ToInt32(__getVar(2607) == 10);
            case 13: return Convert.ToInt32(11);
            case 14: return Convert.ToInt32(__getVar(2608) == 10);
            case 15: return Convert.ToInt32(11);
            case 16: return Convert.ToInt32(__getVar(2609) == 10);
            case 17: return Convert.ToInt32(11);
            case 18: return Convert.ToInt32(__getVar(2610) == 10);
            case 19: return Convert.ToInt32(11);
            case 20: return Convert.ToInt32(__getVar(2611) == 10);
            case 21: return Convert.ToInt32(11);
            case 22: return Convert.ToInt32(__getVar(2612) == 10);
            case 23: return Convert.ToInt32(11);
            case 24: return Convert.ToInt32(__getVar(2613) == 10);
            case 25: return Convert.ToInt32(11);
            // Ids outside 0–25, including negative ones, resolve only through the base class.
            default: return base.EvaluateExpression(expressionId);
        }
    }
}
