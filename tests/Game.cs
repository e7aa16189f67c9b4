// What every test starts from: a fresh engine, a fresh PlayerPrefs folder, the host's builders.
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Base class for every test class: its constructor resets the engine and per-test settings
    /// before each test, and Dispose fails the test if the engine recorded any errors during it.
    /// </summary>
    public abstract class Game : IDisposable
    {
        protected Game()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N")));
            // Ad rewards and purchases start refused; tests that need them switch these flags on
            // themselves.
            TJAds.testGrant = false;
            TJIap.testPaid = false;
            Scenes.RegisterAll();
        }

        protected static void Load(string scene)
        {
            Engine.LoadScene(scene);
            Engine.Step();
        }

        protected static string Do(string command) => Host.Command(command);

        public void Dispose() => Assert.Empty(Engine.errors);
    }
}
