/// <summary>
/// Maps a numeric expression id to an int result for one scene, using a single switch that reads
/// values through the inherited __getVar and compares or combines them with literals. Each case is
/// one of three kinds: a test whose bool result becomes 1 or 0, a literal that is returned
/// unchanged, or a read value plus one. The class keeps no fields of its own, so a result depends
/// only on the id and on what __getVar returns during that call. Ids 0 to 298 are handled here; any
/// other id, including a negative one, falls through to the base class's EvaluateExpression.
/// </summary>
public class BudowaEvaluator : BaseSceneEvaluator {

    public BudowaEvaluator() {
    }

    /// <summary>
    /// Convert.ToInt32 on a bool gives 1 for true and 0 for false, and on an int gives the same
    /// int. So the meaning of the returned number depends entirely on the case: for a test it is a
    /// flag, for a literal case it is the literal itself, and for a plus-one case it is a computed
    /// value. A caller must know which kind an id is.
    /// </summary>
    public override int EvaluateExpression(int expressionId) {
        switch (expressionId) {
            case 0:
                // Cases 0 and 2 hold the same test, and cases 1 and 7 hold its negation. Each is a
                // separate literal, so editing one case leaves its twins unchanged.
                return System.Convert.ToInt32(__getVar(2807) == 13);
            case 1:
                return System.Convert.ToInt32(!(__getVar(2807) == 13));
            case 2:
                return System.Convert.ToInt32(__getVar(2807) == 13);
            case 3:
                // The literal 2807 here is compared with a value, not passed as an id. It is a
                // separate literal from the id read in case 0, so changing one does not change the
                // other.
                return System.Convert.ToInt32(__getVar(30020) == 2807);
            case 4:
                // Literal cases read no state, so they return the same number on every call. Case
                // 4 returns 13 and case 5 returns 7.
                return System.Convert.ToInt32(13);
            case 5:
                return System.Convert.ToInt32(7);
            case 6:
                // This is the exact negation of case 3: for any value read, one of the two returns
                // 1 and the other returns 0.
                return System.Convert.ToInt32(!(__getVar(30020) == 2807));
            case 7:
                return System.Convert.ToInt32(!(__getVar(2807) == 13));
            case 8:
                // Cases 8, 16 and 121 return 1 exactly when cases 9, 11 and 123 return 0, because
                // all of them test whether __getVar(2817) equals 13.
                return System.Convert.ToInt32(!(__getVar(2817) == 13));
            case 9:
                return System.Convert.ToInt32(__getVar(2817) == 13);
            case 10:
                // Cases 10 and 12 are complements in the same way. Cases 120, 122 and 278 repeat
                // the test from case 10.
                return System.Convert.ToInt32(__getVar(2808) == 1);
            case 11:
                return System.Convert.ToInt32(__getVar(2817) == 13);
            case 12:
                return System.Convert.ToInt32(!(__getVar(2808) == 1));
            case 13:
                return System.Convert.ToInt32(__getVar(30020) == 2817);
            case 14:
                return System.Convert.ToInt32(13);
            case 15:
                return System.Convert.ToInt32(!(__getVar(30020) == 2817));
            case 16:
                return System.Convert.ToInt32(!(__getVar(2817) == 13));
            case 17:
                // Case 17 is the negation of case 25. A value of 8 gives 0 here and 1 there.
                return System.Convert.ToInt32(!(__getVar(30021) == 8));
            case 18:
                // Cases 18, 21, 23 and 25 test the same read against 0, 1, 7 and 8. For a single
                // value at most one of them is 1; a value such as 3 makes all four return 0.
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 19:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 20:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 21:
                return System.Convert.ToInt32(__getVar(30021) == 1);
            case 22:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 23:
                return System.Convert.ToInt32(__getVar(30021) == 7);
            case 24:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 25:
                return System.Convert.ToInt32(__getVar(30021) == 8);
            case 26:
                // Case 26 negates the test in cases 38, 66, 68 and 157. A value of 9 gives 0 here
                // and 1 in each of those.
                return System.Convert.ToInt32(!(__getVar(2801) == 9));
            case 27:
                return System.Convert.ToInt32(9);
            case 28:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 29:
                return System.Convert.ToInt32(0);
            case 30:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 31:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 32:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 33:
                return System.Convert.ToInt32(__getVar(2802) == 1);
            case 34:
                return System.Convert.ToInt32(__getVar(2803) == 1);
            case 35:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 36:
                // Case 36 returns the next count and case 37 tests whether the count has reached
                // 5. For example, if __getVar(30031) is 4, case 36 gives 5 and case 37 gives 0
                // because 4 is below 5. Once the read value is 5 or more, case 37 gives 1. This
                // class only computes these values and does not store them.
                return System.Convert.ToInt32(__getVar(30031) + 1);
            case 37:
                return System.Convert.ToInt32((__getVar(30031) >= 5));
            case 38:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 39:
                return System.Convert.ToInt32(1);
            case 40:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 41:
                return System.Convert.ToInt32(__getVar(30021) == 8);
            case 42:
                return System.Convert.ToInt32(3);
            case 43:
                return System.Convert.ToInt32(__getVar(30021) == 1);
            case 44:
                return System.Convert.ToInt32(1);
            case 45:
                return System.Convert.ToInt32(__getVar(30021) == 7);
            case 46:
                return System.Convert.ToInt32(2);
            case 47:
                // Cases 47 and 48 repeat cases 36 and 37 exactly and read the same id.
                return System.Convert.ToInt32(__getVar(30031) + 1);
            case 48:
                return System.Convert.ToInt32((__getVar(30031) >= 5));
            case 49:
                return System.Convert.ToInt32(__getVar(30021) == 8);
            case 50:
                return System.Convert.ToInt32(__getVar(30021) == 1);
            case 51:
                return System.Convert.ToInt32(__getVar(2802) == 1);
            case 52:
                return System.Convert.ToInt32(__getVar(30021) == 7);
            case 53:
                return System.Convert.ToInt32(__getVar(2803) == 1);
            case 54:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 55:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 56:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 57:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 58:
                return System.Convert.ToInt32(__getVar(30021) == 1);
            case 59:
                return System.Convert.ToInt32(__getVar(2802) == 4);
            case 60:
                return System.Convert.ToInt32(__getVar(30021) == 7);
            case 61:
                return System.Convert.ToInt32(__getVar(2803) == 4);
            case 62:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 63:
                return System.Convert.ToInt32(__getVar(2803) == 1);
            case 64:
                return System.Convert.ToInt32(__getVar(2802) == 1);
            case 65:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 66:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 67:
                return System.Convert.ToInt32(__getVar(2857) == 8);
            case 68:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 69:
                return System.Convert.ToInt32(__getVar(30015) == 0);
            case 70:
                // With ||, the reads stop at the first match, so __getVar(30001) is called one to
                // three times. For a value of 255 the first test fails, the second succeeds, and
                // the result is 1. For a value of 4 all three tests fail and the result is 0.
                return System.Convert.ToInt32(__getVar(30001) == 3 || __getVar(30001) == 255 || __getVar(30001) == 0);
            case 71:
                return System.Convert.ToInt32(__getVar(30015) == 0);
            case 72:
                // Cases 69, 71 and 73 each test __getVar(30015) against 0. The test that follows
                // each of them compares __getVar(30001) with a different value.
                return System.Convert.ToInt32(__getVar(30001) == 15);
            case 73:
                return System.Convert.ToInt32(__getVar(30015) == 0);
            case 74:
                return System.Convert.ToInt32(__getVar(30001) == 14);
            case 75:
                return System.Convert.ToInt32(__getVar(30015) == 1);
            case 76:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 77:
                // Case 77 negates case 76. Cases 137 and 144 repeat this negation, and cases 135
                // and 143 repeat the positive test.
                return System.Convert.ToInt32(!(__getVar(30021) == 0));
            case 78:
                return System.Convert.ToInt32(__getVar(30349) == 1);
            case 79:
                return System.Convert.ToInt32(17);
            case 80:
                return System.Convert.ToInt32(__getVar(30349) == 2);
            case 81:
                return System.Convert.ToInt32(16);
            case 82:
                return System.Convert.ToInt32(0);
            case 83:
                return System.Convert.ToInt32(1);
            case 84:
                return System.Convert.ToInt32(__getVar(30027) == 1);
            case 85:
                return System.Convert.ToInt32(__getVar(30028) == 1);
            case 86:
                return System.Convert.ToInt32(__getVar(30029) == 1);
            case 87:
                return System.Convert.ToInt32(__getVar(30030) == 1);
            case 88:
                return System.Convert.ToInt32(__getVar(2807) == 1);
            case 89:
                return System.Convert.ToInt32(__getVar(2840) == 8);
            case 90:
                // Case 90 returns the next count and case 91 checks a threshold of 10. For
                // example, a read of 9 gives 10 from case 90 and 0 from case 91, and a read of 10
                // gives 1 from case 91.
                return System.Convert.ToInt32(__getVar(30352) + 1);
            case 91:
                return System.Convert.ToInt32((__getVar(30352) >= 10));
            case 92:
                // Cases 92 to 96 test one read against 1 through 5 in order. At most one of them
                // returns 1, and a value outside 1 to 5 makes all of them return 0.
                return System.Convert.ToInt32(__getVar(30345) == 1);
            case 93:
                return System.Convert.ToInt32(__getVar(30345) == 2);
            case 94:
                return System.Convert.ToInt32(__getVar(30345) == 3);
            case 95:
                return System.Convert.ToInt32(__getVar(30345) == 4);
            case 96:
                return System.Convert.ToInt32(__getVar(30345) == 5);
            case 97:
                return System.Convert.ToInt32(__getVar(2807) == 1);
            case 98:
                return System.Convert.ToInt32(__getVar(2840) == 7);
            case 99:
                return System.Convert.ToInt32(4);
            case 100:
                return System.Convert.ToInt32(0);
            case 101:
                return System.Convert.ToInt32(__getVar(2806) == 1);
            case 102:
                return System.Convert.ToInt32(__getVar(2861) == 8);
            case 103:
                return System.Convert.ToInt32(4);
            case 104:
                return System.Convert.ToInt32(0);
            case 105:
                return System.Convert.ToInt32(__getVar(2802) == 1);
            case 106:
                return System.Convert.ToInt32(0);
            case 107:
                return System.Convert.ToInt32(4);
            case 108:
                return System.Convert.ToInt32(__getVar(2852) == 7);
            case 109:
                return System.Convert.ToInt32(4);
            case 110:
                // Cases 110 and 113 test for 99, while cases 192, 193 and the later groups test
                // the same two ids, 2811 and 2812, for 66.
                return System.Convert.ToInt32(__getVar(2811) == 99);
            case 111:
                return System.Convert.ToInt32(66);
            case 112:
                return System.Convert.ToInt32(1);
            case 113:
                return System.Convert.ToInt32(__getVar(2812) == 99);
            case 114:
                return System.Convert.ToInt32(1);
            case 115:
                return System.Convert.ToInt32(66);
            case 116:
                return System.Convert.ToInt32(__getVar(2843) == 1);
            case 117:
                return System.Convert.ToInt32(0);
            case 118:
                return System.Convert.ToInt32(4);
            case 119:
                return System.Convert.ToInt32(10);
            case 120:
                return System.Convert.ToInt32(__getVar(2808) == 1);
            case 121:
                return System.Convert.ToInt32(!(__getVar(2817) == 13));
            case 122:
                return System.Convert.ToInt32(__getVar(2808) == 1);
            case 123:
                return System.Convert.ToInt32(__getVar(2817) == 13);
            case 124:
                return System.Convert.ToInt32(4);
            case 125:
                return System.Convert.ToInt32(0);
            case 126:
                return System.Convert.ToInt32(__getVar(2803) == 1);
            case 127:
                return System.Convert.ToInt32(4);
            case 128:
                return System.Convert.ToInt32(0);
            case 129:
                return System.Convert.ToInt32(__getVar(2816) == 20);
            case 130:
                return System.Convert.ToInt32(21);
            case 131:
                return System.Convert.ToInt32(20);
            case 132:
                return System.Convert.ToInt32(__getVar(2852) == 1);
            case 133:
                return System.Convert.ToInt32(__getVar(2852) == 7);
            case 134:
                // The test isolates the bit worth 64 with a bitwise AND. It returns 1 when that
                // bit is set, whatever the other bits are. For example, 65 & 64 is 64, which gives
                // 1, and 3 & 64 is 0, which gives 0. Case 136 repeats this test.
                return System.Convert.ToInt32(!((__getVar(30025) & 64) == 0));
            case 135:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 136:
                return System.Convert.ToInt32(!((__getVar(30025) & 64) == 0));
            case 137:
                return System.Convert.ToInt32(!(__getVar(30021) == 0));
            case 138:
                return System.Convert.ToInt32(__getVar(2840) == 8);
            case 139:
                return System.Convert.ToInt32(__getVar(2857) == 8);
            case 140:
                return System.Convert.ToInt32(__getVar(2840) == 8);
            case 141:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 142:
                return System.Convert.ToInt32(__getVar(2840) == 7);
            case 143:
                return System.Convert.ToInt32(__getVar(30021) == 0);
            case 144:
                return System.Convert.ToInt32(!(__getVar(30021) == 0));
            case 145:
                return System.Convert.ToInt32(__getVar(2857) == 8);
            case 146:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 147:
                return System.Convert.ToInt32(__getVar(30020) == 2808);
            case 148:
                return System.Convert.ToInt32(__getVar(2857) == 8);
            case 149:
                return System.Convert.ToInt32(__getVar(30020) == 2808);
            case 150:
                return System.Convert.ToInt32(__getVar(2857) == 7);
            case 151:
                return System.Convert.ToInt32(12);
            case 152:
                return System.Convert.ToInt32(7);
            case 153:
                return System.Convert.ToInt32(__getVar(2836) == 11);
            case 154:
                return System.Convert.ToInt32(10);
            case 155:
                return System.Convert.ToInt32(7);
            case 156:
                return System.Convert.ToInt32(__getVar(30020) == 2806);
            case 157:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 158:
                return System.Convert.ToInt32(12);
            case 159:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 160:
                return System.Convert.ToInt32(__getVar(2801) == 9);
            case 161:
                return System.Convert.ToInt32(__getVar(2815) == 21);
            case 162:
                return System.Convert.ToInt32(20);
            case 163:
                return System.Convert.ToInt32(__getVar(2857) == 8);
            case 164:
                return System.Convert.ToInt32(21);
            case 165:
                // Cases 165 to 188 run in pairs: each odd case tests a different id from 2828 to
                // 2839 against 10, and the even case after it returns a literal. That literal is
                // 11 in every pair except 178 and 186, which return 4.
                return System.Convert.ToInt32(__getVar(2828) == 10);
            case 166:
                return System.Convert.ToInt32(11);
            case 167:
                return System.Convert.ToInt32(__getVar(2829) == 10);
            case 168:
                return System.Convert.ToInt32(11);
            case 169:
                return System.Convert.ToInt32(__getVar(2830) == 10);
            case 170:
                return System.Convert.ToInt32(11);
            case 171:
                return System.Convert.ToInt32(__getVar(2831) == 10);
            case 172:
                return System.Convert.ToInt32(11);
            case 173:
                return System.Convert.ToInt32(__getVar(2832) == 10);
            case 174:
                return System.Convert.ToInt32(11);
            case 175:
                return System.Convert.ToInt32(__getVar(2833) == 10);
            case 176:
                return System.Convert.ToInt32(11);
            case 177:
                return System.Convert.ToInt32(__getVar(2834) == 10);
            case 178:
                // This pair differs from its neighbours: the test on 2834 is followed by 4 rather
                // than 11.
                return System.Convert.ToInt32(4);
            case 179:
                return System.Convert.ToInt32(__getVar(2835) == 10);
            case 180:
                return System.Convert.ToInt32(11);
            case 181:
                return System.Convert.ToInt32(__getVar(2836) == 10);
            case 182:
                return System.Convert.ToInt32(11);
            case 183:
                return System.Convert.ToInt32(__getVar(2837) == 10);
            case 184:
                return System.Convert.ToInt32(11);
            case 185:
                return System.Convert.ToInt32(__getVar(2838) == 10);
            case 186:
                return System.Convert.ToInt32(4);
            case 187:
                return System.Convert.ToInt32(__getVar(2839) == 10);
            case 188:
                return System.Convert.ToInt32(11);
            case 189:
                // Cases 189 to 238 form ten groups of five. The first case of each group tests a
                // different id, from 2818 to 2827, against 8. The other four cases repeat
                // identical tests on 30020, 30346, 2811 and 2812, so a change to one group's
                // shared tests must be repeated in the other nine groups to keep them alike.
                return System.Convert.ToInt32(__getVar(2818) == 8);
            case 190:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 191:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 192:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 193:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 194:
                return System.Convert.ToInt32(__getVar(2819) == 8);
            case 195:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 196:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 197:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 198:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 199:
                return System.Convert.ToInt32(__getVar(2820) == 8);
            case 200:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 201:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 202:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 203:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 204:
                return System.Convert.ToInt32(__getVar(2821) == 8);
            case 205:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 206:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 207:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 208:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 209:
                return System.Convert.ToInt32(__getVar(2822) == 8);
            case 210:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 211:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 212:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 213:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 214:
                return System.Convert.ToInt32(__getVar(2823) == 8);
            case 215:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 216:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 217:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 218:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 219:
                return System.Convert.ToInt32(__getVar(2824) == 8);
            case 220:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 221:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 222:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 223:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 224:
                return System.Convert.ToInt32(__getVar(2825) == 8);
            case 225:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 226:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 227:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 228:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 229:
                return System.Convert.ToInt32(__getVar(2826) == 8);
            case 230:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 231:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 232:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 233:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 234:
                return System.Convert.ToInt32(__getVar(2827) == 8);
            case 235:
                return System.Convert.ToInt32(__getVar(30020) == 2811);
            case 236:
                return System.Convert.ToInt32(__getVar(30346) == 16);
            case 237:
                return System.Convert.ToInt32(__getVar(2811) == 66);
            case 238:
                return System.Convert.ToInt32(__getVar(2812) == 66);
            case 239:
                // This tests the same read as the group tests above, but against 17 instead of 16.
                return System.Convert.ToInt32(__getVar(30346) == 17);
            case 240:
                return System.Convert.ToInt32(16);
            case 241:
                // Cases 241 and 254 test __getVar(30351) for 1 and for 0. They are not
                // complements: a value of 2 makes both return 0.
                return System.Convert.ToInt32(__getVar(30351) == 1);
            case 242:
                // Cases 242 and 252 test for 0, and cases 248 and 256 test the same read for 2. A
                // value of 1 makes all four return 0.
                return System.Convert.ToInt32(__getVar(30347) == 0);
            case 243:
                return System.Convert.ToInt32(17);
            case 244:
                return System.Convert.ToInt32(__getVar(30425) == 16);
            case 245:
                return System.Convert.ToInt32(17);
            case 246:
                return System.Convert.ToInt32(__getVar(2817) == 1);
            case 247:
                return System.Convert.ToInt32(__getVar(30348) == 16);
            case 248:
                return System.Convert.ToInt32(__getVar(30347) == 2);
            case 249:
                return System.Convert.ToInt32(0);
            case 250:
                return System.Convert.ToInt32(4);
            case 251:
                return System.Convert.ToInt32(16);
            case 252:
                return System.Convert.ToInt32(__getVar(30347) == 0);
            case 253:
                return System.Convert.ToInt32(17);
            case 254:
                return System.Convert.ToInt32(__getVar(30351) == 0);
            case 255:
                return System.Convert.ToInt32(__getVar(30348) == 16);
            case 256:
                return System.Convert.ToInt32(__getVar(30347) == 2);
            case 257:
                return System.Convert.ToInt32(0);
            case 258:
                return System.Convert.ToInt32(4);
            case 259:
                // Cases 259 and 260 hold the same test, and so do cases 263 and 264. Each of those
                // pairs is followed by the literals 10 and 7.
                return System.Convert.ToInt32(__getVar(2861) == 8);
            case 260:
                return System.Convert.ToInt32(__getVar(2861) == 8);
            case 261:
                return System.Convert.ToInt32(10);
            case 262:
                return System.Convert.ToInt32(7);
            case 263:
                return System.Convert.ToInt32(__getVar(2862) == 8);
            case 264:
                return System.Convert.ToInt32(__getVar(2862) == 8);
            case 265:
                return System.Convert.ToInt32(10);
            case 266:
                return System.Convert.ToInt32(7);
            case 267:
                return System.Convert.ToInt32(__getVar(2840) == 8);
            case 268:
                return System.Convert.ToInt32(__getVar(2807) == 1);
            case 269:
                return System.Convert.ToInt32(__getVar(2840) == 8);
            case 270:
                return System.Convert.ToInt32(__getVar(2807) == 1);
            case 271:
                return System.Convert.ToInt32(__getVar(2840) == 7);
            case 272:
                // Case 272 negates the test in cases 268 and 270, which check __getVar(2807) for
                // 1.
                return System.Convert.ToInt32(!(__getVar(2807) == 1));
            case 273:
                return System.Convert.ToInt32(__getVar(2806) == 1);
            case 274:
                // Cases 273 and 274 test one read for 1 and 12, and cases 278 to 280 test another
                // read for 1, 4 and 12. Within each run, at most one case returns 1 for a given
                // value.
                return System.Convert.ToInt32(__getVar(2806) == 12);
            case 275:
                return System.Convert.ToInt32(__getVar(2811) == 99);
            case 276:
                return System.Convert.ToInt32(__getVar(2852) == 1);
            case 277:
                return System.Convert.ToInt32(__getVar(2812) == 99);
            case 278:
                return System.Convert.ToInt32(__getVar(2808) == 1);
            case 279:
                return System.Convert.ToInt32(__getVar(2808) == 4);
            case 280:
                return System.Convert.ToInt32(__getVar(2808) == 12);
            case 281:
                return System.Convert.ToInt32(__getVar(2802) == 1);
            case 282:
                return System.Convert.ToInt32(__getVar(2803) == 1);
            case 283:
                return System.Convert.ToInt32(__getVar(2843) == 1);
            case 284:
                return System.Convert.ToInt32(__getVar(2858) == 1);
            case 285:
                return System.Convert.ToInt32(__getVar(2852) == 1);
            case 286:
                return System.Convert.ToInt32(__getVar(2858) == 1);
            case 287:
                return System.Convert.ToInt32(__getVar(2852) == 7);
            case 288:
                return System.Convert.ToInt32(__getVar(2858) == 4);
            case 289:
                return System.Convert.ToInt32(__getVar(2817) == 1);
            case 290:
                return System.Convert.ToInt32(__getVar(2817) == 4);
            case 291:
                return System.Convert.ToInt32(__getVar(2817) == 13);
            case 292:
                return System.Convert.ToInt32(__getVar(2815) == 20);
            case 293:
                return System.Convert.ToInt32(__getVar(2816) == 20);
            case 294:
                // Cases 294 to 297 test one read against 0, 1, 2 and 3 in turn. At most one of
                // them is 1, and a value above 3 makes all of them return 0.
                return System.Convert.ToInt32(__getVar(2853) == 0);
            case 295:
                return System.Convert.ToInt32(__getVar(2853) == 1);
            case 296:
                return System.Convert.ToInt32(__getVar(2853) == 2);
            case 297:
                return System.Convert.ToInt32(__getVar(2853) == 3);
            case 298:
                // This is the highest id handled here. A new case must use an unused id, because a
                // repeated case label in a switch does not compile.
                return System.Convert.ToInt32(__getVar(2857) == 7);
            default:
                // Every id without a case above goes to the base class, so the result for such an
                // id depends on BaseSceneEvaluator.
                return base.EvaluateExpression(expressionId);
        }
    }
}
