/*
 * Maps a numeric expression id to an integer result for the scene by reading stored values through
 * the inherited __getVar. Each test is turned into 1 or 0 by Convert.ToInt32 on a bool. The cases
 * take three shapes: an equality or inequality test on one variable, a fixed integer returned as
 * is, and a variable read plus one. This class keeps no state of its own, so with the variables
 * unchanged an id gives the same result in any order and on every call. Any id the switch does not
 * list is handed to BaseSceneEvaluator.EvaluateExpression.
 */
using System;

/// <summary>
/// Adds no fields. All behaviour lives in the single override below, and the only values it sees
/// come from __getVar on the base class.
/// </summary>
public class RasputinEvaluator: BaseSceneEvaluator {
	/// <summary>
	/// The id alone selects the case, and nothing checks whether the caller expected a flag or a
	/// number. Ids must therefore match the ones the scene data was built against. Example: if
	/// __getVar(1849) returns 8, id 0 yields 1, and any other value yields 0.
	/// </summary>
	public override int EvaluateExpression(int expressionId) {
		switch (expressionId) {
		case 0:
			return Convert.ToInt32(__getVar(1849) == 8);
		case 1:
			// Several ids repeat the same test; ids 1, 36 and 38 all check __getVar(30273) == 0.
			// Each id is handled on its own, so editing one case leaves its duplicates unchanged.
			return Convert.ToInt32(__getVar(30273) == 0);
		case 2:
			return Convert.ToInt32(__getVar(30273) == 8);
		case 3:
			return Convert.ToInt32(__getVar(1833) == 1);
		case 4:
			// Constant cases return their number directly, since Convert.ToInt32 on an int returns
			// it unchanged. Id 4 always yields 0 and id 5 always yields 4, whatever the variables
			// hold.
			return Convert.ToInt32(0);
		case 5:
			return Convert.ToInt32(4);
		case 6:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 7:
			return Convert.ToInt32(__getVar(1833) == 1);
		case 8:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 9:
			return Convert.ToInt32(__getVar(30274) == 3);
		case 10:
			// Negated test that returns 1 whenever __getVar(1850) is anything but 15, the
			// complement of id 14. With a stored 15, id 10 gives 0 and id 14 gives 1.
			return Convert.ToInt32(!(__getVar(1850) == 15));
		case 11:
			return Convert.ToInt32(0);
		case 12:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 13:
			return Convert.ToInt32(__getVar(30274) == 3);
		case 14:
			return Convert.ToInt32(__getVar(1850) == 15);
		case 15:
			return Convert.ToInt32(__getVar(1832) == 10);
		case 16:
			return Convert.ToInt32(11);
		case 17:
			return Convert.ToInt32(__getVar(1832) == 11);
		case 18:
			return Convert.ToInt32(10);
		case 19:
			return Convert.ToInt32(__getVar(30273) == 7);
		case 20:
			return Convert.ToInt32(4);
		case 21:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 22:
			return Convert.ToInt32(4);
		case 23:
			return Convert.ToInt32(__getVar(30273) == 9);
		case 24:
			return Convert.ToInt32(0);
		case 25:
			return Convert.ToInt32(4);
		case 26:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 27:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 28:
			return Convert.ToInt32(__getVar(1841) == 7);
		case 29:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 30:
			return Convert.ToInt32(__getVar(1841) == 7);
		case 31:
			return Convert.ToInt32(__getVar(1842) == 7);
		case 32:
			return Convert.ToInt32(__getVar(1841) == 7);
		case 33:
			return Convert.ToInt32(__getVar(1842) == 1);
		case 34:
			return Convert.ToInt32(__getVar(1841) == 1);
		case 35:
			return Convert.ToInt32(__getVar(1843) == 1);
		case 36:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 37:
			return Convert.ToInt32(__getVar(1842) == 1);
		case 38:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 39:
			return Convert.ToInt32(__getVar(1841) == 1);
		case 40:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 41:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 42:
			return Convert.ToInt32(__getVar(1843) == 1);
		case 43:
			return Convert.ToInt32(__getVar(1843) == 1);
		case 44:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 45:
			// Compares __getVar(30020) against a fixed number. Ids 52, 59, 106 and 121 repeat this
			// test with other numbers, and each is followed by an id returning the constant 7, or
			// 15 after id 121.
			return Convert.ToInt32(__getVar(30020) == 1840);
		case 46:
			return Convert.ToInt32(7);
		case 47:
			// Returns a computed value, not a flag: the current __getVar(30274) plus one, so a
			// stored 3 yields 4. This is plain int addition, so unless checked arithmetic is
			// enabled, a stored int.MaxValue wraps to int.MinValue.
			return Convert.ToInt32(__getVar(30274) + 1);
		case 48:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 49:
			return Convert.ToInt32(__getVar(1842) == 1);
		case 50:
			return Convert.ToInt32(__getVar(1842) == 1);
		case 51:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 52:
			return Convert.ToInt32(__getVar(30020) == 1837);
		case 53:
			return Convert.ToInt32(7);
		case 54:
			return Convert.ToInt32(__getVar(30274) + 1);
		case 55:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 56:
			return Convert.ToInt32(__getVar(1841) == 1);
		case 57:
			return Convert.ToInt32(__getVar(1841) == 1);
		case 58:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 59:
			return Convert.ToInt32(__getVar(30020) == 1838);
		case 60:
			return Convert.ToInt32(7);
		case 61:
			return Convert.ToInt32(__getVar(30274) + 1);
		case 62:
			return Convert.ToInt32(__getVar(1840) == 1);
		case 63:
			return Convert.ToInt32(__getVar(30273) == 6);
		case 64:
			return Convert.ToInt32(0);
		case 65:
			return Convert.ToInt32(4);
		case 66:
			return Convert.ToInt32(__getVar(1838) == 1);
		case 67:
			return Convert.ToInt32(__getVar(30273) == 4);
		case 68:
			return Convert.ToInt32(0);
		case 69:
			return Convert.ToInt32(4);
		case 70:
			return Convert.ToInt32(__getVar(1837) == 1);
		case 71:
			return Convert.ToInt32(__getVar(1841) == 1);
		case 72:
			return Convert.ToInt32(__getVar(1837) == 4);
		case 73:
			return Convert.ToInt32(__getVar(30273) == 1);
		case 74:
			return Convert.ToInt32(0);
		case 75:
			return Convert.ToInt32(4);
		case 76:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 77:
			// Yields 1 if __getVar(30001) equals 7, 255 or 0, compared left to right. The || stops
			// at the first match, so with a stored 7 the later reads are skipped.
			return Convert.ToInt32(__getVar(30001) == 7 || __getVar(30001) == 255 || __getVar(30001) == 0);
		case 78:
			return Convert.ToInt32(__getVar(1849) == 7);
		case 79:
			return Convert.ToInt32(__getVar(30015) == 0);
		case 80:
			return Convert.ToInt32(__getVar(30001) == 9);
		case 81:
			return Convert.ToInt32(__getVar(30015) == 1);
		case 82:
			// Ids 82 to 89 test __getVar(30273) against 1 through 8 in order, and id 90 tests 0.
			// At most one of ids 82 to 90 yields 1 for a given value: a stored 5 makes only id 86
			// return 1, and a value outside 0 to 8 makes all of them return 0.
			return Convert.ToInt32(__getVar(30273) == 1);
		case 83:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 84:
			return Convert.ToInt32(__getVar(30273) == 3);
		case 85:
			return Convert.ToInt32(__getVar(30273) == 4);
		case 86:
			return Convert.ToInt32(__getVar(30273) == 5);
		case 87:
			return Convert.ToInt32(__getVar(30273) == 6);
		case 88:
			return Convert.ToInt32(__getVar(30273) == 7);
		case 89:
			return Convert.ToInt32(__getVar(30273) == 8);
		case 90:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 91:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 92:
			return Convert.ToInt32(__getVar(1849) == 7);
		case 93:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 94:
			return Convert.ToInt32(__getVar(1849) == 8);
		case 95:
			return Convert.ToInt32(__getVar(30275) == 1);
		case 96:
			return Convert.ToInt32(!(__getVar(1850) == 15));
		case 97:
			return Convert.ToInt32(0);
		case 98:
			return Convert.ToInt32(0);
		case 99:
			return Convert.ToInt32(__getVar(30278) == 1);
		case 100:
			return Convert.ToInt32(1);
		case 101:
			return Convert.ToInt32(0);
		case 102:
			return Convert.ToInt32(__getVar(1849) == 8);
		case 103:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 104:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 105:
			return Convert.ToInt32(__getVar(1849) == 8);
		case 106:
			return Convert.ToInt32(__getVar(30020) == 1833);
		case 107:
			return Convert.ToInt32(7);
		case 108:
			return Convert.ToInt32(__getVar(1849) == 8);
		case 109:
			return Convert.ToInt32(__getVar(1850) == 15);
		case 110:
			return Convert.ToInt32(__getVar(1850) == 15);
		case 111:
			return Convert.ToInt32(__getVar(1850) == 14);
		case 112:
			return Convert.ToInt32(__getVar(1850) == 4);
		case 113:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 114:
			return Convert.ToInt32(__getVar(30274) == 3);
		case 115:
			// Complement of id 116. For a stored 14, id 115 gives 0 and id 116 gives 1, and any
			// other value reverses both. Ids 109 and 110 instead both test the same variable for
			// 15.
			return Convert.ToInt32(!(__getVar(1850) == 14));
		case 116:
			return Convert.ToInt32(__getVar(1850) == 14);
		case 117:
			return Convert.ToInt32(0);
		case 118:
			return Convert.ToInt32(4);
		case 119:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 120:
			return Convert.ToInt32(__getVar(30274) == 3);
		case 121:
			return Convert.ToInt32(__getVar(30020) == 1850);
		case 122:
			return Convert.ToInt32(__getVar(30277) == 1);
		case 123:
			return Convert.ToInt32(15);
		case 124:
			return Convert.ToInt32(!(__getVar(1850) == 15));
		case 125:
			return Convert.ToInt32(__getVar(1850) == 14);
		case 126:
			return Convert.ToInt32(0);
		case 127:
			return Convert.ToInt32(4);
		case 128:
			return Convert.ToInt32(__getVar(1832) == 11);
		case 129:
			return Convert.ToInt32(__getVar(1832) == 10);
		case 130:
			return Convert.ToInt32(__getVar(1832) == 11);
		case 131:
			return Convert.ToInt32(__getVar(1832) == 10);
		case 132:
			// Up to id 163, most cases alternate a test for 10 on one variable with a constant,
			// usually 11. For the variables read at ids 140, 146 and 154, the next two ids also
			// test the same variable for 11 and for 4.
			return Convert.ToInt32(__getVar(1801) == 10);
		case 133:
			return Convert.ToInt32(11);
		case 134:
			return Convert.ToInt32(__getVar(1802) == 10);
		case 135:
			return Convert.ToInt32(11);
		case 136:
			return Convert.ToInt32(__getVar(1803) == 10);
		case 137:
			return Convert.ToInt32(11);
		case 138:
			return Convert.ToInt32(__getVar(1804) == 10);
		case 139:
			return Convert.ToInt32(11);
		case 140:
			return Convert.ToInt32(__getVar(1805) == 10);
		case 141:
			return Convert.ToInt32(__getVar(1805) == 11);
		case 142:
			return Convert.ToInt32(__getVar(1805) == 4);
		case 143:
			return Convert.ToInt32(4);
		case 144:
			return Convert.ToInt32(__getVar(1806) == 10);
		case 145:
			return Convert.ToInt32(11);
		case 146:
			return Convert.ToInt32(__getVar(1808) == 10);
		case 147:
			return Convert.ToInt32(__getVar(1808) == 11);
		case 148:
			return Convert.ToInt32(__getVar(1808) == 4);
		case 149:
			return Convert.ToInt32(4);
		case 150:
			return Convert.ToInt32(__getVar(1809) == 10);
		case 151:
			return Convert.ToInt32(11);
		case 152:
			return Convert.ToInt32(__getVar(1810) == 10);
		case 153:
			return Convert.ToInt32(11);
		case 154:
			return Convert.ToInt32(__getVar(1811) == 10);
		case 155:
			return Convert.ToInt32(__getVar(1811) == 11);
		case 156:
			return Convert.ToInt32(__getVar(1811) == 4);
		case 157:
			return Convert.ToInt32(4);
		case 158:
			return Convert.ToInt32(__getVar(1812) == 10);
		case 159:
			return Convert.ToInt32(4);
		case 160:
			return Convert.ToInt32(__getVar(1813) == 10);
		case 161:
			return Convert.ToInt32(11);
		case 162:
			return Convert.ToInt32(__getVar(1814) == 10);
		case 163:
			return Convert.ToInt32(11);
		case 164:
			// Ids 164 to 175 pair a test for 8 on one variable with constants. Ids 172 and 174
			// both test __getVar(1857) == 8 and always agree.
			return Convert.ToInt32(__getVar(1855) == 8);
		case 165:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 166:
			return Convert.ToInt32(10);
		case 167:
			return Convert.ToInt32(7);
		case 168:
			return Convert.ToInt32(__getVar(1856) == 8);
		case 169:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 170:
			return Convert.ToInt32(10);
		case 171:
			return Convert.ToInt32(24);
		case 172:
			return Convert.ToInt32(__getVar(1857) == 8);
		case 173:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 174:
			return Convert.ToInt32(__getVar(1857) == 8);
		case 175:
			return Convert.ToInt32(7);
		case 176:
			// Ids 176 and 179 test __getVar(1805) for 11 and 10, repeating the tests at ids 141
			// and 140. Ids 185 and 188 do the same for __getVar(1808).
			return Convert.ToInt32(__getVar(1805) == 11);
		case 177:
			return Convert.ToInt32(10);
		case 178:
			return Convert.ToInt32(8);
		case 179:
			return Convert.ToInt32(__getVar(1805) == 10);
		case 180:
			return Convert.ToInt32(11);
		case 181:
			return Convert.ToInt32(__getVar(1854) == 8);
		case 182:
			return Convert.ToInt32(__getVar(30273) == 0);
		case 183:
			return Convert.ToInt32(__getVar(1854) == 8);
		case 184:
			return Convert.ToInt32(7);
		case 185:
			return Convert.ToInt32(__getVar(1808) == 11);
		case 186:
			return Convert.ToInt32(10);
		case 187:
			return Convert.ToInt32(8);
		case 188:
			return Convert.ToInt32(__getVar(1808) == 10);
		case 189:
			return Convert.ToInt32(11);
		case 190:
			return Convert.ToInt32(__getVar(1832) == 10);
		case 191:
			return Convert.ToInt32(__getVar(1849) == 7);
		case 192:
			return Convert.ToInt32(__getVar(1833) == 1);
		case 193:
			return Convert.ToInt32(__getVar(1833) == 4);
		case 194:
			// Ids 194 to 196 are single-variable tests for 1, each on a different variable.
			return Convert.ToInt32(__getVar(1844) == 1);
		case 195:
			return Convert.ToInt32(__getVar(1859) == 1);
		case 196:
			return Convert.ToInt32(__getVar(1839) == 1);
		case 197:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 198:
			// Ids 197 to 202 alternate the test __getVar(30273) == 2 with a test for 8 on
			// variables 1841, 1842 and 1843 in turn.
			return Convert.ToInt32(__getVar(1841) == 8);
		case 199:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 200:
			return Convert.ToInt32(__getVar(1842) == 8);
		case 201:
			return Convert.ToInt32(__getVar(30273) == 2);
		case 202:
			return Convert.ToInt32(__getVar(1843) == 8);
		default:
			// Any id outside 0 to 202 goes to the base evaluator, and its result is returned
			// unchanged.
			return base.EvaluateExpression(expressionId);
		}
	}
}
