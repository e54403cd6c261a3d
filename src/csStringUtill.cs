using System;

public static class csStringUtill
{
	public static string GetPlayerNickName()
	{
		return csPlayerSecure.GetInstance().GetString( "USER_NICK_NAME" );
	}

	public static void SetPlayerNickName( string _nickName )
	{
		csPlayerSecure.GetInstance().SetString( "USER_NICK_NAME", _nickName );
	}

	/// <summary>
	/// Made once for this device and kept, so every call gives the same key.
	/// </summary>
	public static string GetUniqueKey()
	{
		string tmpKey = csPlayerSecure.GetInstance().GetString( "USER_UNIQUE_KEY" );
		if( tmpKey == string.Empty )
		{
			tmpKey = Guid.NewGuid().ToString( "N" );
			csPlayerSecure.GetInstance().SetString( "USER_UNIQUE_KEY", tmpKey );
		}
		return tmpKey;
	}

	/// <summary>
	/// The key kept from the cloud save; empty when there is none.
	/// </summary>
	public static string GetUniqueKeyCloud()
	{
		return csPlayerSecure.GetInstance().GetString( "USER_UNIQUE_KEY_CLOUD" );
	}
}
