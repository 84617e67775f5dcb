/*
 * Runs a staged copy of one accounting file to a remote service on background tasks, showing each
 * stage's name and a progress percentage in the window. The constructor stores the username,
 * password, filename and new-file flag, and loading the window calls ExecuteSynchronise. That
 * method sets the TransactionLog setting to "false", then chains tasks so that each stage starts
 * only after the previous one has ended. A new file is first checked with a "generate" API call
 * and gets a nine-stage full copy; an existing file gets six stages ending in a two-way sync, and
 * the last step of either chain sets TransactionLog to "true".
 */
using System;
using System.Threading.Tasks;

using System.Windows;

using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AccountingProject
{
    public partial class WinSynchronise : Window
    {
        /// <summary>
        /// Chooses between the full-copy path and the sync path in ExecuteSynchronise.
        /// </summary>
        private bool _newfile = false;
        /// <summary>
        /// The username, password and filename are passed unchanged to every Replicate that
        /// ExecuteSynchronise creates, one per stage.
        /// </summary>
        private string _username = "";
        private string _password = "";
        private string _filename = "";

        ///  <summary>
        ///  Runs Synchronise file, in background.
        ///  </summary>
        ///  <param name="username">Accounting Toolkit username</param>
        ///  <param name="password">Accounting Toolkit password</param>
        ///  <param name="filename">Accounting Toolkit filename</param>
        ///  <param name="newfile">Whether this is a brand new file</param>
        public WinSynchronise(string username, string password, string filename, bool newfile = false)
        {
            // Must run before the status label and progress bar are touched, because it creates
            // them from the XAML.
            InitializeComponent();

            // Only stored here; nothing is contacted until the window's Loaded event calls
            // ExecuteSynchronise.
            _username = username;
            _password = password;
            _filename = filename;
            _newfile = newfile;
        }

        /// <summary>
        /// Apart from the opening "generate" call on the new-file path, this only schedules work
        /// and returns, so the window stays responsive while the stages run.
        /// </summary>
        private void ExecuteSynchronise()
        {
            // Set up task factory for the background replication steps
            TaskFactory tf = new TaskFactory();

            // Set before any stage starts and set back to "true" only by the final continuation;
            // on the new-file path, if the check below does not pass, no task runs and the setting
            // stays "false".
            Util.setting["TransactionLog"] = "false";

            // Only a new file makes the "generate" check; an existing file goes straight to the
            // sync chain in the else branch.
            if (_newfile)
            {
                // 1. Check if cloud has already been set up...
                Replicate rep = new Replicate(this._username, this._password, this._filename, Dispatcher);
                // This call runs before any task is started, so it runs on the thread that called
                // ExecuteSynchronise, normally the UI thread via Window_Loaded; the filename is
                // appended to the query string as given.
                dynamic response = rep.ExecuteAPICall("GET", "generate/?cdf=" + this._filename, null);

                // The result is dynamic, so its runtime type is checked before it is indexed; any
                // other shape skips synchronisation entirely.
                if (response.GetType() == typeof(JArray))
                {
                    // The first array element is cast to bool, and only true starts the full copy;
                    // false does nothing.
                    if ((bool)response[0])
                    {
                        // replicate everything
                        tf.StartNew(() =>
                        {
                            // Each stage builds its own Replicate from the stored fields and this
                            // window's Dispatcher rather than sharing one across tasks.
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            // Controls may only be changed on the UI thread, so the update is
                            // queued through the Dispatcher; BeginInvoke does not wait, so the
                            // label may change after the copy below has begun.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all accounts";
                                // Progress is set as a stage starts, so it shows the share already
                                // finished: nine stages at 11 each give 0, 11, ..., 88, and the
                                // completion step jumps to 100.
                                progressBar1.Value = 0;
                            }));

                            // Replicate Accounts
                            thrd.ReplicateAccounts();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            // No continuation options are passed, so this runs once the previous
                            // task ends whether it completed or threw, and an exception in one
                            // stage does not stop the later ones.
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all cards";
                                progressBar1.Value = 11;
                            }));

                            // Replicate Cards
                            thrd.ReplicateCards();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all settings";
                                progressBar1.Value = 22;
                            }));

                            // Replicate Settings
                            thrd.ReplicateSettings();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all pay methods";
                                progressBar1.Value = 33;
                            }));

                            // Replicate Paymethods
                            thrd.ReplicatePayMethods();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all pay tax codes";
                                progressBar1.Value = 44;
                            }));

                            // Replicate Paytaxcodes
                            thrd.ReplicateTaxCodes();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Copying all pay terms";
                                progressBar1.Value = 55;
                            }));

                            // Replicate Payterms
                            thrd.ReplicateTerms();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Synching register records";
                                progressBar1.Value = 66;
                            }));

                            // Replicate Register
                            thrd.ReplicateRegister();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            // Purchases and then invoices follow the register, in the same order
                            // each time, since each stage waits on the one before.
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Synching purchase records";
                                progressBar1.Value = 77;
                            }));

                            // Replicate Purchases
                            thrd.ReplicatePurchases();
                        }).ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "Synching invoice records";
                                progressBar1.Value = 88;
                            }));

                            // Replicate Invoices
                            thrd.ReplicateInvoices();
                        })
                        .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                        {
                            // The completion step only updates the display and the setting; it
                            // starts no Replicate.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                lblStatus.Content = "iPhone synchronisation complete";
                                progressBar1.Value = 100;
                            }));

                            // Runs on the background task, not the UI thread, and only after every
                            // earlier stage in the chain has ended.
                            Util.setting["TransactionLog"] = "true";
                        });
                    }
                }
            }
            else
            {
                // An existing file skips the "generate" check and runs six stages, with progress
                // in steps of about 100/7: 14, 28, 42, 56, 71, 85, then 100.
                tf.StartNew(() =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lblStatus.Content = "Copying all accounts";
                        // Unlike the new-file path, this starts at 14 rather than 0, because it
                        // marks the first of seven steps, counting the completion step.
                        progressBar1.Value = 14;
                    }));

                    // Replicate Accounts
                    thrd.ReplicateAccounts();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Cards, register, purchases and invoices are not copied on this path; pay
                        // methods come before settings here, the reverse of the new-file order.
                        lblStatus.Content = "Copying all pay methods";
                        progressBar1.Value = 28;
                    }));

                    // Replicate Paymethods
                    thrd.ReplicatePayMethods();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lblStatus.Content = "Copying all settings";
                        progressBar1.Value = 42;
                    }));

                    // Replicate Settings
                    thrd.ReplicateSettings();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lblStatus.Content = "Copying all pay tax codes";
                        progressBar1.Value = 56;
                    }));

                    // Replicate Paytaxcodes
                    thrd.ReplicateTaxCodes();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lblStatus.Content = "Copying all pay terms";
                        progressBar1.Value = 71;
                    }));

                    // Replicate Payterms
                    thrd.ReplicateTerms();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    Replicate thrd = new Replicate(_username, _password, _filename, Dispatcher);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // This stage replaces the register, purchase and invoice copies of the
                        // new-file path with a single ProcessSynchronisation call.
                        lblStatus.Content = "Synching iPhone <-> Desktop";
                        progressBar1.Value = 85;
                    }));

                    // Replicate Synchronisation
                    thrd.ProcessSynchronisation();
                })
                .ContinueWith((System.Threading.Tasks.Task resultTask) =>
                {
                    // As on the new-file path, the completion message is shown even if an earlier
                    // stage threw, because the continuations do not check resultTask.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lblStatus.Content = "iPhone synchronisation complete";
                        progressBar1.Value = 100;
                    }));

                    // Sets the setting to "true" whatever its value was before ExecuteSynchronise
                    // set it to "false".
                    Util.setting["TransactionLog"] = "true";
                });
            }
        }

        /// <summary>
        /// Starting from Loaded rather than the constructor means the label and progress bar exist
        /// and the window is shown before the first progress update is queued.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Start task
            ExecuteSynchronise();
        }
    }
}
