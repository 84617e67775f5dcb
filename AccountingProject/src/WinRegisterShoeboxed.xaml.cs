/*
 * Collects a name, phone number, email and password in a WPF window and registers a Shoeboxed DIY
 * account through the shoebox API. Clicking Register validates the fields first, stopping at the
 * first missing or invalid one with a popup on that control. On success the returned key is stored
 * in userKey and the window closes; a reply containing "ERROR" is shown and the window stays open
 * for another try.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    public partial class WinRegisterShoeboxed : Window
    {
        /// <summary>
        /// Holds the raw string returned by the registration call, error text included, so the
        /// caller can read it after the window closes; null until a call returns.
        /// </summary>
        public string userKey;
        
        public WinRegisterShoeboxed()
        {
            InitializeComponent();
        }
        
        private bool validateDetails()
        {
            //validate entries
            if (textFirst.Text.Length == 0)
            {
                Message.Popup("Please enter first name", textFirst);
                return false;
            }
            //validate entries
            if (textLast.Text.Length == 0)
            {
                Message.Popup("Please enter last name", textLast);
                return false;
            }
            //validate entries
            if (textPhone.Text.Length == 0)
            {
                Message.Popup("Please enter phone number", textPhone);
                return false;
            }
            //validate entries
            if (textEmail.Text.Length == 0 || !CommonFunctions.IsValidEmail(textEmail.Text))
            {
                Message.Popup("Please enter a valid email address", textEmail);
                return false;
            }
            //validate entries
            if (textPassword.Password.Length == 0 || textPassword.Password.Length<7)
            {
                Message.Popup("Please enter your password, minimum 7 charecters", textPassword);
                return false;
            }

            return true;
        }
        private void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateDetails())
                    return;

                shoebox.ShoeBoxAPI api = new shoebox.ShoeBoxAPI();

                userKey= api.RegisterDiyUserCall(textFirst.Text,textLast.Text,textEmail.Text,textPhone.Text,textPassword.Password,textEmail.Text.Replace(".","-").Replace("@","-"));
                if (userKey.Contains("ERROR"))
                    Message.ShowInfo(userKey);
                else
                    Close();
            }
            catch (Exception ex)
            {
                // Any exception from validation or the API call lands here and leaves the window
                // open.
                Message.Show("Error while trying to register your Shoeboxed DIY account", ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            //close the window
            Close();
        }
    }
}
