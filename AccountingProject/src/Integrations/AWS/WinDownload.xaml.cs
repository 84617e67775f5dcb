/*
 * This class is used for downloading company files from user selected list using Amazon Simple Storage Service 
 */

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using Amazon.S3;
using Amazon.S3.Model;

namespace AccountingProject.Integrations.AWS
{
    /// <summary>
    /// Interaction logic for WinDownload.xaml
    /// </summary>
    public partial class WinDownload : Window
    {
        /// <summary>
        /// Filled from the listing for this abn in the constructor; the data grid is bound to this
        /// same collection.
        /// </summary>
        ObservableCollection<AmazonObject> fileObjects;
        string accesskey = "";
        string secretkey = "";
        string abn = "";
        string folder;
        public string Filename { get; set; }

        public WinDownload(string _accesskey, string _secretkey, string _abn)
        {
            InitializeComponent();
            abn = _abn;
            accesskey = _accesskey;
            secretkey = _secretkey;
            // Cache folder for downloaded company files. The overwrite check in DownloadCommon
            // looks here by file name only.
            folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Nominal\\online";
            // The login result is not checked here, unlike in WindUpload, so the listing below
            // runs either way.
            AmazonWebService.LoginAWSUser(accesskey, secretkey);
            fileObjects = AmazonWebService.ListingObjects(abn);
            datagridFiles.ItemsSource = fileObjects;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)//Download for read write 
        {
            DownloadCommon(true);
        }

        /// <summary>
        /// readwrite is true for the Download button and false for Download read-only. Both paths
        /// share the selection check and the overwrite prompt.
        /// </summary>
        private void DownloadCommon(bool readwrite)//Shared method for both readwrite and readonly
        {
            if (datagridFiles.SelectedItem == null)
            {
                Message.Show("Please select a company file to download", "");
                return;
            }
            AmazonObject ao = (AmazonObject)datagridFiles.SelectedItem;
            // Filename is public and is set before the download starts, so callers can read it
            // after the window closes.
            Filename = ao.Key;
            // The key may hold a folder prefix, so only its file name part is compared with the
            // cache folder.
            if (File.Exists(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(Filename))))//When file already exists in cahched folder we need to show a warning and let user overwrite it
            {
                DateTime dt = File.GetLastWriteTime(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(Filename)));
                MessageBoxResult mr = Message.ShowInfo("Filename: " + System.IO.Path.GetFileName(Filename) + " already exists on Nominal cached folder!\nLast updated: " + dt.ToShortDateString() + ", are you sure you want to overwrite the cached file?", "overwrite", MessageBoxButton.YesNo);
                // Any answer other than Yes, including closing the box, leaves the cached file
                // untouched.
                if (mr != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            AsyncMethodHandler handler = new AsyncMethodHandler(AmazonWebService.DownloadCompanyFile);
            // Task.Run runs the download on a thread-pool thread, so the window stays
            // responsive while the progress bar is passed along for updates. The result and any
            // exception are never collected.
            System.Threading.Tasks.Task.Run(() => handler(Filename, folder, progressBar1, readwrite));
        }

        /// <summary>
        /// The download reports its progress on the bar; once it is full the file is in the
        /// cache folder and the window closes, leaving Filename to the caller.
        /// </summary>
        private void progressBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (e.NewValue >= progressBar1.Maximum)
            {
                Close();
            }
        }

        delegate bool AsyncMethodHandler(string filename, string folder, ProgressBar pb, bool readwrite);//Async delegate to run in background thread

        private void btnReadOnly_Click(object sender, RoutedEventArgs e)//Download readonly
        {
            DownloadCommon(false);
        }

        private void datagridFiles_SelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            if (datagridFiles.SelectedItem == null)//Nothing selected
            {
                return;
            }
            // Only the exact status text "Checked-Out" disables read-write. Read-only download
            // stays available.
            if (((AmazonObject)datagridFiles.SelectedItem).Status == "Checked-Out")//Disable readwrite if file is checked out
            {
                btnReadWrite.IsEnabled = false;
            }
            else
            {
                btnReadWrite.IsEnabled = true;
            }
        }

       
    }
}
