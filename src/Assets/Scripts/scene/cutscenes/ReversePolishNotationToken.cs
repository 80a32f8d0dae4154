/*
 * Holds one token as an int value, an optional string value and a token type. The shorter
 * constructors all chain to the three-argument one, defaulting the value to 0 and the string to
 * null.
 */
using UnityEngine;
using Violett.Core.Math.Expressions;

public class ReversePolishNotationToken
{
    public int Value;
    public string TokenValue;
    public TokenType TokenValueType;

    public ReversePolishNotationToken()
    {
    }

    public ReversePolishNotationToken(TokenType tokenValueType): this(0, null, tokenValueType)
    {
    }

    public ReversePolishNotationToken(int value, TokenType tokenValueType): this(value, null, tokenValueType)
    {
    }

    public ReversePolishNotationToken(string tokenValue, TokenType tokenValueType): this(0, tokenValue, tokenValueType)
    {
    }

    public ReversePolishNotationToken(int value, string tokenValue, TokenType tokenValueType)
    {
        this.Value = value;
        this.TokenValue = tokenValue;
        this.TokenValueType = tokenValueType;
    }
}
