using System.Windows;
using System.Windows.Controls;

namespace AccountingProject.Integrations.AWS
{
    /// <summary>
    /// Interaction logic for WindUpoad.xaml
    /// uploading company file to amazon server
    /// </summary>
    public partial class WindUpload : Window
    {
        string accesskey = "";
        string secretkey = "";
        string abn = "";
        string username = "";
        /// <summary>
        /// Parameter order must match AmazonWebService.UploadCompanyDataFile: abn is passed as
        /// folder, then the open company file name.
        /// </summary>
        delegate bool AsyncMethodHandler(string folder, string filename, string username, ProgressBar pb);

        public WindUpload(string _accesskey, string _secretkey, string _abn, string _username)
        {
            InitializeComponent();
            abn = _abn;
            accesskey = _accesskey;
            secretkey = _secretkey;
            username = _username;
        }

        /// <summary>
        /// The upload starts as soon as the window is shown. If login fails, only a message is
        /// shown and the progress bar stays at zero.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (AmazonWebService.LoginAWSUser(accesskey, secretkey) == false)
            {
                Message.Show("Error while trying to login to Nominal online services", "");
                return;
            }
            //Need to run upload in async method for refreshing the progessbar 
            AsyncMethodHandler handler = new AsyncMethodHandler(AmazonWebService.UploadCompanyDataFile);
            // Runs on a thread-pool thread so the UI thread can repaint the progress bar. The bool
            // result is discarded.
            System.Threading.Tasks.Task.Run(() => handler(abn, globalvars.mycompany.FileName, username, progressBar1));
        }

        /// <summary>
        /// The upload reports its progress on the bar; once it is full the company file is online
        /// and the window closes.
        /// </summary>
        private void progressBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (e.NewValue >= progressBar1.Maximum)
            {
                Message.ShowInfo("Company file uploaded to Nominal online services");
                Close();
            }
        }
    }
}
