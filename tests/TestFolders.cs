using System;
using System.IO;

namespace PrireTro.Tests
{
    /// <summary>
    /// Keeps the tests' files out of the real user folders: the user's application-data folder
    /// (XDG_CONFIG_HOME under Mono) is pointed at a temporary folder, deleted when the run ends.
    /// </summary>
    public static class TestFolders
    {
        private static readonly object _lock = new object();
        private static string _folder;

        /// <summary>
        /// Points the user folders at this run's temporary folder and returns that folder. Every
        /// test class calls it in its constructor.
        /// </summary>
        public static string UseTemporaryUserFolders()
        {
            lock (_lock)
            {
                if (_folder == null)
                {
                    string folder = Path.Combine(Path.GetTempPath(), "PrireTro.Tests." + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(folder);
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
                    if (!Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).StartsWith(folder, StringComparison.Ordinal))
                    {
                        throw new InvalidOperationException("The user folders could not be redirected to " + folder);
                    }

                    // The tests may run in an AppDomain of their own, which unloads before the process exits.
                    EventHandler delete = (sender, e) =>
                    {
                        if (Directory.Exists(folder))
                        {
                            Directory.Delete(folder, true);
                        }
                    };
                    AppDomain.CurrentDomain.DomainUnload += delete;
                    AppDomain.CurrentDomain.ProcessExit += delete;
                    _folder = folder;
                }
                return _folder;
            }
        }
    }
}
