using System;
using System.Windows;
using System.Windows.Controls;
using AccountingProject.Integrations.AWS;

namespace AccountingProject.Windows
{
    /// <summary>
    /// Signs in to Nominal online (the company's storage space, named by its ABN) to upload the
    /// open company file or download one; a new user registers first and gets the access and
    /// secret keys that are the online login from then on.
    /// </summary>
    public class WinLoginRegister : Window
    {
        readonly OnlineOperation operation;
        TextBox txtAccessKey, txtABN, txtUsername1, txtABN1;
        PasswordBox txtSecretKey;

        /// <summary>After a download: the downloaded company file, relative to the online cache folder.</summary>
        public string Filename;

        public WinLoginRegister(OnlineOperation operation)
        {
            this.operation = operation;
            Title = operation == OnlineOperation.Upload ? "Upload company file to Nominal online" : "Download company file from Nominal online";
            Width = 420;
            Height = 330;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            TabControl tabs = new TabControl { Margin = new Thickness(8) };
            StackPanel login = new StackPanel { Margin = new Thickness(8) };
            txtAccessKey = labelled(login, "Access key", new TextBox { Text = Main.Default.onlineUsername });
            txtSecretKey = labelled(login, "Secret key", new PasswordBox { Password = Main.Default.onlinePassword });
            // The ABN defaults to the open company's ABN, or is empty when no company is open.
            txtABN = labelled(login, "Company ABN", new TextBox { Text = globalvars.mycompany == null ? "" : globalvars.mycompany.companyABN });
            Button go = new Button { Content = operation == OnlineOperation.Upload ? "Upload" : "Download", Width = 90, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true };
            go.Click += buttonLogin_Click;
            login.Children.Add(go);
            tabs.Items.Add(new TabItem { Header = "Sign in", Content = login });

            StackPanel register = new StackPanel { Margin = new Thickness(8) };
            txtUsername1 = labelled(register, "User name", new TextBox());
            // Copied once at construction, so later edits to the sign-in ABN are not reflected
            // here.
            txtABN1 = labelled(register, "Company ABN", new TextBox { Text = txtABN.Text });
            Button reg = new Button { Content = "Register", Width = 90, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            reg.Click += buttonRegister_Click;
            register.Children.Add(reg);
            tabs.Items.Add(new TabItem { Header = "Register", Content = register });
            Content = tabs;
        }

        /// <summary>
        /// Adds the label first so it sits above the control. The control is returned typed, so it
        /// can be assigned to a field.
        /// </summary>
        static T labelled<T>(Panel panel, string label, T control) where T : Control
        {
            panel.Children.Add(new Label { Content = label });
            panel.Children.Add(control);
            return control;
        }

        bool validABN(TextBox box)
        {
            // Spaces are removed in the box itself, so later reads of Text see the cleaned ABN,
            // e.g. "12 345 678 901" becomes "12345678901".
            box.Text = box.Text.Replace(" ", "");
            Tuple<bool, string> ret = globalvars.validateABN(box.Text);
            if (!ret.Item1) Message.Popup("A valid ABN is required\n" + ret.Item2, box);
            return ret.Item1;
        }

        void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            if (txtUsername1.Text.Trim().Length == 0)
            {
                Message.Popup("User name must not be empty", txtUsername1);
                return;
            }
            // Local checks run first, so the online admin login is attempted only with valid
            // input.
            if (!validABN(txtABN1)) return;
            if (!AmazonWebService.LoginAWSAdmin()) return;
            if (AmazonWebService.DoesUserExist(txtUsername1.Text))
            {
                Message.Popup("User name already exists, please select another", txtUsername1);
                return;
            }
            string accesskey, secretkey;
            if (!AmazonWebService.CreateUserAndKey(txtUsername1.Text, out accesskey, out secretkey, txtABN1.Text)) return;
            // The storage folder is named by the ABN.
            AmazonWebService.CreateFolder(txtABN1.Text);
            // The new keys are saved and copied into the sign-in tab, so the user can go straight
            // on to upload or download.
            Main.Default.onlineUsername = accesskey;
            Main.Default.onlinePassword = secretkey;
            Main.Default.Save();
            txtAccessKey.Text = accesskey;
            txtSecretKey.Password = secretkey;
            txtABN.Text = txtABN1.Text;
            Message.ShowInfo("Registered. Your access key is " + accesskey + "\nKeep the access key and secret key: they are your online login.");
        }

        void buttonLogin_Click(object sender, RoutedEventArgs e)
        {
            if (txtAccessKey.Text.Length == 0 || txtSecretKey.Password.Length == 0)
            {
                Message.Popup("Please enter your access key and secret key", txtAccessKey);
                return;
            }
            if (!validABN(txtABN)) return;
            // Credentials are saved before the transfer, whatever its outcome.
            Main.Default.onlineUsername = txtAccessKey.Text;
            Main.Default.onlinePassword = txtSecretKey.Password;
            Main.Default.Save();
            if (operation == OnlineOperation.Upload)
            {
                new WindUpload(txtAccessKey.Text, txtSecretKey.Password, txtABN.Text, txtAccessKey.Text) { Owner = this }.ShowDialog();
                Close();
            }
            else
            {
                WinDownload download = new WinDownload(txtAccessKey.Text, txtSecretKey.Password, txtABN.Text) { Owner = this };
                download.ShowDialog();
                if (!String.IsNullOrEmpty(download.Filename))
                {
                    // Only the file name is kept, without its folder.
                    Filename = System.IO.Path.GetFileName(download.Filename);
                    // Setting DialogResult requires this window to have been opened with
                    // ShowDialog.
                    DialogResult = true;
                }
                Close();
            }
        }
    }
}
