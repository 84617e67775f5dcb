/*
 * Runs the built updater as a child process and checks what it does to the files and programs
 * around it. Given a program path, it puts the neighbouring .new file in the program's place,
 * keeps the old file aside under another name and starts the new one. Given no argument, it calls
 * msiexec. Here PATH resolves msiexec to a script in stubs/msiexec that logs each call, so the
 * test can read the calls back and choose the exit status the script returns.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace NominalUpdater.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time; going two directories
        /// up from tests/NominalUpdater.Tests reaches the repository root, where stubs/ lives.
        /// </summary>
        static string Root([System.Runtime.CompilerServices.CallerFilePath] string file = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));

        static int RunUpdater(Action<ProcessStartInfo> setup, params string[] args)
        {
            var psi = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "NominalUpdater.dll"));
            foreach (var a in args) psi.ArgumentList.Add(a);
            setup(psi);
            using var p = Process.Start(psi);
            // Reading standard output to the end before WaitForExit keeps the child from blocking
            // on a full pipe.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }

        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ReplacesProgramWithNewFileAndStartsIt()
        {
            var dir = NewDir();
            var app = Path.Combine(dir, "Nominal");
            var marker = Path.Combine(dir, "started");
            File.WriteAllText(app, "old");
            File.WriteAllText(app + ".new", "#!/bin/sh\necho started > \"" + marker + "\"\n");
            // The replacement must be executable, or the updater could not start it after moving
            // it into place.
            File.SetUnixFileMode(app + ".new", UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

            Assert.Equal(0, RunUpdater(_ => { }, app));

            Assert.False(File.Exists(app + ".new"));
            Assert.Contains("echo started", File.ReadAllText(app));
            // The old program is kept in the same directory under a name that begins with
            // "Nominal.", and it still holds its old contents.
            var aside = Directory.GetFiles(dir, "Nominal.*").Single(f => f != marker && f != app);
            Assert.Equal("old", File.ReadAllText(aside));
            // The new program is started without waiting for it, so the marker is polled for up to
            // 100 × 50 ms, which is five seconds.
            for (int i = 0; i < 100 && !File.Exists(marker); i++) Thread.Sleep(50);
            Assert.True(File.Exists(marker));
        }

        static string[] RunMsiexec(int exitCode)
        {
            var temp = NewDir();
            var log = Path.Combine(temp, "msiexec.log");
            RunUpdater(psi =>
            {
                // Each run gets its own TEMP directory and log, so the lines read back belong to
                // this run only; MSIEXEC_EXIT sets the exit status of every call.
                psi.Environment["TEMP"] = temp;
                psi.Environment["PATH"] = Path.Combine(Root(), "stubs", "msiexec") + ":" + Environment.GetEnvironmentVariable("PATH");
                psi.Environment["MSIEXEC_LOG"] = log;
                psi.Environment["MSIEXEC_EXIT"] = exitCode.ToString();
            });
            return File.ReadAllLines(log);
        }

        [Fact]
        public void InstallsTheDownloadedPackage()
        {
            var calls = RunMsiexec(0);
            var call = Assert.Single(calls);
            Assert.Contains("/i", call);
            Assert.Contains("Nominal-Installer.msi", call);
            Assert.Contains("REINSTALL=ALL", call);
        }

        [Fact]
        public void FailedUpgradeUninstallsThenInstallsAgain()
        {
            // When an install fails with this status, the updater uninstalls the product by its
            // code and then installs again, passively, which makes three calls in all.
            var calls = RunMsiexec(1603);
            Assert.Equal(3, calls.Length);
            Assert.Contains("/x {DD6A46DB-3684-4904-9EB3-8F1315365D69} /passive", calls[1]);
            Assert.Contains("/i", calls[2]);
            Assert.EndsWith("Nominal-Installer.msi /passive", calls[2]);
        }
    }
}
