using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace SolmeVik.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// The apps keep their local files (CommonData.db and localDatabase.db in $HOME/Documents, preferences) in the user's home folder:
        /// the tests give them a fresh one.
        /// </summary>
        [ModuleInitializer]
        internal static void UseFreshHome()
        {
            var home = Path.Combine(Path.GetTempPath(), "solmevik-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }
    }
}
