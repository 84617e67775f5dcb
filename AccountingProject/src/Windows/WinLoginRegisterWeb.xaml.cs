/*
 * Drives a window for signing in to, or registering with, an online service before synchronising
 * the open company file. The constructor fills the login fields from saved settings, and
 * Window_Loaded signs in at once when both are present. Login lists the server's files through
 * Replicate, looks for the current file name among them and opens WinSynchronise. Registration
 * first runs the same field checks that the two check buttons offer singly, then sends a sign-up
 * request and opens WinSynchronise with the new account. On each path this window closes before
 * the sync dialog is shown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using AccountingProject;
using System.IO;


namespace AccountingProject.Windows
{
    /// <summary>
    /// Interaction logic for WinLoginRegisterWeb.xaml
    /// </summary>
    public partial class WinLoginRegisterWeb : Window
    {


        public WinLoginRegisterWeb()
        {


            // The theme dictionary is assigned before InitializeComponent so that style references
            // in the XAML can resolve while the controls are built.
            this.Resources = (System.Windows.ResourceDictionary)System.Windows.Application.LoadComponent(new System.Uri("Nominal;Component/Themes/Cosmopolitan/Corestyles.xaml", System.UriKind.Relative));
            InitializeComponent();
            // Only the name part of the company file's path is kept, for example
            // "C:\Data\books.nom" gives "books.nom"; it is compared with the names the server
            // returns.
            Filename = System.IO.Path.GetFileName(globalvars.mycompany.FileName);
            // Fields are filled only from non-empty saved values, leaving the XAML defaults in
            // place otherwise.
            if (Main.Default.onlineUsername.Length > 0)
            {
                txtUsername.Text = Main.Default.onlineUsername;
            }
            if (Main.Default.onlinePassword.Length > 0)
            {
                txtPassword.Password = Main.Default.onlinePassword;
            }



        }

        public string Filename { get; set; }

        bool isValidUser(string username)
        {
            try
            {
                return true;

            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to Validate username, possibly connection problems", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing a popup on the
        /// offending control and returning false.
        /// </summary>
        bool validateRegister()
        {
            #region validate data
            if (txtUsername1.Text.Length == 0)
            {
                Message.Popup("Username must not be empty", (Control)txtUsername1);
                return false;
            }
            if (isValidUser(txtUsername1.Text) == false)
            {
                Message.Popup("Username already exists, please select another", (Control)txtUsername1);
                return false;
            }
            // Spaces are removed and written back to the textbox, so the value that is validated
            // is the same one later sent to the server.
            txtABN1.Text = txtABN1.Text.Replace(" ", "");
            Tuple<bool, string> ret = globalvars.validateABN(txtABN1.Text);
            if (ret.Item1 == false)
            {
                Message.Popup("A valid ABN is required to register\n"+ret.Item2, (Control)txtABN1);
                return false;
            }
            // The length bound is inclusive: 6, 7 or 8 characters pass, while 5 or 9 fail.
            if (txtPassword1.Password.Length < 6 || txtPassword1.Password.Length > 8)
            {
                Message.Popup("Password must be 6 to 8 alphanumeric charceters", (Control)txtPassword1);
                return false;
            }
            // Only the first password's length is checked; the second must match it exactly.
            if (txtPassword1.Password != txtPassword2.Password)
            {
                Message.Popup("Passwords do not match", (Control)txtPassword2);
                return false;
            }
            if (txtCompany1.Text.Length == 0)
            {
                Message.Popup("Please enter a company name", (Control)txtCompany1);
                return false;
            }
            #endregion

            return true;
        }

        private string downloadWebpage(string url)
        {
            return CommonFunctions.GetHTTPPage(url);
           
        }


         /// <summary>
         /// Returns true only when the server's reply is accepted; every error is reported to the
         /// user here and turned into false, so callers only need to test the result.
         /// </summary>
         bool registerUsernamePassword(string username,string password,string abn,string business)
        {
            try
            {
                Replicate rep = new Replicate("signup_user", "REGISTRATION_PASSWORD_PLACEHOLDER", "", this.Dispatcher);
                // Each value is URL-escaped, and every pair, the last one included, ends with "&".
                string param = "business=" + Uri.EscapeDataString(business) + "&";
                param += "login=" + Uri.EscapeDataString(username) + "&";
                param += "password=" + Uri.EscapeDataString(password) + "&";
                param += "abn=" + Uri.EscapeDataString(abn) + "&";
                dynamic results = rep.ExecuteAPICall("GET", "registeration/?" + param, null);
                // A reply that arrives as a plain string is judged by whether it contains "true";
                // any other reply counts as success only if its text contains "success" in any
                // letter case.
                if (results.GetType() == typeof(string))
                {
                    if (((string)results).Contains("true"))
                    {
                        Message.Show("Error while registering a new online user", results);
                        return false;
                    }
                    return true;
                }
                if (results.ToString().ToLower().Contains("success"))
                {
                    return true;
                }
                Message.Popup("Invalid response:" + results.ToString(), btnLogin);
                return false;
               

            }
            catch (Exception ex)
            {
                Message.Show("Error while registering username/password online", ex.Message);
                return false;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation runs before the cursor changes, so a rejected form never leaves the
                // wait cursor showing.
                if (validateRegister() == false)
                    return;
                Cursor = Cursors.Wait;
                // registerUsernamePassword catches its own exceptions, so the cursor is always
                // reset on the next line.
                bool registered = registerUsernamePassword(txtUsername1.Text, txtPassword1.Password, txtABN1.Text, txtCompany1.Text);
                Cursor = Cursors.Arrow;
                if (registered == false)
                    return;
                // The registration values, not the login fields, are passed on, so the sync dialog
                // uses the account that was just created.
                WinSynchronise win = new WinSynchronise(txtUsername1.Text, txtPassword1.Password, Filename, false);
                // This window closes first, and ShowDialog then blocks until the sync dialog is
                // dismissed.
                this.Close();
                win.ShowDialog();



            }
            catch (Exception ex)
            {

                Message.Show("Error while trying to Register new user, possibly connection problems", ex.Message);
            }
        }

      

       

        /// <summary>
        /// Repeats the first two registration checks on their own and shows "Ok" when both pass.
        /// </summary>
        private void btnFree_Click(object sender, RoutedEventArgs e)
        {

            if (txtUsername1.Text.Length == 0)
            {
                Message.Popup("Username must not be empty", (Control)txtUsername1);
                return;
            }
            if (isValidUser(txtUsername1.Text) == false)
            {
                Message.Popup("Username already exists, please select another", (Control)txtUsername1);
                return;
            }
            Message.Popup("Ok", (Control)txtUsername1);
        }

        /// <summary>
        /// Repeats the ABN step of validateRegister, including writing the value back without
        /// spaces.
        /// </summary>
        private void btnValid_Click(object sender, RoutedEventArgs e)
        {
            txtABN1.Text = txtABN1.Text.Replace(" ", "");
            Tuple<bool, string> ret = globalvars.validateABN(txtABN1.Text);
            if (ret.Item1 == false)
            {
                Message.Popup("A valid ABN is required to register\n" + ret.Item2, (Control)txtABN1);
                return;
            }
            Message.Popup("Ok", (Control)txtABN1);
        }

       

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            if (txtUsername.Text == "")
            {
                Message.Popup("Please enter a username", (Control)txtUsername);
                return;
            }
            if (txtPassword.Password == "")
            {
                Message.Popup("Please enter a password", (Control)txtPassword);
                return;
            }
            // Credentials are saved before the network call, so they are kept even if the login
            // then fails.
            if (ckRemember.IsChecked == true)
            {
                Main.Default.onlineUsername = txtUsername.Text;
                Main.Default.onlinePassword = txtPassword.Password;
                Main.Default.Save();

            }
            try
            {
                // The session is bound to the current file name, which is also the name looked up
                // in the server's file list below.
                Replicate rep = new Replicate(txtUsername.Text, txtPassword.Password, Filename, this.Dispatcher);
                
                  Cursor = Cursors.Wait;


                 dynamic results = rep.ExecuteAPICall("GET", "files/", null);
                  Cursor = Cursors.Arrow;


                   
                    // A string reply containing "Wrong credentials" is the only case reported as a
                    // failed login; any other reply that is not a JArray falls through to the
                    // "Invalid response" popup.
                    if (results.GetType() == typeof(string) && ((string)results).Contains("Wrong credentials"))
                    {
                        Message.Popup("Login failed", btnLogin);

                        return;
                    }
                    else
                    {
                        if (results.GetType() == typeof(Newtonsoft.Json.Linq.JArray))
                        {
                            // An array whose first element is a boolean is taken as a status pair,
                            // and its second element is shown as the message. An empty array makes
                            // results[0] throw, which the catch block reports.
                            if (((Newtonsoft.Json.Linq.JToken)results[0]).Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
                            {
                                Message.ShowInfo((string)results[1]);
                            }
                            else
                            {

                                if (results.GetType() == typeof(Newtonsoft.Json.Linq.JArray))
                                {
                                    foreach (Newtonsoft.Json.Linq.JToken al in results)
                                    {
                                        // Only nested arrays count as file entries, and their
                                        // first element is compared exactly with Filename.
                                        if (al.GetType() == typeof(Newtonsoft.Json.Linq.JArray) && (string)al[0] == Filename)
                                        {
                                            // A matching entry opens the sync dialog with false as
                                            // the last argument, and the method returns at once.
                                            WinSynchronise win = new WinSynchronise(txtUsername.Text, txtPassword.Password, Filename, false);
                                            this.Close();
                                            win.ShowDialog();
                                            return;
                                        }

                                    }
                                    // Reached only when no entry matched, including when the list
                                    // holds no nested arrays, and then true is passed instead.
                                    WinSynchronise win1 = new WinSynchronise(txtUsername.Text, txtPassword.Password, Filename, true);
                                    this.Close();
                                    win1.ShowDialog();
                                    return;
                                }

                            }
                        }
                        else
                        {
                            Message.Popup("Invalid response:" + results.ToString(), btnLogin);
                            return;
                        }

                    }
                

            }

            catch (Exception ex)
            {
                // The cursor is reset here because an exception thrown after the wait cursor was
                // set skips the reset on the normal path.
                Cursor = Cursors.Arrow;
                Message.Show("Error while authenticating with Nominal online services", ex.Message);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Left-button presses anywhere on the window that reach this handler start a drag of the
        /// window.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();

            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both fields were filled from saved settings in the constructor, so saved credentials
            // lead straight to a login; the null arguments are safe because btnLogin_Click never
            // reads them.
            if (txtUsername.Text.Length > 0 && txtPassword.Password.Length > 0)
            {
                btnLogin_Click(null, null);
            }
        }
    }
}
