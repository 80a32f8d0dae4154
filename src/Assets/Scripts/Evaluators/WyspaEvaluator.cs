/*
 * Maps numbered expression ids to integer results for one scene by reading values through
 * __getVar, comparing them with constants or adding to them, and returning the outcome as an int.
 * EvaluateExpression overrides the base evaluator: each id from 0 to 377 has its own case, and
 * every other id is passed to base.EvaluateExpression unchanged. Comparisons come back as 1 for
 * true and 0 for false through Convert.ToInt32(bool). Constant cases return their number as it
 * stands, and a few cases return a sum. The class declares no fields, so a result depends only on
 * the id and on what __getVar returns at the moment of the call.
 */
using System;

/// <summary>
/// WyspaEvaluator overrides only EvaluateExpression; anything else it offers comes from
/// BaseSceneEvaluator.
/// </summary>
public class WyspaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Does nothing beyond the implicit call to the base constructor; the class keeps no state of
    /// its own, so nothing has to be set up before EvaluateExpression is called.
    /// </summary>
    public WyspaEvaluator()
    {
    }

    /// <summary>
    /// Picks one case for expressionId and returns its int. Callers must read the result by its
    /// case: some cases give a 0/1 truth value, and others give a plain number such as 16 or a
    /// stored value plus one. Nothing is cached, so calling the same id twice reads __getVar again
    /// each time, and results follow any change made to the values in between.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        // Cases are matched by exact value, so the order they are listed in does not affect which
        // one runs. Each case returns at once, so no case falls through into the next one.
        switch(expressionId)
        {
            // Cases 0 and 1 test the same value against 1 with opposite sense. For a value of 1,
            // case 0 gives 0 and case 1 gives 1; for any other value, such as 0 or 2, case 0 gives
            // 1 and case 1 gives 0.
            case 0:
                return Convert.ToInt32(!(__getVar(30015) == 1));
            case 1:
                return Convert.ToInt32(__getVar(30015) == 1);
            // Cases 2, 3 and 5 compare the same id, 30308, with 0, 3 and 4. At most one of them
            // can return 1 for a given value, and a value such as 2 makes all three return 0.
            case 2:
                return Convert.ToInt32(__getVar(30308) == 0);
            case 3:
                return Convert.ToInt32(__getVar(30308) == 3);
            case 4:
                return Convert.ToInt32(__getVar(30010) == 16);
            case 5:
                return Convert.ToInt32(__getVar(30308) == 4);
            // Cases 6 and 9 repeat case 3, case 7 repeats case 5, and case 8 repeats case 4, so
            // each pair gives the same result at the same moment. Each id is still a separate
            // case, and editing one leaves the others as they were.
            case 6:
                return Convert.ToInt32(__getVar(30308) == 3);
            case 7:
                return Convert.ToInt32(__getVar(30308) == 4);
            case 8:
                return Convert.ToInt32(__getVar(30010) == 16);
            case 9:
                return Convert.ToInt32(__getVar(30308) == 3);
            // Cases 10, 11 and 12 ignore all state and return fixed numbers: 10 gives 1, while 11
            // and 12 give 0, the same values a true or false comparison would produce.
            case 10:
                return Convert.ToInt32(1);
            case 11:
                return Convert.ToInt32(0);
            case 12:
                return Convert.ToInt32(0);
            // Cases 13 and 17 are the two senses of one test on id 30307, so exactly one of them
            // returns 1 whatever value that id holds.
            case 13:
                return Convert.ToInt32(__getVar(30307) == 1);
            case 14:
                return Convert.ToInt32(__getVar(30032) == 0);
            // Case 15 returns 16, the same number cases 4 and 8 compare id 30010 against; case 377
            // also returns 16.
            case 15:
                return Convert.ToInt32(16);
            case 16:
                return Convert.ToInt32(4);
            case 17:
                return Convert.ToInt32(!(__getVar(30307) == 1));
            // Cases 18, 19 and 20 check id 2425 against 7, 8 and 4. These are distinct values, so
            // no more than one of the three returns 1.
            case 18:
                return Convert.ToInt32(__getVar(2425) == 7);
            case 19:
                return Convert.ToInt32(__getVar(2425) == 8);
            case 20:
                return Convert.ToInt32(__getVar(2425) == 4);
            case 21:
                return Convert.ToInt32(__getVar(30314) == 1);
            // Case 22 and case 76 bound id 30316 from both sides. With a value of 0, case 22
            // returns 1 and case 76 returns 0; with 2, both return 1; with 4, case 22 returns 0
            // and case 76 returns 1.
            case 22:
                return Convert.ToInt32((__getVar(30316) < 4));
            // Cases 23 and 24 test id 30311 against 0 and 1, so any other value makes both return
            // 0; the pair does not cover every value.
            case 23:
                return Convert.ToInt32(__getVar(30311) == 0);
            case 24:
                return Convert.ToInt32(__getVar(30311) == 1);
            case 25:
                return Convert.ToInt32(__getVar(30314) == 1);
            case 26:
                return Convert.ToInt32(__getVar(30020) == 2406);
            // Returns one more than the current value of id 30316 rather than a truth value; with
            // 3 stored, the result is 4. The value is only read here, and nothing in this method
            // writes it back.
            case 27:
                return Convert.ToInt32(__getVar(30316) + 1);
            case 28:
                return Convert.ToInt32(0);
            // Cases 29, 34, 40 and 45 run the same test, equality with 4, on ids 2407, 2408, 2409
            // and 2410 in turn. Each is followed by the same check of id 30319 against 0 and the
            // same run of constants 1, 3, 1.
            case 29:
                return Convert.ToInt32(__getVar(2407) == 4);
            case 30:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 31:
                return Convert.ToInt32(1);
            case 32:
                return Convert.ToInt32(3);
            case 33:
                return Convert.ToInt32(1);
            case 34:
                return Convert.ToInt32(__getVar(2408) == 4);
            case 35:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 36:
                return Convert.ToInt32(1);
            case 37:
                return Convert.ToInt32(3);
            case 38:
                return Convert.ToInt32(1);
            // The constant 7 here follows only the group for id 2408; the groups for 2407, 2409
            // and 2410 have no such case. Case 64 mirrors it in the repeated block.
            case 39:
                return Convert.ToInt32(7);
            case 40:
                return Convert.ToInt32(__getVar(2409) == 4);
            case 41:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 42:
                return Convert.ToInt32(1);
            case 43:
                return Convert.ToInt32(3);
            case 44:
                return Convert.ToInt32(1);
            case 45:
                return Convert.ToInt32(__getVar(2410) == 4);
            case 46:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 47:
                return Convert.ToInt32(1);
            case 48:
                return Convert.ToInt32(3);
            case 49:
                return Convert.ToInt32(1);
            // Cases 50 to 74 repeat cases 25 to 49 expression for expression, so the same tests
            // and constants are reachable under two different ids. A change made to one block is
            // not carried over to the other.
            case 50:
                return Convert.ToInt32(__getVar(30314) == 1);
            case 51:
                return Convert.ToInt32(__getVar(30020) == 2406);
            case 52:
                return Convert.ToInt32(__getVar(30316) + 1);
            case 53:
                return Convert.ToInt32(0);
            case 54:
                return Convert.ToInt32(__getVar(2407) == 4);
            case 55:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 56:
                return Convert.ToInt32(1);
            case 57:
                return Convert.ToInt32(3);
            case 58:
                return Convert.ToInt32(1);
            case 59:
                return Convert.ToInt32(__getVar(2408) == 4);
            case 60:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 61:
                return Convert.ToInt32(1);
            case 62:
                return Convert.ToInt32(3);
            case 63:
                return Convert.ToInt32(1);
            case 64:
                return Convert.ToInt32(7);
            case 65:
                return Convert.ToInt32(__getVar(2409) == 4);
            case 66:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 67:
                return Convert.ToInt32(1);
            case 68:
                return Convert.ToInt32(3);
            case 69:
                return Convert.ToInt32(1);
            // As in case 45, only a value of exactly 4 in id 2410 gives 1 here; case 234 tests the
            // same id but also accepts 3.
            case 70:
                return Convert.ToInt32(__getVar(2410) == 4);
            case 71:
                return Convert.ToInt32(__getVar(30319) == 0);
            case 72:
                return Convert.ToInt32(1);
            case 73:
                return Convert.ToInt32(3);
            case 74:
                return Convert.ToInt32(1);
            case 75:
                return Convert.ToInt32(__getVar(30314) == 1);
            case 76:
                return Convert.ToInt32((__getVar(30316) > 0));
            case 77:
                return Convert.ToInt32(__getVar(30317) == 0);
            // Cases 77 to 81 compare id 30317 with each of 0 through 4. For any stored value at
            // most one of them returns 1, and a value outside 0 to 4, such as 5 or -1, makes all
            // five return 0.
            case 78:
                return Convert.ToInt32(__getVar(30317) == 1);
            case 79:
                return Convert.ToInt32(__getVar(30317) == 2);
            case 80:
                return Convert.ToInt32(__getVar(30317) == 3);
            case 81:
                return Convert.ToInt32(__getVar(30317) == 4);
            // From here to case 197 the cases mix tests of ids 2404 and 2405 against 10 and 11
            // with the constants 0, 1, 7 and 8. Across these cases, all four pairings appear: 10
            // and 10, 10 and 11, 11 and 10, and 11 and 11.
            case 82:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 83:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 84:
                return Convert.ToInt32(0);
            case 85:
                return Convert.ToInt32(8);
            case 86:
                return Convert.ToInt32(7);
            case 87:
                return Convert.ToInt32(7);
            // Cases 88 and 89 test id 2419 against 7 and 8. The same pair of tests is made later
            // on ids 2418, 2417, 2416, 2415 and 2414, in cases 108/109, 129/130, 151/152, 173/174
            // and 197/199. A value that is neither 7 nor 8 makes both cases of a pair return 0.
            case 88:
                return Convert.ToInt32(__getVar(2419) == 7);
            case 89:
                return Convert.ToInt32(__getVar(2419) == 8);
            case 90:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 91:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 92:
                return Convert.ToInt32(0);
            case 93:
                return Convert.ToInt32(1);
            case 94:
                return Convert.ToInt32(8);
            case 95:
                return Convert.ToInt32(7);
            case 96:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 97:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 98:
                return Convert.ToInt32(0);
            case 99:
                return Convert.ToInt32(8);
            case 100:
                return Convert.ToInt32(7);
            case 101:
                return Convert.ToInt32(7);
            case 102:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 103:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 104:
                return Convert.ToInt32(0);
            case 105:
                return Convert.ToInt32(8);
            case 106:
                return Convert.ToInt32(7);
            case 107:
                return Convert.ToInt32(7);
            case 108:
                return Convert.ToInt32(__getVar(2418) == 7);
            case 109:
                return Convert.ToInt32(__getVar(2418) == 8);
            case 110:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 111:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 112:
                return Convert.ToInt32(1);
            case 113:
                return Convert.ToInt32(8);
            case 114:
                return Convert.ToInt32(7);
            case 115:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 116:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 117:
                return Convert.ToInt32(8);
            case 118:
                return Convert.ToInt32(7);
            case 119:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 120:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 121:
                return Convert.ToInt32(1);
            case 122:
                return Convert.ToInt32(8);
            case 123:
                return Convert.ToInt32(7);
            case 124:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 125:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 126:
                return Convert.ToInt32(1);
            case 127:
                return Convert.ToInt32(8);
            case 128:
                return Convert.ToInt32(7);
            case 129:
                return Convert.ToInt32(__getVar(2417) == 7);
            case 130:
                return Convert.ToInt32(__getVar(2417) == 8);
            case 131:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 132:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 133:
                return Convert.ToInt32(8);
            case 134:
                return Convert.ToInt32(7);
            case 135:
                return Convert.ToInt32(7);
            case 136:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 137:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 138:
                return Convert.ToInt32(8);
            case 139:
                return Convert.ToInt32(7);
            case 140:
                return Convert.ToInt32(1);
            case 141:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 142:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 143:
                return Convert.ToInt32(1);
            case 144:
                return Convert.ToInt32(8);
            case 145:
                return Convert.ToInt32(7);
            case 146:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 147:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 148:
                return Convert.ToInt32(8);
            case 149:
                return Convert.ToInt32(7);
            case 150:
                return Convert.ToInt32(7);
            case 151:
                return Convert.ToInt32(__getVar(2416) == 7);
            case 152:
                return Convert.ToInt32(__getVar(2416) == 8);
            case 153:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 154:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 155:
                return Convert.ToInt32(0);
            case 156:
                return Convert.ToInt32(8);
            case 157:
                return Convert.ToInt32(7);
            case 158:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 159:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 160:
                return Convert.ToInt32(0);
            case 161:
                return Convert.ToInt32(8);
            case 162:
                return Convert.ToInt32(7);
            case 163:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 164:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 165:
                return Convert.ToInt32(0);
            case 166:
                return Convert.ToInt32(8);
            case 167:
                return Convert.ToInt32(7);
            case 168:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 169:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 170:
                return Convert.ToInt32(0);
            case 171:
                return Convert.ToInt32(8);
            case 172:
                return Convert.ToInt32(7);
            case 173:
                return Convert.ToInt32(__getVar(2415) == 7);
            case 174:
                return Convert.ToInt32(__getVar(2415) == 8);
            case 175:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 176:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 177:
                return Convert.ToInt32(8);
            case 178:
                return Convert.ToInt32(8);
            case 179:
                return Convert.ToInt32(7);
            case 180:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 181:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 182:
                return Convert.ToInt32(1);
            case 183:
                return Convert.ToInt32(8);
            case 184:
                return Convert.ToInt32(8);
            case 185:
                return Convert.ToInt32(7);
            case 186:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 187:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 188:
                return Convert.ToInt32(8);
            case 189:
                return Convert.ToInt32(8);
            case 190:
                return Convert.ToInt32(7);
            case 191:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 192:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 193:
                return Convert.ToInt32(1);
            case 194:
                return Convert.ToInt32(8);
            case 195:
                return Convert.ToInt32(8);
            case 196:
                return Convert.ToInt32(7);
            case 197:
                return Convert.ToInt32(__getVar(2414) == 7);
            // Case 198 sits between the two tests on id 2414 and repeats case 1 on id 30015, so
            // the pair for 2414 uses ids 197 and 199 instead of two adjacent ids.
            case 198:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 199:
                return Convert.ToInt32(__getVar(2414) == 8);
            // In cases 200 to 215, tests of id 2404 or 2405 for 10 or 11 are interleaved with
            // constants. From case 203 on, each test for 11 is followed by the constant 10 and
            // each test for 10 by the constant 11. Cases 202 and 205 both read id 30312, and cases
            // 210 and 213 both repeat case 3.
            case 200:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 201:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 202:
                return Convert.ToInt32(__getVar(30312) == 1);
            case 203:
                return Convert.ToInt32(__getVar(2404) == 11);
            case 204:
                return Convert.ToInt32(10);
            case 205:
                return Convert.ToInt32(__getVar(30312) == 1);
            case 206:
                return Convert.ToInt32(__getVar(2404) == 10);
            case 207:
                return Convert.ToInt32(11);
            case 208:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 209:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 210:
                return Convert.ToInt32(__getVar(30308) == 3);
            case 211:
                return Convert.ToInt32(__getVar(2405) == 11);
            case 212:
                return Convert.ToInt32(10);
            case 213:
                return Convert.ToInt32(__getVar(30308) == 3);
            case 214:
                return Convert.ToInt32(__getVar(2405) == 10);
            case 215:
                return Convert.ToInt32(11);
            case 216:
                return Convert.ToInt32(1);
            case 217:
                return Convert.ToInt32(4);
            case 218:
                return Convert.ToInt32(__getVar(2407) == 1);
            // Accepts either 4 or 3 in id 2407. The || stops after the first comparison when the
            // value is 4, so __getVar is read once in that case and twice otherwise. With 1
            // stored, case 218 gives 1 and this case gives 0; with 2, both give 0. Cases 224, 230
            // and 234 do the same for ids 2408, 2409 and 2410.
            case 219:
                return Convert.ToInt32(__getVar(2407) == 4 || __getVar(2407) == 3);
            case 220:
                return Convert.ToInt32(__getVar(30315) == 1);
            case 221:
                return Convert.ToInt32(1);
            case 222:
                return Convert.ToInt32(4);
            case 223:
                return Convert.ToInt32(__getVar(2408) == 1);
            case 224:
                return Convert.ToInt32(__getVar(2408) == 4 || __getVar(2408) == 3);
            case 225:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 226:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 227:
                return Convert.ToInt32(1);
            case 228:
                return Convert.ToInt32(4);
            case 229:
                return Convert.ToInt32(__getVar(2409) == 1);
            case 230:
                return Convert.ToInt32(__getVar(2409) == 4 || __getVar(2409) == 3);
            case 231:
                return Convert.ToInt32(1);
            case 232:
                return Convert.ToInt32(4);
            case 233:
                return Convert.ToInt32(__getVar(2410) == 1);
            case 234:
                return Convert.ToInt32(__getVar(2410) == 4 || __getVar(2410) == 3);
            case 235:
                return Convert.ToInt32(__getVar(30303) == 1);
            // Cases 236 to 265 hold three matching runs, one for each of ids 2420, 2421 and 2422.
            // Each run has a constant 24, a check that id 30300 is below 3, checks of the run's id
            // against 1 and 24, the constants 1 and 4, id 30300 plus one, and a final check that
            // id 30300 is 3 or more.
            case 236:
                return Convert.ToInt32(24);
            case 237:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 238:
                return Convert.ToInt32(__getVar(2420) == 1);
            case 239:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 240:
                return Convert.ToInt32(__getVar(2420) == 24);
            case 241:
                return Convert.ToInt32(1);
            case 242:
                return Convert.ToInt32(4);
            // With 30300 at 2, this case gives 3, case 237 gives 1 and case 244 gives 0. Once the
            // value is 3, case 237 gives 0 and case 244 gives 1, because "below 3" and "3 or more"
            // split every value between them. Cases 255 and 264 compute the same sum.
            case 243:
                return Convert.ToInt32(__getVar(30300) + 1);
            case 244:
                return Convert.ToInt32((__getVar(30300) >= 3));
            // Cases 245 to 247 test each of ids 2420, 2421 and 2422 for 24 one after another.
            // These three appear only after the first run, not after the runs for 2421 and 2422.
            case 245:
                return Convert.ToInt32(__getVar(2420) == 24);
            case 246:
                return Convert.ToInt32(__getVar(2421) == 24);
            case 247:
                return Convert.ToInt32(__getVar(2422) == 24);
            case 248:
                return Convert.ToInt32(24);
            case 249:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 250:
                return Convert.ToInt32(__getVar(2421) == 1);
            case 251:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 252:
                return Convert.ToInt32(__getVar(2421) == 24);
            case 253:
                return Convert.ToInt32(1);
            case 254:
                return Convert.ToInt32(4);
            case 255:
                return Convert.ToInt32(__getVar(30300) + 1);
            case 256:
                return Convert.ToInt32((__getVar(30300) >= 3));
            case 257:
                return Convert.ToInt32(24);
            case 258:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 259:
                return Convert.ToInt32(__getVar(2422) == 1);
            case 260:
                return Convert.ToInt32((__getVar(30300) < 3));
            case 261:
                return Convert.ToInt32(__getVar(2422) == 24);
            case 262:
                return Convert.ToInt32(1);
            case 263:
                return Convert.ToInt32(4);
            case 264:
                return Convert.ToInt32(__getVar(30300) + 1);
            case 265:
                return Convert.ToInt32((__getVar(30300) >= 3));
            case 266:
                return Convert.ToInt32(__getVar(30020) == 2423);
            // Adds the current values of ids 30299 and 30300; with 1 and 2 stored, the result is
            // 3. The two reads are separate __getVar calls, and the sum is not stored anywhere.
            case 267:
                return Convert.ToInt32(__getVar(30299) + __getVar(30300));
            case 268:
                return Convert.ToInt32(0);
            // Cases 269 and 275 split id 30299 at 3, just as cases 237 and 244 split id 30300.
            // Cases 270 to 273 pick out the single values 2, 1, 0 and 3, so a value of 4 makes
            // case 275 return 1 while all of 270 to 273 return 0.
            case 269:
                return Convert.ToInt32((__getVar(30299) < 3));
            case 270:
                return Convert.ToInt32(__getVar(30299) == 2);
            case 271:
                return Convert.ToInt32(__getVar(30299) == 1);
            case 272:
                return Convert.ToInt32(__getVar(30299) == 0);
            case 273:
                return Convert.ToInt32(__getVar(30299) == 3);
            // Cases 274 and 277 sort id 30303 into the set 2, 3, 4 and the set 0, 1. A value in
            // neither set, such as 5, makes both return 0. Case 235 overlaps case 277, since both
            // return 1 for a value of 1.
            case 274:
                return Convert.ToInt32(__getVar(30303) == 2 || __getVar(30303) == 3 || __getVar(30303) == 4);
            case 275:
                return Convert.ToInt32((__getVar(30299) >= 3));
            case 276:
                return Convert.ToInt32(__getVar(30302) == 0);
            case 277:
                return Convert.ToInt32(__getVar(30303) == 0 || __getVar(30303) == 1);
            case 278:
                return Convert.ToInt32(2);
            case 279:
                return Convert.ToInt32(18);
            case 280:
                return Convert.ToInt32(11);
            case 281:
                return Convert.ToInt32(1);
            case 282:
                return Convert.ToInt32(1);
            case 283:
                return Convert.ToInt32(0);
            case 284:
                return Convert.ToInt32(__getVar(30308) == 4);
            case 285:
                return Convert.ToInt32(4);
            // Cases 286 and 287 check id 2431 for 1 and 4, and cases 293 and 294 check id 2434 for
            // 1 and 3. A value in between, such as 2, gives 0 from both cases of either pair.
            case 286:
                return Convert.ToInt32(__getVar(2431) == 1);
            case 287:
                return Convert.ToInt32(__getVar(2431) == 4);
            case 288:
                return Convert.ToInt32(__getVar(30310) == 0);
            case 289:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 290:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 291:
                return Convert.ToInt32(1);
            case 292:
                return Convert.ToInt32(0);
            case 293:
                return Convert.ToInt32(__getVar(2434) == 1);
            case 294:
                return Convert.ToInt32(__getVar(2434) == 3);
            case 295:
                return Convert.ToInt32(__getVar(30302) == 1);
            case 296:
                return Convert.ToInt32(1);
            case 297:
                return Convert.ToInt32(3);
            case 298:
                return Convert.ToInt32(2);
            case 299:
                return Convert.ToInt32(19);
            case 300:
                return Convert.ToInt32(10);
            case 301:
                return Convert.ToInt32(0);
            // Cases 302 to 307 alternate the case 1 test on id 30015 with checks of id 2424
            // against 10, 11 and 18. Case 315 adds a check for 19 after another copy of the 30015
            // test in case 314.
            case 302:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 303:
                return Convert.ToInt32(__getVar(2424) == 10);
            case 304:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 305:
                return Convert.ToInt32(__getVar(2424) == 11);
            case 306:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 307:
                return Convert.ToInt32(__getVar(2424) == 18);
            // Cases 308 to 313 return the same constants as cases 278 to 283: 2, 18, 11, 1, 1, 0.
            // Cases 316 to 319 match cases 298 to 301 with 2, 19, 10, 0. Changing one list does
            // not change its twin.
            case 308:
                return Convert.ToInt32(2);
            case 309:
                return Convert.ToInt32(18);
            case 310:
                return Convert.ToInt32(11);
            case 311:
                return Convert.ToInt32(1);
            case 312:
                return Convert.ToInt32(1);
            case 313:
                return Convert.ToInt32(0);
            case 314:
                return Convert.ToInt32(__getVar(30015) == 1);
            case 315:
                return Convert.ToInt32(__getVar(2424) == 19);
            case 316:
                return Convert.ToInt32(2);
            case 317:
                return Convert.ToInt32(19);
            case 318:
                return Convert.ToInt32(10);
            case 319:
                return Convert.ToInt32(0);
            // Cases 320 to 327 are four identical pairs that check id 30308 for 1 and id 30309 for
            // 0, the same pair as cases 225/226 and 289/290. Cases 331 and 332 add one more copy.
            case 320:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 321:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 322:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 323:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 324:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 325:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 326:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 327:
                return Convert.ToInt32(__getVar(30309) == 0);
            // Cases 328 and 333 test id 30310 for 0 and for 1, so both return 0 when it holds
            // anything else. Case 288 repeats case 328.
            case 328:
                return Convert.ToInt32(__getVar(30310) == 0);
            case 329:
                return Convert.ToInt32(1);
            case 330:
                return Convert.ToInt32(0);
            case 331:
                return Convert.ToInt32(__getVar(30308) == 1);
            case 332:
                return Convert.ToInt32(__getVar(30309) == 0);
            case 333:
                return Convert.ToInt32(__getVar(30310) == 1);
            case 334:
                return Convert.ToInt32(1);
            case 335:
                return Convert.ToInt32(3);
            case 336:
                return Convert.ToInt32(1);
            // Cases 337 to 359 test ids 2447 to 2457 in order for 10, and each test is followed by
            // the constant 11. Case 356 breaks the pattern with a check of id 2460 for 8, placed
            // between the test on 2456 and its 11.
            case 337:
                return Convert.ToInt32(__getVar(2447) == 10);
            case 338:
                return Convert.ToInt32(11);
            case 339:
                return Convert.ToInt32(__getVar(2448) == 10);
            case 340:
                return Convert.ToInt32(11);
            case 341:
                return Convert.ToInt32(__getVar(2449) == 10);
            case 342:
                return Convert.ToInt32(11);
            case 343:
                return Convert.ToInt32(__getVar(2450) == 10);
            case 344:
                return Convert.ToInt32(11);
            case 345:
                return Convert.ToInt32(__getVar(2451) == 10);
            case 346:
                return Convert.ToInt32(11);
            case 347:
                return Convert.ToInt32(__getVar(2452) == 10);
            case 348:
                return Convert.ToInt32(11);
            case 349:
                return Convert.ToInt32(__getVar(2453) == 10);
            case 350:
                return Convert.ToInt32(11);
            case 351:
                return Convert.ToInt32(__getVar(2454) == 10);
            case 352:
                return Convert.ToInt32(11);
            case 353:
                return Convert.ToInt32(__getVar(2455) == 10);
            case 354:
                return Convert.ToInt32(11);
            case 355:
                return Convert.ToInt32(__getVar(2456) == 10);
            case 356:
                return Convert.ToInt32(__getVar(2460) == 8);
            case 357:
                return Convert.ToInt32(11);
            case 358:
                return Convert.ToInt32(__getVar(2457) == 10);
            case 359:
                return Convert.ToInt32(11);
            // Cases 360 to 365 put the constant 7 before checks of ids 2458, 2459 and 2460 for 7.
            // Id 2460 is therefore read here against 7 and in case 356 against 8, and at most one
            // of those two cases returns 1.
            case 360:
                return Convert.ToInt32(7);
            case 361:
                return Convert.ToInt32(__getVar(2458) == 7);
            case 362:
                return Convert.ToInt32(7);
            case 363:
                return Convert.ToInt32(__getVar(2459) == 7);
            case 364:
                return Convert.ToInt32(7);
            case 365:
                return Convert.ToInt32(__getVar(2460) == 7);
            // Cases 366 to 377 return fixed numbers only and read no values, so their results are
            // the same on every call.
            case 366:
                return Convert.ToInt32(3);
            case 367:
                return Convert.ToInt32(0);
            case 368:
                return Convert.ToInt32(0);
            case 369:
                return Convert.ToInt32(10);
            case 370:
                return Convert.ToInt32(11);
            case 371:
                return Convert.ToInt32(10);
            case 372:
                return Convert.ToInt32(11);
            case 373:
                return Convert.ToInt32(3);
            case 374:
                return Convert.ToInt32(1);
            case 375:
                return Convert.ToInt32(0);
            case 376:
                return Convert.ToInt32(0);
            case 377:
                return Convert.ToInt32(16);
            // Any id not listed, including negative ids and ids above 377, goes to
            // BaseSceneEvaluator unchanged, and its result is returned as is. This override adds
            // no handling of its own for those ids.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
