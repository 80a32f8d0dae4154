/*
 * Maps each numeric expression id of the Wieża scene to an integer result. Callers use that result
 * either as a condition or as a plain constant: Convert.ToInt32 turns a comparison into 1 for true
 * and 0 for false, and returns a number unchanged. Conditions read values through __getVar by
 * numeric id. They either compare a value with a fixed number or test single bits of the value
 * read from 30025. The class holds no fields, so every call reads the variables again and the
 * result reflects their values at that moment. Ids not listed here go to
 * BaseSceneEvaluator.EvaluateExpression.
 */
using System;

/// <summary>
/// Evaluator dla: Wieża (Tower/Castle)
/// </summary>
public class WiezaEvaluator : BaseSceneEvaluator
{
    /// <summary>
    /// Each case returns at once, so nothing falls through and the order of the cases has no effect
    /// on any result; an id is resolved by one switch jump.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch (expressionId)
        {
            // Ids 0 to 55 repeat a block of four: a test that variable 30418 equals a step number
            // n, a test that variable 3801 + n/2 equals n%2, the constant 1 when n is even or 0
            // when it is odd, and the constant 99. For example, id 20 is step 5, so id 21 checks
            // variable 3803 == 1 and id 22 returns 0.
            case 0:
                // This gives 1 only when the value at 30418 is exactly 0; any other value,
                // negatives included, gives 0.
                return Convert.ToInt32(__getVar(30418) == 0);


            case 1:
                return Convert.ToInt32(__getVar(3801) == 0);


            case 2:
                return Convert.ToInt32(1);


            case 3:
                // 99 is returned as a number, not a condition, and it is the fourth entry of every
                // block up to id 55.
                return Convert.ToInt32(99);


            case 4:
                return Convert.ToInt32(__getVar(30418) == 1);


            case 5:
                return Convert.ToInt32(__getVar(3801) == 1);


            case 6:
                return Convert.ToInt32(0);


            case 7:
                return Convert.ToInt32(99);


            case 8:
                return Convert.ToInt32(__getVar(30418) == 2);


            case 9:
                return Convert.ToInt32(__getVar(3802) == 0);


            case 10:
                return Convert.ToInt32(1);


            case 11:
                return Convert.ToInt32(99);


            case 12:
                return Convert.ToInt32(__getVar(30418) == 3);


            case 13:
                return Convert.ToInt32(__getVar(3802) == 1);


            case 14:
                return Convert.ToInt32(0);


            case 15:
                return Convert.ToInt32(99);


            case 16:
                return Convert.ToInt32(__getVar(30418) == 4);


            case 17:
                return Convert.ToInt32(__getVar(3803) == 0);


            case 18:
                return Convert.ToInt32(1);


            case 19:
                return Convert.ToInt32(99);


            case 20:
                return Convert.ToInt32(__getVar(30418) == 5);


            case 21:
                return Convert.ToInt32(__getVar(3803) == 1);


            case 22:
                return Convert.ToInt32(0);


            case 23:
                return Convert.ToInt32(99);


            case 24:
                return Convert.ToInt32(__getVar(30418) == 6);


            case 25:
                return Convert.ToInt32(__getVar(3804) == 0);


            case 26:
                return Convert.ToInt32(1);


            case 27:
                return Convert.ToInt32(99);


            case 28:
                return Convert.ToInt32(__getVar(30418) == 7);


            case 29:
                return Convert.ToInt32(__getVar(3804) == 1);


            case 30:
                return Convert.ToInt32(0);


            case 31:
                return Convert.ToInt32(99);


            case 32:
                return Convert.ToInt32(__getVar(30418) == 8);


            case 33:
                return Convert.ToInt32(__getVar(3805) == 0);


            case 34:
                return Convert.ToInt32(1);


            case 35:
                return Convert.ToInt32(99);


            case 36:
                return Convert.ToInt32(__getVar(30418) == 9);


            case 37:
                return Convert.ToInt32(__getVar(3805) == 1);


            case 38:
                return Convert.ToInt32(0);


            case 39:
                return Convert.ToInt32(99);


            case 40:
                return Convert.ToInt32(__getVar(30418) == 10);


            case 41:
                return Convert.ToInt32(__getVar(3806) == 0);


            case 42:
                return Convert.ToInt32(1);


            case 43:
                return Convert.ToInt32(99);


            case 44:
                return Convert.ToInt32(__getVar(30418) == 11);


            case 45:
                return Convert.ToInt32(__getVar(3806) == 1);


            case 46:
                return Convert.ToInt32(0);


            case 47:
                return Convert.ToInt32(99);


            case 48:
                return Convert.ToInt32(__getVar(30418) == 12);


            case 49:
                return Convert.ToInt32(__getVar(3807) == 0);


            case 50:
                return Convert.ToInt32(1);


            case 51:
                return Convert.ToInt32(99);


            case 52:
                return Convert.ToInt32(__getVar(30418) == 13);


            case 53:
                return Convert.ToInt32(__getVar(3807) == 1);


            case 54:
                return Convert.ToInt32(0);


            case 55:
                return Convert.ToInt32(99);


            // Ids 56 to 60 return the constants 9, 0, 1, 2 and 3 directly.
            case 56:
                return Convert.ToInt32(9);


            case 57:
                return Convert.ToInt32(0);


            case 58:
                return Convert.ToInt32(1);


            case 59:
                return Convert.ToInt32(2);


            case 60:
                return Convert.ToInt32(3);


            // This is an equality test, so a value of 17 at 30425 gives 0 here; the 17 at id 62 is
            // only a returned constant.
            case 61:
                return Convert.ToInt32(__getVar(30425) == 16);


            case 62:
                return Convert.ToInt32(17);


            // From here to id 83, ids repeat in threes: a bit test on 30025, the constant 16, and
            // a check of variable 3808 against 0, 0, 1, 1, 2, 2 and 3 in turn. The mask 128
            // selects one bit, so a value of 384 (256 + 128) gives 1 here and also 1 for the 256
            // test at id 69.
            case 63:
                return Convert.ToInt32((__getVar(30025) & 128) != 0);


            case 64:
                return Convert.ToInt32(16);


            case 65:
                return Convert.ToInt32(__getVar(3808) == 0);


            // 2097216 is 2097152 + 64, so the masked value is non-zero when either of those two
            // bits is set; this matches the two-part test at id 173.
            case 66:
                return Convert.ToInt32((__getVar(30025) & 2097216) != 0);


            case 67:
                return Convert.ToInt32(16);


            case 68:
                return Convert.ToInt32(__getVar(3808) == 0);


            case 69:
                return Convert.ToInt32((__getVar(30025) & 256) != 0);


            case 70:
                return Convert.ToInt32(16);


            case 71:
                return Convert.ToInt32(__getVar(3808) == 1);


            case 72:
                return Convert.ToInt32((__getVar(30025) & 512) != 0);


            case 73:
                return Convert.ToInt32(16);


            case 74:
                return Convert.ToInt32(__getVar(3808) == 1);


            case 75:
                return Convert.ToInt32((__getVar(30025) & 2048) != 0);


            case 76:
                return Convert.ToInt32(16);


            case 77:
                return Convert.ToInt32(__getVar(3808) == 2);


            case 78:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0);


