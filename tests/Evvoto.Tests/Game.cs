/*
 * Shared harness for the suites. It points persistent data at a new temp folder through an
 * environment variable, reboots by resetting the simulated player loop and calling Program.Boot,
 * and fetches services from the root context's injection binder.
 */
using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evvoto.Tests
{
    /// <summary>
    /// Starts the program as the host does, on a fresh engine and an empty data folder.
    /// </summary>
    public static class Game
    {
        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "evvoto-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
            return folder;
        }

        public static void Start(float seconds)
        {
            PlayerLoop.Reset();
            Program.Boot();
            PlayerLoop.Run(seconds);
        }

        public static T Root<T>()
        {
            MVCSContext root = (MVCSContext)GameObject.Find("Root Context View").GetComponent<ContextView>().context;
            return root.injectionBinder.GetInstance<T>();
        }
    }
}
