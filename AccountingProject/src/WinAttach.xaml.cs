/*
 * Window that manages one record's attachment, stored in the file depot folder under the base name
 * held in filename, with whatever extension the file has. Scan saves a JPEG there. Attach copies a
 * chosen file there and asks before replacing one with the same extension. View opens the first
 * depot file matching filename.* through the shell, or, when isUrl is set, opens filename itself.
 * Window_Loaded reads filename to decide whether View is enabled, so filename has to hold the
 * record's name before the window is shown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using WIA;
using System.IO;
using System.Diagnostics;

namespace AccountingProject
{
  /// <summary>
  /// Interaction logic for WinAttach.xaml
  /// </summary>
  public partial class WinAttach : Window
  {
    /// <summary>
    /// Base name without extension. Paths are built as fileDepot + filename + extension, with no
    /// separator inserted between them.
    /// </summary>
    public string filename = "tmpfilename";
    /// <summary>
    /// When true, filename is opened directly instead of being looked up as a depot base name.
    /// </summary>
    private bool isUrl;

    public WinAttach(bool imageUrl = false)
    {
      isUrl = imageUrl;
      InitializeComponent();
      // CreateDirectory does nothing when the directory already exists, so reaching it with an
      // existing depot folder is harmless.
      if (!File.Exists(globalvars.fileDepot))
      {
        Directory.CreateDirectory(globalvars.fileDepot);
      }
    }

    private bool isAttached()
    {
      // The wildcard matches any extension, for example tmpfilename.jpg or tmpfilename.pdf; one
      // match is enough.
      string[] files = Directory.GetFiles(globalvars.fileDepot, filename + ".*");
      if (files.Count() == 0 || !File.Exists(files[0]))
      {
        return false;
      }
      return true;
    }

    private void buttonScan_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        Scanner scannerObj = new Scanner();
        ImageFile scanImage = scannerObj.Scann();
        if (scanImage != null)
        {
          // Scans always get the .jpg extension and are opened with the default viewer straight
          // after saving.
          scanImage.SaveFile(globalvars.fileDepot + filename + ".jpg");
          Process.Start(new ProcessStartInfo(globalvars.fileDepot + filename + ".jpg") { UseShellExecute = true });
        }
      }
      catch (Exception ex)
      {
        Message.Show("Error while trying to scan attachment\n", ex.Message);
      }
    }

    private void buttonAttach_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // Configure Open file dialog box
        Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
        // Show open file dialog box
        Nullable<bool> result = dlg.ShowDialog();

        // Process open file dialog box results
        if (result == true)
        {
          string fileExt = System.IO.Path.GetExtension(dlg.FileName);
          // The overwrite check covers only the same extension. Attaching a .pdf while a .jpg
          // exists keeps both, and View opens whichever GetFiles lists first.
          if (File.Exists(globalvars.fileDepot + filename + fileExt))
          {
            string sMessageBoxText = "Attachment for this record already exist, do you wish to overwrite: " + filename + "?";
            string captionTm = "Overwrite Attachment";
            MessageBoxButton btnMessageBox = MessageBoxButton.YesNo;
            MessageBoxResult rsltMessageBox = Message.ShowInfo(sMessageBoxText, captionTm, btnMessageBox);
            if (rsltMessageBox != MessageBoxResult.Yes)
            {
              return;
            }
            else
            {
              // The old file is deleted first because File.Copy without the overwrite flag throws
              // when the target exists.
              File.Delete(globalvars.fileDepot + filename + fileExt);
            }
          }
          File.Copy(dlg.FileName, globalvars.fileDepot + filename + fileExt);
        }
      }
      catch (Exception ex)
      {
        Message.Show("Error while trying to add attachment\n", ex.Message);
      }
    }

    private void buttonView_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (isUrl)
        {
          // UseShellExecute lets the system pick the handler, so a URL opens in the default
          // browser.
          Process.Start(new ProcessStartInfo(filename) { UseShellExecute = true });
        }
        else
        {
          string[] files = Directory.GetFiles(globalvars.fileDepot, filename + ".*");
          if (files.Count() == 0 || !File.Exists(files[0]))
          {
            Message.ShowInfo("Attached file or image does not exist: " + globalvars.fileDepot + filename);
            return;
          }
          Process.Start(new ProcessStartInfo(files[0]) { UseShellExecute = true });
        }
      }
      catch (Exception ex)
      {
        Message.Show("Error while trying to view attachment\n", ex.Message);
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {

      // For URLs View stays enabled without any check; the tooltip still shows the depot path.
      if (!isUrl && !isAttached())
      {
        buttonView.IsEnabled = false;
        return;
      }
      buttonView.ToolTip = globalvars.fileDepot + filename;
    }

  }

}