            case 79:
                return Convert.ToInt32(16);


            case 80:
                return Convert.ToInt32(__getVar(3808) == 2);


            case 81:
                return Convert.ToInt32((__getVar(30025) & 16384) != 0);


            case 82:
                return Convert.ToInt32(16);


            case 83:
                return Convert.ToInt32(__getVar(3808) == 3);


            // True when any of the bits 32768, 65536, 131072 or 262144 is set. Ids 85 to 88 then
            // test each bit on its own, so a value of 65536 gives 1 here and, among those four, at
            // id 86 only.
            case 84:
                return Convert.ToInt32((__getVar(30025) & 32768) != 0 || (__getVar(30025) & 65536) != 0 || (__getVar(30025) & 131072) != 0 || (__getVar(30025) & 262144) != 0);


            case 85:
                return Convert.ToInt32((__getVar(30025) & 32768) != 0);


            case 86:
                return Convert.ToInt32((__getVar(30025) & 65536) != 0);


            case 87:
                return Convert.ToInt32((__getVar(30025) & 131072) != 0);


            case 88:
                return Convert.ToInt32((__getVar(30025) & 262144) != 0);


            // Ids 89 to 112 pair a check that one of variables 3816 to 3827 equals 10 with a
            // constant. That constant is 4 for variables 3818, 3822, 3825 and 3826 and 11 for the
            // rest.
            case 89:
                return Convert.ToInt32(__getVar(3816) == 10);


            case 90:
                return Convert.ToInt32(11);


            case 91:
                return Convert.ToInt32(__getVar(3817) == 10);


            case 92:
                return Convert.ToInt32(11);


            case 93:
                return Convert.ToInt32(__getVar(3818) == 10);


            case 94:
                return Convert.ToInt32(4);


            case 95:
                return Convert.ToInt32(__getVar(3819) == 10);


            case 96:
                return Convert.ToInt32(11);


            case 97:
                return Convert.ToInt32(__getVar(3820) == 10);


            case 98:
                return Convert.ToInt32(11);


