/// <summary>
/// Turns an integer expression id into an integer result for the labyrinth evaluator. A switch
/// either returns a fixed constant or runs a test on values obtained from `__getVar` by numeric id.
/// `Convert.ToInt32` turns each test into 1 for true and 0 for false. Ids with no case go to the
/// base class. The class declares no fields, so each result depends only on the id and on what
/// `__getVar` returns at that moment.
/// </summary>
public class LabiryntEvaluator : BaseSceneEvaluator
{
	public LabiryntEvaluator()
	{
	}
	
	public override int EvaluateExpression(int expressionId)
	{
		switch (expressionId)
		{
		case 0:
			// Negated test: any value other than 1, including 0 or a negative, yields 1, and only
			// exactly 1 yields 0. For the same value of 30015, id 7 gives the opposite result.
			return System.Convert.ToInt32(!(__getVar(30015) == 1));
		case 1:
			// The short-circuit `||` stops at the first match, so with 6 the later calls are
			// skipped. A value of 3 fails all three comparisons here and is matched by id 2
			// instead.
			return System.Convert.ToInt32(__getVar(30001) == 6 || __getVar(30001) == 0 || __getVar(30001) == 255);
		case 2:
			return System.Convert.ToInt32(__getVar(30001) == 3);
		case 3:
			return System.Convert.ToInt32(__getVar(30001) == 4);
		case 4:
			return System.Convert.ToInt32(1);
		case 5:
			return System.Convert.ToInt32(__getVar(30001) == 5);
		case 6:
			return System.Convert.ToInt32(__getVar(30001) == 1);
		case 7:
			return System.Convert.ToInt32(__getVar(30015) == 1);
		case 8:
			return System.Convert.ToInt32(0);
		case 9:
			return System.Convert.ToInt32(1);
		case 10:
			return System.Convert.ToInt32(0);
		case 11:
			return System.Convert.ToInt32(__getVar(641) == 10);
		case 12:
			return System.Convert.ToInt32(__getVar(30160) == 0);
		case 13:
			return System.Convert.ToInt32(11);
		case 14:
			return System.Convert.ToInt32(__getVar(624) == 10);
		case 15:
			return System.Convert.ToInt32(11);
		case 16:
			return System.Convert.ToInt32(__getVar(625) == 10);
		case 17:
			return System.Convert.ToInt32(11);
		case 18:
			return System.Convert.ToInt32(__getVar(626) == 10);
		case 19:
			return System.Convert.ToInt32(11);
		case 20:
			return System.Convert.ToInt32(__getVar(627) == 10);
		case 21:
			return System.Convert.ToInt32(11);
		case 22:
			return System.Convert.ToInt32(__getVar(628) == 10);
		case 23:
			return System.Convert.ToInt32(11);
		case 24:
			return System.Convert.ToInt32(__getVar(629) == 10);
		case 25:
			return System.Convert.ToInt32(11);
		case 26:
			return System.Convert.ToInt32(__getVar(630) == 10);
		case 27:
			return System.Convert.ToInt32(__getVar(635) == 7);
		case 28:
			// Mixes two variables: the result is 1 if 630 is 11 or 635 is 8. Ids 27 and 43 test
			// 635 against 7, so for one value of 635 those ids and the second half of this test
			// cannot both be true.
			return System.Convert.ToInt32(__getVar(630) == 11 || __getVar(635) == 8);
		case 29:
			return System.Convert.ToInt32(11);
		case 30:
			return System.Convert.ToInt32(__getVar(631) == 10);
		case 31:
			return System.Convert.ToInt32(11);
		case 32:
			return System.Convert.ToInt32(__getVar(632) == 10);
		case 33:
			return System.Convert.ToInt32(11);
		case 34:
			return System.Convert.ToInt32(__getVar(633) == 8);
		case 35:
			return System.Convert.ToInt32(7);
		case 36:
			return System.Convert.ToInt32(8);
		case 37:
			return System.Convert.ToInt32(__getVar(633) == 7);
		case 38:
			return System.Convert.ToInt32(__getVar(634) == 8);
		case 39:
			return System.Convert.ToInt32(7);
		case 40:
			return System.Convert.ToInt32(8);
		case 41:
			return System.Convert.ToInt32(__getVar(634) == 7);
		case 42:
			return System.Convert.ToInt32(7);
		case 43:
			return System.Convert.ToInt32(__getVar(635) == 7);
		case 44:
			return System.Convert.ToInt32(7);
		case 45:
			return System.Convert.ToInt32(__getVar(636) == 7);
		case 46:
			return System.Convert.ToInt32(7);
		case 47:
			return System.Convert.ToInt32(__getVar(637) == 7);
		case 48:
			return System.Convert.ToInt32(7);
		case 49:
			return System.Convert.ToInt32(__getVar(638) == 7);
		case 50:
			return System.Convert.ToInt32(7);
		case 51:
			return System.Convert.ToInt32(__getVar(639) == 7);
		case 52:
			return System.Convert.ToInt32(7);
		case 53:
			return System.Convert.ToInt32(__getVar(640) == 7);
		case 54:
			return System.Convert.ToInt32(__getVar(30161) == 0);
		case 55:
			return System.Convert.ToInt32(0);
		case 56:
			return System.Convert.ToInt32(4);
		case 57:
			return System.Convert.ToInt32(__getVar(642) == 4);
		}
		
		// Any id without a case, such as 58 or a negative id, is handed to the base class, and its
		// result is returned unchanged.
		return base.EvaluateExpression(expressionId);
	}
}
