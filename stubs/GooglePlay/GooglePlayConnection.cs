// Stands in for the Android native plug-in's Google Play sign-in (GooglePlayConnection): there is
// no Play account here, so connecting always succeeds, and the events fire as the plug-in's do.
using System;
using SA.Common.Pattern;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public string code;

	public GooglePlayConnectionResult(bool isSuccess, string code) { IsSuccess = isSuccess; this.code = code; }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action ActionPlayerDisconnected = delegate { };
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	private GPConnectionState mState = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState State { get { return Instance.mState; } }

	public void Connect()
	{
		mState = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived(new GooglePlayConnectionResult(true, "SUCCESS"));
		ActionPlayerConnected();
	}

	public void Disconnect()
	{
		mState = GPConnectionState.STATE_DISCONNECTED;
		ActionPlayerDisconnected();
	}
}
