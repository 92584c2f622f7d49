// Each test starts the game as the example does (its scene, its commands, the frame loop) on a save
// file of its own, as a new process would, and ends by checking that no error was logged. The
// engine is one global state, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string savePath = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        Console.SetOut(Log);
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", savePath);
        EngineLoop.Reset();
    }

    protected static List<Monster> Units => MixManager.Instance.CurrentSpawnedMonster;
    protected static List<Boss> Enemies => FightManager.Instance.bossMobList;

    /// <summary>Writes save values before the game starts (the game's own keys).</summary>
    protected static void Save(string key, int value) => ObscuredPrefs.SetInt(key, value);

    protected static void SaveUnits(string types) => ObscuredPrefs.SetString("SavedMobs", types);

    /// <summary>Starts the game on this test's save: statics back to a new process's, then the scene.</summary>
    protected void Launch()
    {
        Assert.True(Debug.ErrorCount == 0, Log.ToString());
        EngineLoop.Reset();
        GameManager.OnResetFight = null;
        GameManager.OnRebirth = null;
        Enums.RACE_UPGRADE_DAMAGEBONUS = new float[6];
        Enums.RACE_UPGRADE_HPBONUS = new float[6];
        foreach (string name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(InappManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Random.InitState(7);
        Scene.Load();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
            Assert.True(Commands.Execute(c));
    }

    protected static void Wait(float seconds) => EngineLoop.Run(seconds);

    /// <summary>Plays until the condition holds, for at most the given game time.</summary>
    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += 0.1f)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Run(0.1f);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(savePath);
        Assert.True(Debug.ErrorCount == 0, Log.ToString());
    }
}
