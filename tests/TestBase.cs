using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from an empty engine and empty PlayerPrefs.</summary>
public abstract class TestBase
{
    protected TestBase()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Program.RegisterScenes();
        GameServer.GameServerHost.Start();
    }
}
