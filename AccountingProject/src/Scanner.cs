/*
 * Wraps a WIA scanner. The constructor asks the user to pick a scanner device. Scann then returns
 * null if none was chosen, or else shows the WIA acquire dialog and returns the scanned image.
 */
using System;
using WIA;

namespace AccountingProject
{
  public class Scanner
  {
    private const string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
    private Device oDevice;
    CommonDialog dlg = new CommonDialog();

    public Scanner()
    {
      try
      {
        // If device selection throws, the catch only reports it and oDevice stays null. Scann then
        // returns null instead of opening the acquire dialog.
        oDevice = dlg.ShowSelectDevice(WiaDeviceType.ScannerDeviceType, true, false);
      }
      catch (Exception ex)
      {
        Message.Show("Error while trying to initialize scanner device\nMake sure your device is connected,turned on and support WIA\n", ex.Message);
      }
    }
    public ImageFile Scann()
    {
      if (oDevice == null)
      {
        return null;
      }
      else
      {
        ImageFile oImageFile = dlg.ShowAcquireImage(
            WiaDeviceType.ScannerDeviceType,
            WiaImageIntent.ColorIntent,
            WiaImageBias.MaximizeQuality,
            wiaFormatJPEG,
            true,
            true,
            false);
        return oImageFile;
      }
    }
  }
}
