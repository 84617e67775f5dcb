/*
 * A yes/no dialog whose two button handlers each set DialogResult and close the window, so the
 * caller's ShowDialog call returns that choice.
 */
namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinDuplicate.xaml
    /// </summary>
    public partial class WinDuplicate : System.Windows.Window
    {
        public WinDuplicate()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return false.
            this.DialogResult = false;
            this.Close();
        }

        private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
