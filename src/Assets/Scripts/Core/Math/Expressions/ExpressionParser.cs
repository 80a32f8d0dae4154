/*
 * Twenty-two token kinds, with None as 0. They cover numbers, constants, enums, flags, arithmetic,
 * comparison and logic operators, and parentheses.
 */
using System;

namespace Violett.Core.Math.Expressions
{
	public enum TokenType
	{
		None,
		Number,
		Constant,
		Plus,
		Minus,
		Multiply,
		Divide,
		Exponent,
		UnaryMinus,
		Enum,
		Flag,
		LeftParenthesis,
		RightParenthesis,
		Equals,
		NotEquals,
		Less,
		LessOrEqual,
		Greater,
		GreaterOrEqual,
		And,
		Or,
		Not
	}
}
