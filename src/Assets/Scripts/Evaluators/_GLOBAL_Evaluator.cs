/// <summary>
/// Maps a numeric expression id to an integer result for callers of BaseSceneEvaluator, with one
/// switch case per id and no state of its own. Most cases read a variable through __getVar and
/// compare it with a literal, giving 1 when the comparison holds and 0 when it does not. The other
/// cases return a fixed number that does not depend on any variable. Any id without a case here is
/// passed on to the base class.
/// </summary>
public class _GLOBAL_Evaluator : BaseSceneEvaluator {
	/// <summary>
	/// Chains to the base constructor and sets up nothing further, so anything __getVar reads is
	/// set up outside this class.
	/// </summary>
	public _GLOBAL_Evaluator() : base() {
	
	}
	
	/// <summary>
	/// Returns either a 0/1 flag or a plain integer, depending on the case, so callers must know
	/// which kind each id yields. Ids 0 through 87 are handled here and every other id goes to the
	/// base implementation.
	/// </summary>
	public override int EvaluateExpression(int expressionId) {
		switch(expressionId) {
			// Convert.ToInt32 on a bool gives 1 for true and 0 for false, so this returns 1 only
			// while variable 30015 reads 0.
			case 0: return System.Convert.ToInt32(__getVar(30015) == 0);
			// Worked example: if __getVar(1021) returns 7 this case gives 1, and if it returns 8
			// it gives 0, while case 2 gives the opposite two results.
			case 1: return System.Convert.ToInt32(__getVar(1021) == 7);
			case 2: return System.Convert.ToInt32(__getVar(1021) == 8);
			// Convert.ToInt32 on an int returns the same value, so this case returns 7 whatever
			// the variables hold.
			case 3: return System.Convert.ToInt32(7);
			case 4: return System.Convert.ToInt32(__getVar(1022) == 7);
			case 5: return System.Convert.ToInt32(__getVar(1022) == 8);
			case 6: return System.Convert.ToInt32(7);
			case 7: return System.Convert.ToInt32(__getVar(1015) == 1);
			case 8: return System.Convert.ToInt32(__getVar(1015) == 2);
			case 9: return System.Convert.ToInt32(__getVar(1015) == 3);
			case 10: return System.Convert.ToInt32(__getVar(1015) == 4);
			case 11: return System.Convert.ToInt32(__getVar(1015) == 5);
			case 12: return System.Convert.ToInt32(__getVar(30062) == 1);
			case 13: return System.Convert.ToInt32(__getVar(30062) == 2);
			case 14: return System.Convert.ToInt32(__getVar(1005) == 1);
			// Either match is enough: a value of 4 or 12 for variable 1005 gives 1, and any other
			// value gives 0.
			case 15: return System.Convert.ToInt32(__getVar(1005) == 4 || __getVar(1005) == 12);
			case 16: return System.Convert.ToInt32(__getVar(1004) == 0);
			case 17: return System.Convert.ToInt32(__getVar(1005) == 1);
			case 18: return System.Convert.ToInt32(__getVar(1004) == 1);
			case 19: return System.Convert.ToInt32(__getVar(1005) == 1);
			case 20: return System.Convert.ToInt32(12);
			case 21: return System.Convert.ToInt32(__getVar(1010) == 17);
			case 22: return System.Convert.ToInt32(__getVar(1010) == 16);
			case 23: return System.Convert.ToInt32(__getVar(1011) == 17);
			case 24: return System.Convert.ToInt32(__getVar(1011) == 16);
			case 25: return System.Convert.ToInt32(__getVar(1005) == 4);
			case 26: return System.Convert.ToInt32(__getVar(1005) == 12);
			case 27: return System.Convert.ToInt32(__getVar(1005) == 12);
			case 28: return System.Convert.ToInt32(0);
			case 29: return System.Convert.ToInt32(4);
			case 30: return System.Convert.ToInt32(__getVar(1016) == 4);
			case 31: return System.Convert.ToInt32(__getVar(1016) == 1);
			case 32: return System.Convert.ToInt32(4);
			case 33: return System.Convert.ToInt32(__getVar(1006) == 0);
			case 34: return System.Convert.ToInt32(__getVar(1006) == 1);
			case 35: return System.Convert.ToInt32(__getVar(1006) == 0);
			// Variable 30020 is compared with the literal 1005, so this gives 1 only when the
			// value read from 30020 equals that number.
			case 36: return System.Convert.ToInt32(__getVar(30020) == 1005);
			case 37: return System.Convert.ToInt32(0);
			case 38: return System.Convert.ToInt32(1);
			case 39: return System.Convert.ToInt32(__getVar(1006) == 2);
			case 40: return System.Convert.ToInt32(__getVar(1006) == 1);
			case 41: return System.Convert.ToInt32(__getVar(30020) == 1005);
			case 42: return System.Convert.ToInt32(0);
			case 43: return System.Convert.ToInt32(2);
			case 44: return System.Convert.ToInt32(__getVar(1006) == 3);
			case 45: return System.Convert.ToInt32(__getVar(1009) == 6);
			case 46: return System.Convert.ToInt32(__getVar(1009) == 1);
			case 47: return System.Convert.ToInt32(__getVar(1006) == 2);
			case 48: return System.Convert.ToInt32(0);
			case 49: return System.Convert.ToInt32(3);
			case 50: return System.Convert.ToInt32(__getVar(1009) == 1);
			case 51: return System.Convert.ToInt32(__getVar(30020) == 1008);
			case 52: return System.Convert.ToInt32(6);
			case 53: return System.Convert.ToInt32(__getVar(1009) == 1);
			case 54: return System.Convert.ToInt32(__getVar(30020) == 1008);
			case 55: return System.Convert.ToInt32(6);
			case 56: return System.Convert.ToInt32(__getVar(1012) == 1);
			case 57: return System.Convert.ToInt32(0);
			case 58: return System.Convert.ToInt32(4);
			case 59: return System.Convert.ToInt32(__getVar(1013) == 5);
			// From here to case 87 the cases alternate: each even id tests whether a different
			// variable equals 10, and the odd id after it returns the constant 11.
			case 60: return System.Convert.ToInt32(__getVar(30020) == 1012);
			case 61: return System.Convert.ToInt32(__getVar(1013) == 1);
			case 62: return System.Convert.ToInt32(5);
			case 63: return System.Convert.ToInt32(__getVar(30020) == 1005);
			case 64: return System.Convert.ToInt32(__getVar(1013) == 5);
			case 65: return System.Convert.ToInt32(2);
			case 66: return System.Convert.ToInt32(1);
			case 67: return System.Convert.ToInt32(11);
			case 68: return System.Convert.ToInt32(__getVar(1016) == 4);
			case 69: return System.Convert.ToInt32(__getVar(1018) == 10);
			case 70: return System.Convert.ToInt32(__getVar(1023) == 10);
			case 71: return System.Convert.ToInt32(11);
			case 72: return System.Convert.ToInt32(__getVar(1024) == 10);
			case 73: return System.Convert.ToInt32(11);
			case 74: return System.Convert.ToInt32(__getVar(1025) == 10);
			case 75: return System.Convert.ToInt32(11);
			case 76: return System.Convert.ToInt32(__getVar(1029) == 10);
			case 77: return System.Convert.ToInt32(11);
			case 78: return System.Convert.ToInt32(__getVar(1030) == 10);
			case 79: return System.Convert.ToInt32(11);
			case 80: return System.Convert.ToInt32(__getVar(1031) == 10);
			case 81: return System.Convert.ToInt32(11);
			case 82: return System.Convert.ToInt32(__getVar(1026) == 10);
			case 83: return System.Convert.ToInt32(11);
			case 84: return System.Convert.ToInt32(__getVar(1027) == 10);
			case 85: return System.Convert.ToInt32(11);
			case 86: return System.Convert.ToInt32(__getVar(1028) == 10);
			case 87: return System.Convert.ToInt32(11);
			// Ids outside the ones listed here, including negative ids, are handled by
			// BaseSceneEvaluator, so its result decides them.
			default: return base.EvaluateExpression(expressionId);
		}
	}
}
