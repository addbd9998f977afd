using System;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// The engine and its globals are one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameScripts.Tests
{
    /// <summary>
    /// Plays the engine's part for a test: a cleared world, its own persistent folder, a seeded Random.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string Folder;

        protected EngineTest()
        {
            StandInEngine.Clear();
            Folder = Path.Combine(Path.GetTempPath(), "gamescripts-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Application.persistentDataPath = Folder;
            UnityEngine.Random.InitState(1234);
        }

        protected static T Global<T>(T variable) where T : NamedVariable
        {
            return FsmVariables.GlobalVariables.Add(variable);
        }

        protected static T Add<T>(string name = "Test") where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        public void Dispose()
        {
            StandInEngine.Clear();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
