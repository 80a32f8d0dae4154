/// <summary>
/// Evaluates numbered expressions for the garden evaluator. A switch returns either a constant, a
/// 0/1 result from comparing a `__getVar` value, or, for three ids, that value plus one. Several
/// ids test single bits of variable 30025 with a mask. Others repeat the same expression under
/// different ids, each as its own case. Unknown ids are passed to the base evaluator. Nothing is
/// stored between calls.
/// </summary>
public class OgrodEvaluator : BaseSceneEvaluator
{
	public OgrodEvaluator()
	{
	}
	
	public override int EvaluateExpression(int expressionId)
	{
		switch (expressionId)
		{
		case 0:
			// 1 when 30001 is 8, 0 or 255. Ids 5 and 8 test the same variable for 10 and 11.
			return System.Convert.ToInt32(__getVar(30001) == 8 || __getVar(30001) == 0 || __getVar(30001) == 255);
		case 1:
			// Ids 1, 6 and 9 all negate the test that ids 4, 7 and 10 make, so for one value of
			// 30015 the two groups always give opposite results.
			return System.Convert.ToInt32(!(__getVar(30015) == 1));
		case 2:
			return System.Convert.ToInt32(__getVar(2002) == 8);
		case 3:
			return System.Convert.ToInt32(__getVar(2002) == 7);
		case 4:
			return System.Convert.ToInt32(__getVar(30015) == 1);
		case 5:
			return System.Convert.ToInt32(__getVar(30001) == 10);
		case 6:
			return System.Convert.ToInt32(!(__getVar(30015) == 1));
		case 7:
			return System.Convert.ToInt32(__getVar(30015) == 1);
		case 8:
			return System.Convert.ToInt32(__getVar(30001) == 11);
		case 9:
			return System.Convert.ToInt32(!(__getVar(30015) == 1));
		case 10:
			return System.Convert.ToInt32(__getVar(30015) == 1);
		case 11:
			// Bit test: the AND keeps only the 512 bit, and the negated `== 0` turns a set bit
			// into 1. With 30025 = 192 (128 + 64), this id gives 0, while the 64 tests (ids 12 and
			// 14) and the 128 tests (id 26 and later) give 1.
			return System.Convert.ToInt32(!((__getVar(30025) & 512) == 0));
		case 12:
			return System.Convert.ToInt32(!((__getVar(30025) & 64) == 0));
		case 13:
			// 1 for every value except 2. Ids 15 and 19 test exactly 2, giving the opposite
			// result.
			return System.Convert.ToInt32(!(__getVar(30013) == 2));
		case 14:
			return System.Convert.ToInt32(!((__getVar(30025) & 64) == 0));
		case 15:
			return System.Convert.ToInt32(__getVar(30013) == 2);
		case 16:
			return System.Convert.ToInt32(1);
		case 17:
			return System.Convert.ToInt32(__getVar(30394) == 0);
		case 18:
			return System.Convert.ToInt32(!((__getVar(30025) & 512) == 0));
		case 19:
			return System.Convert.ToInt32(__getVar(30013) == 2);
		case 20:
			return System.Convert.ToInt32(1);
		case 21:
			return System.Convert.ToInt32(__getVar(30394) == 0);
		case 22:
			return System.Convert.ToInt32(__getVar(30284) == 2);
		case 23:
			return System.Convert.ToInt32(__getVar(30285) == 2);
		case 24:
			return System.Convert.ToInt32(1);
		case 25:
			return System.Convert.ToInt32(__getVar(30020) == 2005);
		case 26:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 27:
			return System.Convert.ToInt32(__getVar(30284) == 1);
		case 28:
			return System.Convert.ToInt32(1);
		case 29:
			return System.Convert.ToInt32(__getVar(30284) == 2);
		case 30:
			return System.Convert.ToInt32(2);
		case 31:
			return System.Convert.ToInt32(__getVar(30284) == 2);
		case 32:
			return System.Convert.ToInt32(1);
		case 33:
			return System.Convert.ToInt32(__getVar(2010) == 1);
		case 34:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 35:
			return System.Convert.ToInt32(__getVar(2010) == 13);
		case 36:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 37:
			return System.Convert.ToInt32(__getVar(30285) == 1);
		case 38:
			return System.Convert.ToInt32(__getVar(2004) == 7);
		case 39:
			return System.Convert.ToInt32(__getVar(30020) == 1839);
		case 40:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 41:
			return System.Convert.ToInt32(1);
		case 42:
			return System.Convert.ToInt32(7);
		case 43:
			return System.Convert.ToInt32(__getVar(2002) == 7);
		case 44:
			return System.Convert.ToInt32(__getVar(30020) == 2001);
		case 45:
			return System.Convert.ToInt32(7);
		case 46:
			return System.Convert.ToInt32(13);
		case 47:
			return System.Convert.ToInt32(!(__getVar(2005) == 1));
		case 48:
			return System.Convert.ToInt32(__getVar(2005) == 1);
		case 49:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 50:
			return System.Convert.ToInt32(__getVar(2008) == 12);
		case 51:
			return System.Convert.ToInt32(12);
		case 52:
			return System.Convert.ToInt32(1);
		case 53:
			// Returns 30284 plus one rather than a flag, so 1 gives 2. Ids 84 and 102 compute the
			// same value.
			return System.Convert.ToInt32(__getVar(30284) + 1);
		case 54:
			return System.Convert.ToInt32(!(__getVar(2027) == 1));
		case 55:
			return System.Convert.ToInt32(4);
		case 56:
			return System.Convert.ToInt32(__getVar(2015) == 10);
		case 57:
			return System.Convert.ToInt32(11);
		case 58:
			return System.Convert.ToInt32(__getVar(2016) == 10);
		case 59:
			return System.Convert.ToInt32(11);
		case 60:
			return System.Convert.ToInt32(__getVar(2017) == 10);
		case 61:
			return System.Convert.ToInt32(11);
		case 62:
			return System.Convert.ToInt32(__getVar(2018) == 10);
		case 63:
			return System.Convert.ToInt32(11);
		case 64:
			return System.Convert.ToInt32(__getVar(2019) == 10);
		case 65:
			return System.Convert.ToInt32(11);
		case 66:
			return System.Convert.ToInt32(__getVar(2020) == 10);
		case 67:
			return System.Convert.ToInt32(11);
		case 68:
			return System.Convert.ToInt32(__getVar(2021) == 10);
		case 69:
			return System.Convert.ToInt32(11);
		case 70:
			return System.Convert.ToInt32(__getVar(2022) == 10);
		case 71:
			// Unlike the constant 11 that follows the other tests against 10 in ids 56 to 79, this
			// one is 4.
			return System.Convert.ToInt32(4);
		case 72:
			return System.Convert.ToInt32(__getVar(2023) == 10);
		case 73:
			return System.Convert.ToInt32(11);
		case 74:
			return System.Convert.ToInt32(__getVar(2024) == 10);
		case 75:
			return System.Convert.ToInt32(11);
		case 76:
			return System.Convert.ToInt32(__getVar(2025) == 10);
		case 77:
			return System.Convert.ToInt32(11);
		case 78:
			return System.Convert.ToInt32(__getVar(2026) == 10);
		case 79:
			return System.Convert.ToInt32(11);
		case 80:
			return System.Convert.ToInt32(__getVar(2008) == 12);
		case 81:
			return System.Convert.ToInt32(__getVar(2005) == 3);
		case 82:
			// Uses the non-short-circuit `|` and `&` on bools, so all three `__getVar` calls
			// always run. `&` binds tighter, so the expression reads A `|` (B `&` C). With 30284 =
			// 0 the result is 1 whatever 2220 holds. With 30284 = 1 it is 1 only when 2220 is 4.
			// With 30284 = 2 it is 0.
			return System.Convert.ToInt32(__getVar(30284) == 0 | __getVar(30284) == 1 & __getVar(2220) == 4);
		case 83:
			return System.Convert.ToInt32(1);
		case 84:
			return System.Convert.ToInt32(__getVar(30284) + 1);
		case 85:
			return System.Convert.ToInt32(3);
		case 86:
			// Ids 25, 39, 44 and 86 compare 30020 with different values (2005, 1839, 2001, 1601),
			// so for one value at most one of them gives 1.
			return System.Convert.ToInt32(__getVar(30020) == 1601);
		case 87:
			return System.Convert.ToInt32(__getVar(2005) == 12);
		case 88:
			return System.Convert.ToInt32(__getVar(2008) == 12);
		case 89:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 90:
			return System.Convert.ToInt32(3);
		case 91:
			return System.Convert.ToInt32(!((__getVar(30025) & 128) == 0));
		case 92:
			return System.Convert.ToInt32(__getVar(2005) == 12);
		case 93:
			return System.Convert.ToInt32(1);
		case 94:
			return System.Convert.ToInt32(__getVar(2011) == 3);
		case 95:
			return System.Convert.ToInt32(3);
		case 96:
			return System.Convert.ToInt32(__getVar(2001) == 11);
		case 97:
			return System.Convert.ToInt32(!((__getVar(30025) & 512) == 0));
		case 98:
			return System.Convert.ToInt32(11);
		case 99:
			// Ids 99, 100, 101, 103 and 104 return fixed values that ignore every variable; 103
			// and 104 are both 0.
			return System.Convert.ToInt32(0);
		case 100:
			return System.Convert.ToInt32(16);
		case 101:
			return System.Convert.ToInt32(1);
		case 102:
			return System.Convert.ToInt32(__getVar(30284) + 1);
		case 103:
			return System.Convert.ToInt32(0);
		case 104:
			return System.Convert.ToInt32(0);
		}
		
		// Any id not handled above, including negative ones, gets whatever the base class returns.
		return base.EvaluateExpression(expressionId);
	}
}
