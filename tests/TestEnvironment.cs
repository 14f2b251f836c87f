using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SolmeVik.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// The apps keep their local files (CommonData.db and localDatabase.db in $HOME/Documents, preferences) in the user's home folder:
        /// the tests give them a fresh one. The apps' background loops get enough pool threads.
        /// </summary>
        [ModuleInitializer]
        internal static void Initialize()
        {
            // A new folder per run, so parallel or repeated runs never share the apps' files.
            var home = Path.Combine(Path.GetTempPath(), "solmevik-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            // A module initializer runs before any test code, so HOME is set before an app first
            // reads it.
            Environment.SetEnvironmentVariable("HOME", home);

            // the list screens' search loops, the licence check and the server-date refresh each keep a pool thread
            ThreadPool.GetMinThreads(out var workers, out var ports);
            // Math.Max keeps a higher existing minimum. Below the minimum, the pool adds threads
            // only slowly, so the blocking loops would stall the tests.
            ThreadPool.SetMinThreads(Math.Max(workers, 64), ports);
        }
    }
}
