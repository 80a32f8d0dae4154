/*
 * Maps numeric expression ids to integer results for a scene evaluator. Most cases read a numbered
 * variable through __getVar, compare it with constants and turn the outcome into 1 or 0, while
 * others return a fixed number without reading anything. Ids the switch does not handle go to
 * BaseSceneEvaluator.EvaluateExpression. The trailing comments write the tested values in hex, so
 * 0x12 in case 6 is the 18 in its code.
 */
using System;

public class ZegarEvaluator : BaseSceneEvaluator
{

    /// <summary>
    /// Convert.ToInt32 on a bool yields 1 for true and 0 for false, so condition cases return only
    /// 0 or 1. Cases that pass a number return it unchanged, which is why ids such as 73 (18) and
    /// 140 (16) can exceed 1, and a caller cannot tell the two kinds apart from the value alone.
    /// </summary>
    public override int EvaluateExpression(int expressionId)
    {
        switch(expressionId)
        {
            // Example: with variable 1618 holding 1 this returns 1; any other value, 3 included,
            // gives 0.
            case 0:  // var1618 #= 0x1
                return Convert.ToInt32(__getVar(1618) == 1);
            // Either listed value gives 1. A value of 1 fails here and is what case 2 tests for.
            case 1:  // var1641 ==any 0x3 0x4
                return Convert.ToInt32(__getVar(1641) == 4 || __getVar(1641) == 3);
            case 2:
                return Convert.ToInt32(__getVar(1641) == 1);
            case 3:  // var1633 #= 0x8
                return Convert.ToInt32(__getVar(1633) == 8);
            case 4:  // var1603 #= 0x3
                return Convert.ToInt32(__getVar(1603) == 3);
            case 5:  // var1604 #= 0x4
                return Convert.ToInt32(__getVar(1604) == 4);
            case 6:  // var1604 #= 0x12
                return Convert.ToInt32(__getVar(1604) == 18);
            case 7:  // var1605 #= 0x3
                return Convert.ToInt32(__getVar(1605) == 3);
            case 8:  // var1606 #= 0x4
                return Convert.ToInt32(__getVar(1606) == 4);
            // Cases 9 and 11 carry no trailing note but test for 1 in the same way as the
            // annotated cases.
            case 9:
                return Convert.ToInt32(__getVar(1607) == 1);
            case 10:  // var1608 ==any 0x3 0x4
                return Convert.ToInt32(__getVar(1608) == 4 || __getVar(1608) == 3);
            case 11:
                return Convert.ToInt32(__getVar(1608) == 1);
            case 12:  // var1613 #= 0x3
                return Convert.ToInt32(__getVar(1613) == 3);
            case 13:  // var1614 #= 0x3
                return Convert.ToInt32(__getVar(1614) == 3);
            case 14:  // var1615 #= 0x3
                return Convert.ToInt32(__getVar(1615) == 3);
            case 15:  // var1616 #= 0x3
                return Convert.ToInt32(__getVar(1616) == 3);
            case 16:  // var1628 #= 0x7
                return Convert.ToInt32(__getVar(1628) == 7);
            case 17:  // var1628 #= 0x8
                return Convert.ToInt32(__getVar(1628) == 8);
            case 18:  // var1629 #= 0x7
                return Convert.ToInt32(__getVar(1629) == 7);
            case 19:  // var1629 #= 0x8
                return Convert.ToInt32(__getVar(1629) == 8);
            case 20:  // var1630 #= 0x7
                return Convert.ToInt32(__getVar(1630) == 7);
            case 21:  // var1630 #= 0x8
                return Convert.ToInt32(__getVar(1630) == 8);
            case 22:  // var30001 #= 0x8
                return Convert.ToInt32(__getVar(30001) == 8);
            // The negation makes this 1 for every value except 1: variable 30015 at 0 gives 1, and
            // at 1 gives 0. Case 25 is identical.
            case 23:  // var30015 !=any 0x1
                return Convert.ToInt32(!(__getVar(30015) == 1));
            // Three-way match in which 3, 0 or 255 each give 1. For example, 255 gives 1 while 8
            // gives 0, and 8 is the value case 22 checks.
            case 24:  // var30001 ==any 0x3 0x0 0xff
                return Convert.ToInt32(__getVar(30001) == 3 || __getVar(30001) == 0 || __getVar(30001) == 255);
            case 25:  // var30015 !=any 0x1
                return Convert.ToInt32(!(__getVar(30015) == 1));
            // From here, constant cases appear between the tests: case 26 returns 0 and case 27
            // returns 4 without consulting any variable.
            case 26:
                return Convert.ToInt32(0);
            case 27:
                return Convert.ToInt32(4);
            case 28:  // var1633 #= 0x7
                return Convert.ToInt32(__getVar(1633) == 7);
            case 29:  // var1642 #!= 0x4
                return Convert.ToInt32(!(__getVar(1642) == 4));
            case 30:
                return Convert.ToInt32(4);
            case 31:
                return Convert.ToInt32(__getVar(1642) == 1);
            // This is the only case that reads two different variables. It returns 1 when variable
            // 30008 is 16 or variable 30011 is 2, and short-circuit evaluation skips reading 30011
            // when the first test holds.
            case 32:
                return Convert.ToInt32(__getVar(30008) == 16 || __getVar(30011) == 2);
            case 33:
                return Convert.ToInt32(7);
            // Cases 34 and 35 repeat the test of case 28 and give the same result for the same
            // variable state.
            case 34:  // var1633 #= 0x7
                return Convert.ToInt32(__getVar(1633) == 7);
            case 35:  // var1633 #= 0x7
                return Convert.ToInt32(__getVar(1633) == 7);
            case 36:  // var1642 #!= 0x4
                return Convert.ToInt32(!(__getVar(1642) == 4));
            case 37:
                return Convert.ToInt32(4);
            // Cases 38, 42 and 46 share this test and differ only in the checks on variables 30256
            // and 30257 that follow them.
            case 38:  // var30255 ==any 0x2 0x1
                return Convert.ToInt32(__getVar(30255) == 2 || __getVar(30255) == 1);
            case 39:  // var30256 #= 0x0
                return Convert.ToInt32(__getVar(30256) == 0);
            case 40:  // var30257 #= 0x0
                return Convert.ToInt32(__getVar(30257) == 0);
            case 41:
                return Convert.ToInt32(1);
            case 42:  // var30255 ==any 0x2 0x1
                return Convert.ToInt32(__getVar(30255) == 2 || __getVar(30255) == 1);
            case 43:  // var30256 #= 0x0
                return Convert.ToInt32(__getVar(30256) == 0);
            case 44:  // var30257 #= 0x1
                return Convert.ToInt32(__getVar(30257) == 1);
            case 45:
                return Convert.ToInt32(1);
            case 46:  // var30255 ==any 0x2 0x1
                return Convert.ToInt32(__getVar(30255) == 2 || __getVar(30255) == 1);
            case 47:  // var30256 #= 0x1
                return Convert.ToInt32(__getVar(30256) == 1);
            case 48:  // var30260 #= 0x1
                return Convert.ToInt32(__getVar(30260) == 1);
            // 849 is the decimal form of the 0x351 in the comment; case 58 repeats the same test.
            case 49:  // var30020 #= 0x351
                return Convert.ToInt32(__getVar(30020) == 849);
            // This uncommented check looks for 3 in variable 1618, the same variable case 0 tests
            // for 1. Case 59 repeats it.
            case 50:
                return Convert.ToInt32(__getVar(1618) == 3);
            case 51:  // var30262 #= 0x1
                return Convert.ToInt32(__getVar(30262) == 1);
            case 52:
                return Convert.ToInt32(2);
            case 53:
                return Convert.ToInt32(1);
            // 828 here is the decimal form of 0x33c.
            case 54:  // var30020 #= 0x33c
                return Convert.ToInt32(__getVar(30020) == 828);
            case 55:  // var30260 #= 0x1
                return Convert.ToInt32(__getVar(30260) == 1);
            case 56:
                return Convert.ToInt32(2);
            case 57:
                return Convert.ToInt32(2);
            case 58:  // var30020 #= 0x351
                return Convert.ToInt32(__getVar(30020) == 849);
            case 59:
                return Convert.ToInt32(__getVar(1618) == 3);
            case 60:  // var30262 #= 0x1
                return Convert.ToInt32(__getVar(30262) == 1);
            case 61:
                return Convert.ToInt32(2);
            case 62:
                return Convert.ToInt32(1);
            case 63:  // var30255 #= 0x0
                return Convert.ToInt32(__getVar(30255) == 0);
            case 64:  // var30255 #= 0x0
                return Convert.ToInt32(__getVar(30255) == 0);
            case 65:
                return Convert.ToInt32(3);
            case 66:
                return Convert.ToInt32(1);
            case 67:  // var30254 #= 0x1
                return Convert.ToInt32(__getVar(30254) == 1);
            case 68:
                return Convert.ToInt32(2);
            case 69:
                return Convert.ToInt32(4);
            case 70:
                return Convert.ToInt32(1);
            case 71:  // var30254 #= 0x0
                return Convert.ToInt32(__getVar(30254) == 0);
            case 72:
                return Convert.ToInt32(1);
            case 73:
                return Convert.ToInt32(18);
            case 74:
                return Convert.ToInt32(3);
            case 75:
                return Convert.ToInt32(1);
            case 76:
                return Convert.ToInt32(4);
            case 77:
                return Convert.ToInt32(1);
            case 78:
                return Convert.ToInt32(4);
            // 1602 is the decimal form of 0x642. Cases 82 and 85 repeat this test, and each of the
            // three is followed by a check on another variable and the constant 8.
            case 79:  // var30020 #= 0x642
                return Convert.ToInt32(__getVar(30020) == 1602);
            case 80:  // var1628 #= 0x7
                return Convert.ToInt32(__getVar(1628) == 7);
            case 81:
                return Convert.ToInt32(8);
            case 82:  // var30020 #= 0x642
                return Convert.ToInt32(__getVar(30020) == 1602);
            case 83:  // var1629 #= 0x7
                return Convert.ToInt32(__getVar(1629) == 7);
            case 84:
                return Convert.ToInt32(8);
            case 85:  // var30020 #= 0x642
                return Convert.ToInt32(__getVar(30020) == 1602);
            case 86:  // var1630 #= 0x7
                return Convert.ToInt32(__getVar(1630) == 7);
            case 87:
                return Convert.ToInt32(8);
            // Cases 88 and 89 perform the same comparison.
            case 88:  // var1617 #= 0x8
                return Convert.ToInt32(__getVar(1617) == 8);
            case 89:  // var1617 #= 0x8
                return Convert.ToInt32(__getVar(1617) == 8);
            // Cases 90 to 92 split variable 30261 into separate ids for 1, 2 and 3; a value
            // outside these makes all three return 0.
            case 90:  // var30261 #= 0x1
                return Convert.ToInt32(__getVar(30261) == 1);
            case 91:  // var30261 #= 0x2
                return Convert.ToInt32(__getVar(30261) == 2);
            case 92:  // var30261 #= 0x3
                return Convert.ToInt32(__getVar(30261) == 3);
            // From here, tests for 10 alternate with cases that return the constant 11, for
            // variables 1645 through 1658. Case 114 breaks the pattern with a test for 7 on
            // variable 1659.
            case 93:  // var1645 #= 0xa
                return Convert.ToInt32(__getVar(1645) == 10);
            case 94:
                return Convert.ToInt32(11);
            case 95:  // var1646 #= 0xa
                return Convert.ToInt32(__getVar(1646) == 10);
            case 96:
                return Convert.ToInt32(11);
            case 97:  // var1647 #= 0xa
                return Convert.ToInt32(__getVar(1647) == 10);
            case 98:
                return Convert.ToInt32(11);
            case 99:  // var1648 #= 0xa
                return Convert.ToInt32(__getVar(1648) == 10);
            case 100:
                return Convert.ToInt32(11);
            case 101:  // var1649 #= 0xa
                return Convert.ToInt32(__getVar(1649) == 10);
            case 102:
                return Convert.ToInt32(11);
            case 103:  // var1650 #= 0xa
                return Convert.ToInt32(__getVar(1650) == 10);
            case 104:
                return Convert.ToInt32(11);
            case 105:  // var1651 #= 0xa
                return Convert.ToInt32(__getVar(1651) == 10);
            case 106:
                return Convert.ToInt32(11);
            case 107:  // var1652 #= 0xa
                return Convert.ToInt32(__getVar(1652) == 10);
            case 108:
                return Convert.ToInt32(11);
            case 109:  // var1653 #= 0xa
                return Convert.ToInt32(__getVar(1653) == 10);
            case 110:
                return Convert.ToInt32(11);
            case 111:  // var1654 #= 0xa
                return Convert.ToInt32(__getVar(1654) == 10);
            case 112:
                return Convert.ToInt32(11);
            case 113:  // var1655 #= 0xa
                return Convert.ToInt32(__getVar(1655) == 10);
            case 114:  // var1659 #= 0x7
                return Convert.ToInt32(__getVar(1659) == 7);
            case 115:
                return Convert.ToInt32(11);
            case 116:  // var1656 #= 0xa
                return Convert.ToInt32(__getVar(1656) == 10);
            case 117:
                return Convert.ToInt32(11);
            case 118:  // var1657 #= 0xa
                return Convert.ToInt32(__getVar(1657) == 10);
            case 119:
                return Convert.ToInt32(11);
            case 120:  // var1658 #= 0xa
                return Convert.ToInt32(__getVar(1658) == 10);
            case 121:
                return Convert.ToInt32(11);
            // Cases returning the constant 7 alternate with tests for 7 on variables 1659 to 1664.
            // Case 127 repeats the check of case 114.
            case 122:
                return Convert.ToInt32(7);
            case 123:
                return Convert.ToInt32(7);
            case 124:  // var1663 #= 0x7
                return Convert.ToInt32(__getVar(1663) == 7);
            case 125:  // var1664 #= 0x7
                return Convert.ToInt32(__getVar(1664) == 7);
            case 126:
                return Convert.ToInt32(7);
            case 127:  // var1659 #= 0x7
                return Convert.ToInt32(__getVar(1659) == 7);
            case 128:
                return Convert.ToInt32(7);
            case 129:  // var1660 #= 0x7
                return Convert.ToInt32(__getVar(1660) == 7);
            case 130:
                return Convert.ToInt32(7);
            case 131:  // var1661 #= 0x7
                return Convert.ToInt32(__getVar(1661) == 7);
            case 132:
                return Convert.ToInt32(7);
            case 133:  // var1662 #= 0x7
                return Convert.ToInt32(__getVar(1662) == 7);
            // The remaining ids return constants only, so their results do not depend on any
            // variable.
            case 134:
                return Convert.ToInt32(0);
            case 135:
                return Convert.ToInt32(1);
            case 136:
                return Convert.ToInt32(2);
            case 137:
                return Convert.ToInt32(1);
            case 138:
                return Convert.ToInt32(1);
            case 139:
                return Convert.ToInt32(3);
            case 140:
                return Convert.ToInt32(16);
            case 141:
                return Convert.ToInt32(1);
            case 142:
                return Convert.ToInt32(1);
        }
        // Any id without a case here, such as a negative id or one above 142, is resolved by the
        // base evaluator.
        return base.EvaluateExpression (expressionId);
    }
}