            case 99:
                return Convert.ToInt32(__getVar(3821) == 10);


            case 100:
                return Convert.ToInt32(11);


            case 101:
                return Convert.ToInt32(__getVar(3822) == 10);


            case 102:
                return Convert.ToInt32(4);


            case 103:
                return Convert.ToInt32(__getVar(3823) == 10);


            case 104:
                return Convert.ToInt32(11);


            case 105:
                return Convert.ToInt32(__getVar(3824) == 10);


            case 106:
                return Convert.ToInt32(11);


            case 107:
                return Convert.ToInt32(__getVar(3825) == 10);


            case 108:
                return Convert.ToInt32(4);


            case 109:
                return Convert.ToInt32(__getVar(3826) == 10);


            case 110:
                return Convert.ToInt32(4);


            case 111:
                return Convert.ToInt32(__getVar(3827) == 10);


            case 112:
                return Convert.ToInt32(11);


            // Ids 113 to 132 mix equality checks of variables 3818, 3822, 3825 and 3829 to 3834
            // with the constants 7, 8, 10 and 11. Some ids evaluate the same test, such as 113 and
            // 115, or 122 and 123.
            case 113:
                return Convert.ToInt32(__getVar(3833) == 8);


            case 114:
                return Convert.ToInt32(__getVar(3822) == 10);


            case 115:
                return Convert.ToInt32(__getVar(3833) == 8);


            case 116:
                return Convert.ToInt32(7);


            case 117:
                return Convert.ToInt32(__getVar(3822) == 11);


            case 118:
                return Convert.ToInt32(10);


            case 119:
                return Convert.ToInt32(8);


            case 120:
                return Convert.ToInt32(__getVar(3822) == 10);


            case 121:
                return Convert.ToInt32(11);


            case 122:
                return Convert.ToInt32(__getVar(3832) == 8);


            case 123:
                return Convert.ToInt32(__getVar(3832) == 8);


            case 124:
                return Convert.ToInt32(__getVar(3818) == 11);


            case 125:
                return Convert.ToInt32(10);


            case 126:
                return Convert.ToInt32(7);


            case 127:
                return Convert.ToInt32(8);


            case 128:
                return Convert.ToInt32(__getVar(3829) == 8);


            case 129:
                return Convert.ToInt32(__getVar(3830) == 8);


            case 130:
                return Convert.ToInt32(__getVar(3825) == 4);


            case 131:
                return Convert.ToInt32(__getVar(3831) == 8);


            case 132:
                return Convert.ToInt32(__getVar(3834) == 8);


