/*
 * Google Play saved-game helper kept as a singleton. It connects and disconnects the player, saves
 * a string as a snapshot with a time description and an icon, and loads a save back. Results reach
 * static events that start with empty delegates, so they can be raised without null checks. The
 * save-result and save-list handlers are one-shot and remove themselves. The connection,
 * loaded-snapshot and conflict handlers stay attached from OnEnable to OnDisable.
 */
using UnityEngine;
using System.Collections;
using BecomeSDK;
using System;
using SA.Common.Pattern;

public class CloudSaveManager : Singleton<CloudSaveManager>
{
	public static event Action<bool> ActionLogin = delegate {};
	public static event Action<string, string, long> ActionGameLoadSuccess = delegate {};
	public static event Action ActionGameLoadFail = delegate {};
	public static event Action ActionGameLoadEmpty = delegate {};

	public Texture2D TextureIcon;

	private const string DATA_NAME = "TelriVoSaveFile";
	private const string DATE_TIME = "DateTime";
	private const string CURRENT_TICKS = "CurrentTicks";
	private const string DATA = "Data";

	private bool _isInit = false;

	private const bool LOG = true;

	public bool IsLogin()
	{
		Debug.Log("IsLogin");
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			return true;
		}
		else
		{

			return false;
		}
    }

	public void Login()
	{
		Debug.Log("Login");
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayConnection.Instance.Connect();
		}
		else
		{
			Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}

	public void Logout()
	{
		Debug.Log("Logout");
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayConnection.Instance.Disconnect();
		}
		else
		{
			Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}

	/// <summary>
	/// Only logs unless the player is connected.
	/// </summary>
	public void Save(string saveData)
	{
		Debug.Log("Save DataLength : " + saveData.Length);
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			StartCoroutine(MakeScreenshotAndSaveGameData(saveData));
		}
		else
		{
			Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}


	}

	public void Load()
	{
		Debug.Log("Loading saved games..");
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			// The list result arrives in ActionAvailableGameSavesLoaded. That handler requests one
			// snapshot, whose data comes back through ActionGameSaveLoaded.
			GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
			GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
		}
		else
		{
			Debug.Log("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}


	void OnEnable()
	{
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;

	}

	void OnDisable()
	{

		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	}

	private void OnPlayerDisconnected()
	{
		Debug.Log("OnPlayerDisconnected");
	}

	void OnPlayerConnected()
	{
		Debug.Log("OnPlayerConnected");
	}

	private void OnConnectionResult(GooglePlayConnectionResult result)
	{
		// Forwards only success or failure to ActionLogin subscribers.
		ActionLogin(result.IsSuccess);
		Debug.Log("ConnectionResul:  " + result.code.ToString());
	}

	private void ActionGameSaveResult(GP_SpanshotLoadResult result)
	{
		// Removes itself, so each save attaches and fires this handler once.
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		Debug.Log("ActionGameSaveResult: " + result.Message);
	}

	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
	{
		if (result.IsSucceeded)
		{
			// Passes the snapshot's string data, its meta description and its last-modified
			// timestamp, in that order.
			ActionGameLoadSuccess(result.Snapshot.stringData, result.Snapshot.meta.Description, result.Snapshot.meta.LastModifiedTimestamp);
		}
		else
		{
			ActionGameLoadFail();
		}
		Debug.Log("ActionGameSaveLoaded: " + result.Message);
	}

	private void ActionAvailableGameSavesLoaded(GooglePlayResult res)
	{
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		if (res.IsSucceeded)
		{

			// Takes the first entry, whatever order the list has. An empty list raises
			// ActionGameLoadEmpty rather than the fail event.
			if (GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0)
			{
				GP_SnapshotMeta last = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
				GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(last.Title);
			}
			else
			{
				ActionGameLoadEmpty();
			}

		}
		else
		{
			ActionGameLoadFail();
		}
	}

	private void ActionConflict(GP_SnapshotConflict result)
	{
		Debug.Log("Conflict Detected: ");
		GP_Snapshot original = result.Snapshot;
		GP_Snapshot conflict = result.ConflictingSnapshot;
		GP_Snapshot MostRecentlyModifiedSave = original;
		// Keeps the save with the later last-modified timestamp. On a tie, the original snapshot
		// wins.
		if (original.meta.LastModifiedTimestamp < conflict.meta.LastModifiedTimestamp)
		{
			MostRecentlyModifiedSave = conflict;
		}
		result.Resolve(MostRecentlyModifiedSave);
	}

	private IEnumerator MakeScreenshotAndSaveGameData(string saveData)
	{
		// Waiting for the end of the frame delays the save until the current frame has been
		// rendered.
		yield return new WaitForEndOfFrame();

		DateTime time = DateTime.Now;
		// H gives a 24-hour hour without a leading zero, and the slash becomes the current
		// culture's date separator.
		string dateTime = time.ToString("MM/dd/yyyy H:mm:ss");

		// Ticks count 100-nanosecond intervals of local time and are stored alongside the readable
		// string.
		long currentTime = DateTime.Now.Ticks;
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(DATA_NAME, dateTime, TextureIcon, saveData, currentTime);
	}
}
