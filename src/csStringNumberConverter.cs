using System.Text;

public static class csStringNumberConverter
{
	/// <summary>
	/// Under 1,000 the plain number; above, the leading digits with _decimals decimals (truncated)
	/// and a unit per power of 1,000: A, B, ... Z, then AA, AB, ... e.g. 1234 gives "1.23A".
	/// </summary>
	public static string ConvertStringToAlphabet( BigInteger _number, int _decimals )
	{
		string tmpDigits = _number.ToString();
		string tmpSign = string.Empty;
		if( tmpDigits.StartsWith( "-" ) )
		{
			tmpSign = "-";
			tmpDigits = tmpDigits.Substring( 1 );
		}
		int tmpPower = ( tmpDigits.Length - 1 ) / 3;
		if( tmpPower == 0 )
		{
			return tmpSign + tmpDigits;
		}

		int tmpHead = tmpDigits.Length - tmpPower * 3;
		string tmpText = tmpDigits.Substring( 0, tmpHead );
		if( _decimals > 0 )
		{
			tmpText += "." + tmpDigits.Substring( tmpHead, _decimals );
		}

		string tmpUnit = string.Empty;
		for( int n = tmpPower; n > 0; n = ( n - 1 ) / 26 )
		{
			tmpUnit = (char)( 'A' + ( n - 1 ) % 26 ) + tmpUnit;
		}
		return tmpSign + tmpText + tmpUnit;
	}

	/// <summary>
	/// Digits grouped by commas, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string CreateDigitString( BigInteger _number )
	{
		string tmpDigits = _number.ToString();
		int tmpStart = tmpDigits.StartsWith( "-" ) ? 1 : 0;
		StringBuilder tmpBuilder = new StringBuilder( tmpDigits );
		for( int i = tmpDigits.Length - 3; i > tmpStart; i -= 3 )
		{
			tmpBuilder.Insert( i, "," );
		}
		return tmpBuilder.ToString();
	}
}