            // True when any of the five bits 1024, 2048, 4096, 8192 or 16384 of 30025 is set. The
            // same group test appears again at ids 143 and 153. Each time it is followed by a
            // check of 3829, 3830 or 3831 against 7 (ids 144 and 154 add a check of 3825 against
            // 4), then by the single-bit tests and some of the constants 8, 7 and 10.
            case 133:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0 || (__getVar(30025) & 2048) != 0 || (__getVar(30025) & 4096) != 0 || (__getVar(30025) & 8192) != 0 || (__getVar(30025) & 16384) != 0);


            case 134:
                return Convert.ToInt32(__getVar(3829) == 7);


            // With 30025 holding 6144 (2048 + 4096), id 133 gives 1, id 135 gives 0, and ids 136
            // and 137 give 1.
            case 135:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0);


            case 136:
                return Convert.ToInt32((__getVar(30025) & 2048) != 0);


            case 137:
                return Convert.ToInt32((__getVar(30025) & 4096) != 0);


            case 138:
                return Convert.ToInt32((__getVar(30025) & 8192) != 0);


            case 139:
                return Convert.ToInt32((__getVar(30025) & 16384) != 0);


            case 140:
                return Convert.ToInt32(8);


            case 141:
                return Convert.ToInt32(7);


            case 142:
                return Convert.ToInt32(10);


            case 143:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0 || (__getVar(30025) & 2048) != 0 || (__getVar(30025) & 4096) != 0 || (__getVar(30025) & 8192) != 0 || (__getVar(30025) & 16384) != 0);


            case 144:
                return Convert.ToInt32(__getVar(3830) == 7);


            case 145:
                return Convert.ToInt32(__getVar(3825) == 4);


            case 146:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0);


            case 147:
                return Convert.ToInt32((__getVar(30025) & 2048) != 0);


            case 148:
                return Convert.ToInt32((__getVar(30025) & 4096) != 0);


            case 149:
                return Convert.ToInt32((__getVar(30025) & 8192) != 0);


            case 150:
                return Convert.ToInt32((__getVar(30025) & 16384) != 0);


            case 151:
                return Convert.ToInt32(8);


            case 152:
                return Convert.ToInt32(7);


            case 153:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0 || (__getVar(30025) & 2048) != 0 || (__getVar(30025) & 4096) != 0 || (__getVar(30025) & 8192) != 0 || (__getVar(30025) & 16384) != 0);


            case 154:
                return Convert.ToInt32(__getVar(3831) == 7);


            case 155:
                return Convert.ToInt32((__getVar(30025) & 1024) != 0);


            case 156:
                return Convert.ToInt32((__getVar(30025) & 2048) != 0);


            case 157:
                return Convert.ToInt32((__getVar(30025) & 4096) != 0);


            case 158:
                return Convert.ToInt32((__getVar(30025) & 8192) != 0);


            case 159:
                return Convert.ToInt32((__getVar(30025) & 16384) != 0);


            case 160:
                return Convert.ToInt32(8);


            case 161:
                return Convert.ToInt32(7);


            case 162:
                return Convert.ToInt32(10);


            case 163:
                return Convert.ToInt32(__getVar(30015) == 0);


            // Gives 1 for the values 3, 255 or 0 of variable 30001 and 0 for anything else, such
            // as 254 or -1.
            case 164:
                return Convert.ToInt32(__getVar(30001) == 3 || __getVar(30001) == 255 || __getVar(30001) == 0);


            case 165:
                return Convert.ToInt32(__getVar(30015) == 0);


            case 166:
                return Convert.ToInt32(__getVar(30015) == 1);


            // Ids 167 to 174 check variable 30009 against 16 or 17, along with 30419 == 1, 3837 ==
            // 1 and the bit pair tested at id 173.
            case 167:
                return Convert.ToInt32(__getVar(30009) == 16);


            case 168:
                return Convert.ToInt32(__getVar(30419) == 1);


            case 169:
                return Convert.ToInt32(__getVar(30009) == 17);


            case 170:
                return Convert.ToInt32(0);


            case 171:
                return Convert.ToInt32(__getVar(30009) == 16);


            case 172:
                return Convert.ToInt32(__getVar(3837) == 1);


            case 173:
                // Written as two bit tests, this gives the same result as the single combined mask
                // 2097216 at id 66.
                return Convert.ToInt32((__getVar(30025) & 64) != 0 || (__getVar(30025) & 2097152) != 0);


            case 174:
                return Convert.ToInt32(__getVar(30009) == 16);


            case 175:
                return Convert.ToInt32(4);


            // Ids 175 to 182 interleave the constants 4 and 16 with checks of variable 3828 (1 at
            // id 176, 4 at id 181), of 30032 for 0 and of bit 16384.
            case 176:
                return Convert.ToInt32(__getVar(3828) == 1);


            case 177:
                // Because && binds tighter than ||, this reads as: bit 16384 is set, or bit 262144
                // is set together with variable 3808 equal to 3. So 30025 = 16384 gives 1 whatever
                // 3808 holds, while 30025 = 262144 needs 3808 == 3.
                return Convert.ToInt32((__getVar(30025) & 16384) != 0 || (__getVar(30025) & 262144) != 0 && __getVar(3808) == 3);


            case 178:
                return Convert.ToInt32(__getVar(30032) == 0);


            case 179:
                return Convert.ToInt32(16);


            case 180:
                return Convert.ToInt32(4);


            case 181:
                return Convert.ToInt32(__getVar(3828) == 4);


            case 182:
                return Convert.ToInt32((__getVar(30025) & 16384) != 0);


            // Ids 183 to 191 repeat in threes: a test of a bit group on 30025, the constant 1, and
            // a check that variable 30427 is 0. The groups are bits 128/256, then 512/1024, then
            // 2048/4096/8192.
            case 183:
                return Convert.ToInt32((__getVar(30025) & 128) != 0 || (__getVar(30025) & 256) != 0);


            case 184:
                return Convert.ToInt32(1);


            case 185:
                return Convert.ToInt32(__getVar(30427) == 0);


            case 186:
                return Convert.ToInt32((__getVar(30025) & 512) != 0 || (__getVar(30025) & 1024) != 0);


            case 187:
                return Convert.ToInt32(1);


            case 188:
                return Convert.ToInt32(__getVar(30427) == 0);


            case 189:
                return Convert.ToInt32((__getVar(30025) & 2048) != 0 || (__getVar(30025) & 4096) != 0 || (__getVar(30025) & 8192) != 0);


            case 190:
                return Convert.ToInt32(1);


            case 191:
                return Convert.ToInt32(__getVar(30427) == 0);


            // Ids outside 0 to 191 go to the base evaluator, and its result is returned as it is.
            default:
                return base.EvaluateExpression(expressionId);
        }
    }
}
