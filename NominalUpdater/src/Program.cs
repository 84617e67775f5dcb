/*
 * Waits until the named system mutex can be acquired, then either swaps a file for its ".new" copy
 * and relaunches it (one argument) or upgrades through msiexec using an installer in the temp
 * folder. With no argument, a failed reinstall falls back to uninstalling by product code and then
 * installing fresh, each step waiting for msiexec to exit.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace NominalUpdater
{
    class Program
    {
        static void Main(string[] args)
        {
            // Blocks until whoever holds the mutex lets it go; any exception, such as an abandoned
            // mutex, is ignored so the update still goes ahead.
            try
            {
                System.Threading.Mutex m = new System.Threading.Mutex(false, "NominalSingleInstanceActive");
                m.WaitOne();
                m.Close();
            }
            catch (Exception)
            {

            }

            if (args.Length == 1)
            {
                string oldfilename = args[0];
                string newfilename = oldfilename + ".new";
                try
                {
                    // The tick suffix gives the old file a unique backup name, and this move must
                    // come first because File.Move fails when its target already exists.
                    File.Move(oldfilename, oldfilename + "." + DateTime.Now.Ticks);
                }
                catch (Exception exn)
                {
                    Console.WriteLine("cannot move file\n" + exn.Message);
                }
                try
                {
                    File.Move(newfilename, oldfilename); //throws if old.exe still exists
                }
                catch (Exception exn)
                {
                    Console.WriteLine("cannot move file\n" + exn.Message);
                }

                // Starts the replaced file from its own folder, then exits so the msiexec path
                // below never runs.
                var startupInfo = new ProcessStartInfo(oldfilename);
                startupInfo.WorkingDirectory = Path.GetDirectoryName(oldfilename);
                Process.Start(startupInfo);
                System.Environment.Exit(0);
            }

            string fn = System.Environment.ExpandEnvironmentVariables("%TEMP%");
            fn += "\\Nominal-Installer.msi";
            try
            {
                ProcessStartInfo startupInfo = new ProcessStartInfo("msiexec");
                startupInfo.Arguments = " /i \"" + fn + "\"  REINSTALLMODE=vamus REINSTALL=ALL";
                startupInfo.WorkingDirectory = System.Environment.ExpandEnvironmentVariables("%TEMP%");
                Console.WriteLine("Attempting auto upgrade:" + startupInfo.Arguments);
                var p = Process.Start(startupInfo);
                p.WaitForExit();
                // A nonzero exit code means the in-place reinstall failed.
                if (p.ExitCode != 0)
                {
                    startupInfo.Arguments = "  /x {DD6A46DB-3684-4904-9EB3-8F1315365D69} /passive";
                    Console.WriteLine("uninstalling: " + startupInfo.Arguments);
                    p = Process.Start(startupInfo);
                    p.WaitForExit();
                    startupInfo.Arguments = " /i \"" + fn + "\" /passive";
                    Console.WriteLine("installing: " + startupInfo.Arguments);
                    p = Process.Start(startupInfo);
                    p.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
