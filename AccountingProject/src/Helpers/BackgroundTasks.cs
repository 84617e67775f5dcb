/*
 * Runs scheduled jobs from a BackgroundWorker and reports on them through a system-tray icon.
 * MainTaskWorker first builds the tray icon on the WPF dispatcher thread. Then, every ten minutes,
 * it reloads the task list from DbAccess, runs each task whose interval has passed through
 * ExecuteTask, and saves the task's status and run time. ExecuteTask picks a TaskWorker method by
 * the task's name. RemoveNotification hides the icon and clears the shared flag that ends the
 * loop.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Threading;

namespace AccountingProject.Helpers
{
    public static class BackgroundTasks
    {
        /// <summary>
        /// Set to false only by RemoveNotification; the worker loop reads it once per cycle.
        /// </summary>
        private static bool continueRunning = true;
        /// <summary>
        /// Replaced on every cycle by ReloadTasks, so each cycle works on a fresh load from
        /// DbAccess.
        /// </summary>
        static List<Task> TaskList = new List<Task>();

        static NotifyIcon notifyIcon1;
        static ContextMenuStrip contextMenu1;
        static ToolStripMenuItem menuItem1;
        static IContainer components;

        public static void MainTaskWorker(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // Must run before the loop, because every balloon tip below uses notifyIcon1, which
            // SetNotification creates on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(SetNotification));

            while (continueRunning)
            {

                // Cancellation is checked only here, once per cycle, so a cancel request waits for
                // the current tasks and the ten-minute sleep to finish.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    ReloadTasks();
                    if (TaskList.Count() > 0)
                    {
                        notifyIcon1.ShowBalloonTip(2, "Nominal Accounting", "Loaded " + TaskList.Count() + " background tasks", ToolTipIcon.Info);
                    }
                    foreach (Task item in TaskList)
                    {
                        // A task is due once its last run plus its interval is in the past: with
                        // LastRun at 08:00 and Hours = 6, it runs on the first cycle after 14:00.
                        if (item.LastRun.AddHours(item.Hours) < System.DateTime.Now)
                        {
                            notifyIcon1.ShowBalloonTip(2, "Nominal Accounting", "Starting task " + item.Name + " of type " + item.Type, ToolTipIcon.Info);
                            item.LastStatus = ExecuteTask(item);
                            notifyIcon1.ShowBalloonTip(2, "Nominal Accounting", "Result: " + item.LastStatus, ToolTipIcon.Info);
                            // LastRun is set after the task finishes, so the next interval counts
                            // from the end of this run.
                            item.LastRun = System.DateTime.Now;
                            DbAccess.UpdateTask(item);
                        }
                    }
                    // A stop or cancel request can take up to ten minutes to take effect.
                    Thread.Sleep(new TimeSpan(0, 10, 0));
                }
                
            }
        }

        public static void RemoveNotification()
        {
            if (notifyIcon1 != null)
                notifyIcon1.Visible = false;
            // The loop sees this flag only at its next check, after the current sleep ends.
            continueRunning = false;
        }

        private static void SetNotification()
        {

            components = new System.ComponentModel.Container();
            contextMenu1 = new System.Windows.Forms.ContextMenuStrip();
            menuItem1 = new System.Windows.Forms.ToolStripMenuItem();

            contextMenu1.Items.AddRange(
                        new System.Windows.Forms.ToolStripItem[] { menuItem1 });

            menuItem1.Text = "E&xit";
            menuItem1.Click += new System.EventHandler(menuItem1_Click);

            notifyIcon1 = new System.Windows.Forms.NotifyIcon(components);

            // Loads the icon from the application's packed resources, so nominal.ico must be built
            // into the assembly.
            Stream iconStream = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/nominal.ico")).Stream;
            System.Drawing.Icon ico = new System.Drawing.Icon(iconStream);

            notifyIcon1.Icon = ico;
            notifyIcon1.ContextMenuStrip = contextMenu1;
            notifyIcon1.Text = "Nominal background worker helps keep your books up to date";
            notifyIcon1.Visible = true;
            notifyIcon1.DoubleClick += new System.EventHandler(notifyIcon1_DoubleClick);
        }

        private static void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            if (System.Windows.Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {
                System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
            }
            System.Windows.Application.Current.MainWindow.Activate();

        }
        /// <summary>
        /// Hides the tray icon only; continueRunning is left unchanged, so the worker loop keeps
        /// running.
        /// </summary>
        private static void menuItem1_Click(object sender, EventArgs e)
        {
            notifyIcon1.Visible = false;
        }

        private static string ExecuteTask(Task tsk)
        {
            string depar;
            try
            {
                // Decrypt failures are swallowed, so Param2 keeps its stored value and the task
                // still runs with it. On success Param2 holds the plain value; DbAccess.UpdateTask
                // saves only the last run and status, so the stored value stays encrypted.
                depar = RijndaelSimple.Decrypt(tsk.Param2, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER16", 256);
                tsk.Param2 = depar;
            }
            catch (Exception)
            {
            }
                        
            // Matching uses the exact, case-sensitive task name; any other name returns "Unknown
            // task", which the caller saves as the task's LastStatus.
            switch (tsk.Name)
            {
              case "Shoeboxed Receipts":
                   return TaskWorker.ExecuteShoeboxReceipts(tsk);
              case "Shoeboxed Bills":
                   return TaskWorker.ExecuteShoeboxBills(tsk);
              case "Shoeboxed Cards":
                   return TaskWorker.ExecuteShoeboxCards(tsk);
              case "Shoeboxed Categories":
                   return TaskWorker.ExecuteShoeboxCategories(tsk);
              case "ANZ":
                   return TaskWorker.ExecuteANZ(tsk);
              default:
                   return "Unknown task";
            }
        }

        private static void ReloadTasks()
        {
            TaskList = DbAccess.loadTasks();
        }
    }
}
