/// <summary>
/// Resolves expression ids for the opening evaluator into integers. Cases either return constants
/// or test values obtained from `__getVar`, with `Convert.ToInt32` mapping true to 1 and false to
/// 0. Many tests, above all on 30136, repeat under several ids, each evaluated independently. Ids
/// with no case are delegated to the base class, and the class holds no fields.
/// </summary>
public class PoczatekEvaluator : BaseSceneEvaluator
{
	public PoczatekEvaluator()
	{
	}
	
	public override int EvaluateExpression(int expressionId)
	{
		switch (expressionId)
		{
		case 0:
			// Ids 0 and 1 test 202 for 1 and 4. Any other value, such as 2, makes both 0.
			return System.Convert.ToInt32(__getVar(202) == 1);
		case 1:
			return System.Convert.ToInt32(__getVar(202) == 4);
		case 2:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 3:
			return System.Convert.ToInt32(10);
		case 4:
			return System.Convert.ToInt32(4);
		case 5:
			return System.Convert.ToInt32(1);
		case 6:
			return System.Convert.ToInt32(__getVar(207) == 11);
		case 7:
			return System.Convert.ToInt32(__getVar(207) == 10);
		case 8:
			return System.Convert.ToInt32(__getVar(207) == 4);
		case 9:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 10:
			return System.Convert.ToInt32(4);
		case 11:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		// Ids 12 to 31 repeat one four-id block for each of variables 208, 209, 212, 216 and 217:
		// a test of that variable against 10, a test that 30136 is 1, the constant 11, and a test
		// that 30141 is 0.
		case 12:
			return System.Convert.ToInt32(__getVar(208) == 10);
		case 13:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 14:
			return System.Convert.ToInt32(11);
		case 15:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		case 16:
			return System.Convert.ToInt32(__getVar(209) == 10);
		case 17:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 18:
			return System.Convert.ToInt32(11);
		case 19:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		case 20:
			return System.Convert.ToInt32(__getVar(212) == 10);
		case 21:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 22:
			return System.Convert.ToInt32(11);
		case 23:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		case 24:
			return System.Convert.ToInt32(__getVar(216) == 10);
		case 25:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 26:
			return System.Convert.ToInt32(11);
		case 27:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		case 28:
			return System.Convert.ToInt32(__getVar(217) == 10);
		case 29:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 30:
			return System.Convert.ToInt32(11);
		case 31:
			return System.Convert.ToInt32(__getVar(30141) == 0);
		case 32:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 33:
			// Only the exact value -1 gives 1. Zero and positive values give 0.
			return System.Convert.ToInt32(__getVar(30137) == -1);
		case 34:
			return System.Convert.ToInt32(0);
		case 35:
			return System.Convert.ToInt32(__getVar(30136) == 0);
		case 36:
			// Ids 36 to 51 are constant groups. Ids 36 to 39 give 1, 2, 3 and 4. Each later triple
			// lists three of those four, leaving one out in turn: ids 40 to 42 give 2, 3, 4, and
			// ids 49 to 51 give 1, 2, 3.
			return System.Convert.ToInt32(1);
		case 37:
			return System.Convert.ToInt32(2);
		case 38:
			return System.Convert.ToInt32(3);
		case 39:
			return System.Convert.ToInt32(4);
		case 40:
			return System.Convert.ToInt32(2);
		case 41:
			return System.Convert.ToInt32(3);
		case 42:
			return System.Convert.ToInt32(4);
		case 43:
			return System.Convert.ToInt32(1);
		case 44:
			return System.Convert.ToInt32(3);
		case 45:
			return System.Convert.ToInt32(4);
		case 46:
			return System.Convert.ToInt32(1);
		case 47:
			return System.Convert.ToInt32(2);
		case 48:
			return System.Convert.ToInt32(4);
		case 49:
			return System.Convert.ToInt32(1);
		case 50:
			return System.Convert.ToInt32(2);
		case 51:
			return System.Convert.ToInt32(3);
		case 52:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 53:
			return System.Convert.ToInt32(__getVar(220) == 11);
		case 54:
			return System.Convert.ToInt32(10);
		case 55:
			return System.Convert.ToInt32(11);
		case 56:
			return System.Convert.ToInt32(__getVar(30136) == 0);
		case 57:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 58:
			return System.Convert.ToInt32(__getVar(220) == 10);
		case 59:
			return System.Convert.ToInt32(11);
		case 60:
			return System.Convert.ToInt32(1);
		case 61:
			return System.Convert.ToInt32(__getVar(30032) == 0);
		case 62:
			return System.Convert.ToInt32(__getVar(30140) == 0);
		case 63:
			return System.Convert.ToInt32(1);
		case 64:
			return System.Convert.ToInt32(__getVar(30140) == 1);
		case 65:
			// Ids 65 to 68 test 222 for 0 to 3, and id 69 repeats id 65. Ids 73 and 76 test 1 and
			// 2 again, each after a 30136 test.
			return System.Convert.ToInt32(__getVar(222) == 0);
		case 66:
			return System.Convert.ToInt32(__getVar(222) == 1);
		case 67:
			return System.Convert.ToInt32(__getVar(222) == 2);
		case 68:
			return System.Convert.ToInt32(__getVar(222) == 3);
		case 69:
			return System.Convert.ToInt32(__getVar(222) == 0);
		case 70:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 71:
			return System.Convert.ToInt32(1);
		case 72:
			return System.Convert.ToInt32(__getVar(30136) == 0);
		case 73:
			return System.Convert.ToInt32(__getVar(222) == 1);
		case 74:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 75:
			return System.Convert.ToInt32(2);
		case 76:
			return System.Convert.ToInt32(__getVar(222) == 2);
		case 77:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 78:
			return System.Convert.ToInt32(3);
		case 79:
			// Variable 223 gets the same treatment with values 0 to 2. Ids 79 to 81 test it, id 82
			// repeats id 79, and ids 86 and 89 retest 1 and 2.
			return System.Convert.ToInt32(__getVar(223) == 0);
		case 80:
			return System.Convert.ToInt32(__getVar(223) == 1);
		case 81:
			return System.Convert.ToInt32(__getVar(223) == 2);
		case 82:
			return System.Convert.ToInt32(__getVar(223) == 0);
		case 83:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 84:
			return System.Convert.ToInt32(1);
		case 85:
			return System.Convert.ToInt32(__getVar(30136) == 0);
		case 86:
			return System.Convert.ToInt32(__getVar(223) == 1);
		case 87:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 88:
			return System.Convert.ToInt32(2);
		case 89:
			return System.Convert.ToInt32(__getVar(223) == 2);
		case 90:
			return System.Convert.ToInt32(__getVar(30136) == 1);
		case 91:
			// Ids 90 and 91 test 30136 for 1 and 0, so a value outside 0 and 1 makes both of them
			// 0.
			return System.Convert.ToInt32(__getVar(30136) == 0);
		}
		
		// Ids past 91, or any without a case, are answered by the base evaluator.
		return base.EvaluateExpression(expressionId);
	}
}
