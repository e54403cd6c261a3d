// Stands in for the Android native plug-in's Google Play Saved Games (GooglePlaySavedGamesManager
// and its result types): snapshots are kept in memory by name for as long as the manager lives.
// Saving over a snapshot that was modified later than the new data raises ActionConflict, and the
// snapshot passed to Resolve is stored.
using System;
using System.Collections.Generic;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string Message;

	public GooglePlayResult(bool isSucceeded, string message) { IsSucceeded = isSucceeded; Message = message; }
}

public class GP_SnapshotMeta
{
	public string Title;
	public string Description;
	public long LastModifiedTimestamp;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;

	public GP_SpanshotLoadResult(GP_Snapshot snapshot, string message) : base(snapshot != null, message) { Snapshot = snapshot; }
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;
	private readonly Action<GP_Snapshot> mResolve;

	public GP_SnapshotConflict(GP_Snapshot snapshot, GP_Snapshot conflictingSnapshot, Action<GP_Snapshot> resolve)
	{
		Snapshot = snapshot;
		ConflictingSnapshot = conflictingSnapshot;
		mResolve = resolve;
	}

	public void Resolve(GP_Snapshot snapshot) { mResolve(snapshot); }
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded = delegate { };
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = delegate { };
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult = delegate { };
	public static event Action<GP_SnapshotConflict> ActionConflict = delegate { };

	private readonly Dictionary<string, GP_Snapshot> mSnapshots = new Dictionary<string, GP_Snapshot>();

	// Newest first.
	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

	public void LoadAvailableSavedGames()
	{
		AvailableGameSaves = mSnapshots.Values.Select(s => s.meta).OrderByDescending(m => m.LastModifiedTimestamp).ToList();
		ActionAvailableGameSavesLoaded(new GooglePlayResult(true, AvailableGameSaves.Count + " saved games"));
	}

	public void LoadSpanshotByName(string name)
	{
		GP_Snapshot snapshot;
		mSnapshots.TryGetValue(name, out snapshot);
		ActionGameSaveLoaded(new GP_SpanshotLoadResult(snapshot, snapshot != null ? "Loaded " + name : "No saved game " + name));
	}

	/// <summary>
	/// The cover image is ignored here, whereas Google Play Saved Games keeps a cover image with
	/// each snapshot.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long timestamp)
	{
		GP_Snapshot snapshot = new GP_Snapshot { stringData = data,
			meta = new GP_SnapshotMeta { Title = name, Description = description, LastModifiedTimestamp = timestamp } };
		GP_Snapshot stored;
		if (mSnapshots.TryGetValue(name, out stored) && stored.meta.LastModifiedTimestamp > timestamp)
			ActionConflict(new GP_SnapshotConflict(snapshot, stored, Store));
		else
			Store(snapshot);
	}

	private void Store(GP_Snapshot snapshot)
	{
		mSnapshots[snapshot.meta.Title] = snapshot;
		ActionGameSaveResult(new GP_SpanshotLoadResult(snapshot, "Saved " + snapshot.meta.Title));
	}
}
