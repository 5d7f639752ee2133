/*
 * Tests that redirect the data folder to a fresh temp directory, then check the built executable's
 * resources, lock cleanup with settings persistence, and log appending.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using M4.Tools;
using Xunit;

namespace M4.Tests
{
    public class M4AppTests
    {
        /// <summary>
        /// xUnit creates an instance per test, so each test gets its own folder, and every path
        /// M4App builds afterwards points there.
        /// </summary>
        private readonly string _folder = M4App.DataFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        [Fact]
        public void StartExeHoldsApplicationBaml()
        {
            // BaseDirectory ends in a separator, so two GetDirectoryName calls turn
            // .../tests/M4.Tests/bin/Debug/net48/ into .../bin/Debug.
            var bin = Path.GetDirectoryName(Path.GetDirectoryName(AppContext.BaseDirectory));
            // Four levels up from bin/Debug reach the repository root, and the same configuration
            // name picks the matching net48 build.
            var exe = Path.GetFullPath(Path.Combine(bin, "../../../../src/M4CustomApplication/bin", Path.GetFileName(bin), "net48/M4CustomApplication.exe"));
            var reader = new ResourceReader(Assembly.LoadFile(exe).GetManifestResourceStream("M4CustomApplication.g.resources"));
            Assert.Contains("application.baml", reader.Cast<DictionaryEntry>().Select(entry => entry.Key));
        }

        [Fact]
        public void ExitClearsOwnLocksClosesSessionAndSaves()
        {
            M4App.Session.OpenSession();
            var id = M4App.Session.SessionID;
            // Only the two "mine" files hold this session's ID, so the expected pattern is
            // deleted, kept, deleted, kept.
            var locks = new[] { "EditLocks/mine", "EditLocks/other", "OpenLocks/mine", "OpenLocks/other" }.Select(name => Path.Combine(_folder, name + ".lock")).ToArray();
            foreach (var file in locks)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, file.EndsWith("mine.lock") ? id : "other");
            }

            Assert.True(M4App.EditLockAdapter.TryClearSessionLocks(id) && M4App.OpenLockAdapter.TryClearSessionLocks(id));
            M4App.Session.CloseSession();
            M4App.UserDBDefinitions["Main"] = "main.db";
            M4App.UserSettings["Theme"] = "Dark";
            M4App.SaveUserDBDefinitions();
            M4App.SaveUserSettings();

            Assert.Equal(new[] { false, true, false, true }, locks.Select(File.Exists));
            Assert.False(M4App.Session.IsOpen);
            Assert.Equal("main.db", M4App.Load("UserDBDefinitions.txt")["Main"]);
            // Load must skip a blank line and a line without '=' rather than fail on them.
            File.AppendAllLines(Path.Combine(_folder, "UserSettings.txt"), new[] { "", "Note" });
            Assert.Equal("Dark", M4App.Load("UserSettings.txt")["Theme"]);
        }

        [Fact]
        public void CrashLogAppends()
        {
            LogManager.LogException("First.", new InvalidOperationException("one"));
            LogManager.LogException("Second.", new ArgumentException("two"));
            Assert.Matches("(?s)First.*InvalidOperationException: one.*Second.*ArgumentException: two", File.ReadAllText(Path.Combine(_folder, "M4.log")));
        }
    }
}
