// Stands in for the BigInteger class the game used for its large point counts (a class, so a
// method may return null); the arithmetic is System.Numerics.BigInteger's.
using System;
using N = System.Numerics;

public class BigInteger : IComparable<BigInteger>
{
	private readonly N.BigInteger mValue;

	private BigInteger(N.BigInteger value) { mValue = value; }

	// Reads digits of the given radix (2 to 36), with an optional leading '-'.
	public BigInteger(string text, int radix)
	{
		text = text.Trim();
		bool negative = text.StartsWith("-");
		if (negative || text.StartsWith("+")) text = text.Substring(1);
		if (text.Length == 0) throw new FormatException("No digits in a BigInteger text");
		foreach (char c in text)
		{
			int digit = char.IsDigit(c) ? c - '0' : char.IsLetter(c) ? char.ToLowerInvariant(c) - 'a' + 10 : 99;
			if (digit >= radix) throw new FormatException("Not a base-" + radix + " digit: " + c);
			mValue = mValue * radix + digit;
		}
		if (negative) mValue = -mValue;
	}

	public static BigInteger Parse(string text) { return new BigInteger(text, 10); }

	public static implicit operator BigInteger(int value) { return new BigInteger(value); }
	public static implicit operator BigInteger(long value) { return new BigInteger(value); }

	public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.mValue + b.mValue); }
	public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.mValue - b.mValue); }
	public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.mValue * b.mValue); }
	public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.mValue / b.mValue); }

	public int CompareTo(BigInteger other) { return mValue.CompareTo(other.mValue); }
	public static bool operator <(BigInteger a, BigInteger b) { return a.CompareTo(b) < 0; }
	public static bool operator >(BigInteger a, BigInteger b) { return a.CompareTo(b) > 0; }
	public static bool operator <=(BigInteger a, BigInteger b) { return a.CompareTo(b) <= 0; }
	public static bool operator >=(BigInteger a, BigInteger b) { return a.CompareTo(b) >= 0; }

	public override bool Equals(object obj) { return obj is BigInteger other && mValue == other.mValue; }
	public override int GetHashCode() { return mValue.GetHashCode(); }
	public override string ToString() { return mValue.ToString(); }
}
