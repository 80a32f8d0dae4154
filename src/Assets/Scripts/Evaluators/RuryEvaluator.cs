/*
 * Resolves expression ids 0 to 95 to integers for the scene, in the same way as RasputinEvaluator.
 * Comparisons on values read through __getVar become 1 or 0, and a number of ids return a fixed
 * number. No case writes state or depends on an earlier call, so evaluation order does not matter.
 * Unknown ids go to the base implementation.
 */
using System;

public class RuryEvaluator: BaseSceneEvaluator {
	public override int EvaluateExpression(int expressionId) {
		switch (expressionId) {
		case 0:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 1:
			// Yields 1 when __getVar(30001) is 3, 255 or 0, checked left to right. A stored 19
			// instead satisfies id 3 and makes this id return 0.
			return Convert.ToInt32(__getVar(30001) == 3 || __getVar(30001) == 255 || __getVar(30001) == 0);
		case 2:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 3:
			return Convert.ToInt32(__getVar(30001) == 19);
		case 4:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 5:
			return Convert.ToInt32(__getVar(30406) == 0);
		case 6:
			return Convert.ToInt32(__getVar(30406) == 10);
		case 7:
			return Convert.ToInt32(__getVar(30015) == 1);
		case 8:
			// Ids 8 to 19 return the numbers 0 to 11, each equal to the id minus 8, so id 13
			// yields 5. None of them reads a variable.
			return Convert.ToInt32(0);
		case 9:
			return Convert.ToInt32(1);
		case 10:
			return Convert.ToInt32(2);
		case 11:
			return Convert.ToInt32(3);
		case 12:
			return Convert.ToInt32(4);
		case 13:
			return Convert.ToInt32(5);
		case 14:
			return Convert.ToInt32(6);
		case 15:
			return Convert.ToInt32(7);
		case 16:
			return Convert.ToInt32(8);
		case 17:
			return Convert.ToInt32(9);
		case 18:
			return Convert.ToInt32(10);
		case 19:
			return Convert.ToInt32(11);
		case 20:
			// Ids 20 and 22 test __getVar(30409) for 1 and 2, and each is followed by an id
			// returning 0. With a stored 2, id 20 gives 0 and id 22 gives 1.
			return Convert.ToInt32(__getVar(30409) == 1);
		case 21:
			return Convert.ToInt32(0);
		case 22:
			return Convert.ToInt32(__getVar(30409) == 2);
		case 23:
			return Convert.ToInt32(0);
		case 24:
			return Convert.ToInt32(__getVar(30406) == 9);
		case 25:
			return Convert.ToInt32(__getVar(30408) == 1);
		case 26:
			return Convert.ToInt32(2);
		case 27:
			return Convert.ToInt32(__getVar(30412) == 0);
		case 28:
			return Convert.ToInt32(__getVar(30406) == 10);
		case 29:
			return Convert.ToInt32(__getVar(30408) == 1);
		case 30:
			return Convert.ToInt32(2);
		case 31:
			return Convert.ToInt32(__getVar(30412) == 0);
		case 32:
			return Convert.ToInt32(1);
		case 33:
			return Convert.ToInt32(__getVar(30412) == 0);
		case 34:
			return Convert.ToInt32(1);
		case 35:
			return Convert.ToInt32(__getVar(30412) == 0);
		case 36:
			return Convert.ToInt32(__getVar(3603) == 1);
		case 37:
			return Convert.ToInt32(__getVar(3603) == 4);
		case 38:
			return Convert.ToInt32(__getVar(3604) == 4);
		case 39:
			return Convert.ToInt32(__getVar(3604) == 12);
		case 40:
			return Convert.ToInt32(__getVar(30406) == 6);
		case 41:
			return Convert.ToInt32(__getVar(30410) == 7);
		case 42:
			return Convert.ToInt32(4);
		case 43:
			return Convert.ToInt32(__getVar(30406) == 6);
		case 44:
			// Complement of id 41, returning 1 whenever __getVar(30410) is not 7. A stored 7 gives
			// 1 at id 41 and 0 here.
			return Convert.ToInt32(!(__getVar(30410) == 7));
		case 45:
			return Convert.ToInt32(__getVar(30406) == 0);
		case 46:
			return Convert.ToInt32(__getVar(30406) == 1);
		case 47:
			return Convert.ToInt32(__getVar(30406) == 9);
		case 48:
			return Convert.ToInt32(__getVar(30020) == 3603);
		case 49:
			return Convert.ToInt32(12);
		case 50:
			return Convert.ToInt32(__getVar(30406) == 5);
		case 51:
			// Ids 51 to 82 alternate a test for 10 on the consecutive variables 3608 through 3621
			// with a constant, mostly 11. Variables 3608 and 3611 are also tested for 11 and 4 in
			// the two ids that follow.
			return Convert.ToInt32(__getVar(3608) == 10);
		case 52:
			return Convert.ToInt32(__getVar(3608) == 11);
		case 53:
			return Convert.ToInt32(__getVar(3608) == 4);
		case 54:
			return Convert.ToInt32(4);
		case 55:
			return Convert.ToInt32(__getVar(3609) == 10);
		case 56:
			return Convert.ToInt32(11);
		case 57:
			return Convert.ToInt32(__getVar(3610) == 10);
		case 58:
			return Convert.ToInt32(11);
		case 59:
			return Convert.ToInt32(__getVar(3611) == 10);
		case 60:
			return Convert.ToInt32(__getVar(3611) == 11);
		case 61:
			return Convert.ToInt32(__getVar(3611) == 4);
		case 62:
			return Convert.ToInt32(4);
		case 63:
			return Convert.ToInt32(__getVar(3612) == 10);
		case 64:
			return Convert.ToInt32(11);
		case 65:
			return Convert.ToInt32(__getVar(3613) == 10);
		case 66:
			return Convert.ToInt32(11);
		case 67:
			return Convert.ToInt32(__getVar(3614) == 10);
		case 68:
			return Convert.ToInt32(11);
		case 69:
			return Convert.ToInt32(__getVar(3615) == 10);
		case 70:
			return Convert.ToInt32(4);
		case 71:
			return Convert.ToInt32(__getVar(3616) == 10);
		case 72:
			return Convert.ToInt32(11);
		case 73:
			return Convert.ToInt32(__getVar(3617) == 10);
		case 74:
			return Convert.ToInt32(11);
		case 75:
			return Convert.ToInt32(__getVar(3618) == 10);
		case 76:
			return Convert.ToInt32(11);
		case 77:
			return Convert.ToInt32(__getVar(3619) == 10);
		case 78:
			return Convert.ToInt32(11);
		case 79:
			return Convert.ToInt32(__getVar(3620) == 10);
		case 80:
			return Convert.ToInt32(11);
		case 81:
			return Convert.ToInt32(__getVar(3621) == 10);
		case 82:
			return Convert.ToInt32(11);
		case 83:
			return Convert.ToInt32(__getVar(3628) == 1);
		case 84:
			return Convert.ToInt32(__getVar(30406) == 0);
		case 85:
			return Convert.ToInt32(10);
		case 86:
			return Convert.ToInt32(8);
		case 87:
			// Tests for 8 rather than 1. Ids 88 and 89 then test __getVar(30406) for 7 and 8, and
			// id 93 tests it for 9, so at most one of those three yields 1.
			return Convert.ToInt32(__getVar(3627) == 8);
		case 88:
			return Convert.ToInt32(__getVar(30406) == 7);
		case 89:
			return Convert.ToInt32(__getVar(30406) == 8);
		case 90:
			return Convert.ToInt32(10);
		case 91:
			return Convert.ToInt32(7);
		case 92:
			return Convert.ToInt32(__getVar(3626) == 1);
		case 93:
			return Convert.ToInt32(__getVar(30406) == 9);
		case 94:
			return Convert.ToInt32(10);
		case 95:
			return Convert.ToInt32(7);
		default:
			// Any id outside 0 to 95 is passed to BaseSceneEvaluator.EvaluateExpression.
			return base.EvaluateExpression(expressionId);
		}
	}
}
