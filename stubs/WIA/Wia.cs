// Stand-in for the Windows Image Acquisition COM library. There is no scanner here: selecting a
// device reports that none is connected, as WIA does when it finds no device.
using System;

namespace WIA
{
    public enum WiaDeviceType { ScannerDeviceType = 1 }
    public enum WiaImageIntent { ColorIntent = 1 }
    public enum WiaImageBias { MaximizeQuality = 131072 }

    public class Device { }

    /// <summary>An acquired image; with no device connected none is ever acquired.</summary>
    public class ImageFile
    {
        public void SaveFile(string fileName)
        {
            throw new InvalidOperationException("No image was acquired from a WIA device");
        }
    }

    public class CommonDialog
    {
        public Device ShowSelectDevice(WiaDeviceType DeviceType, bool AlwaysSelectDevice, bool CancelError)
        {
            throw new InvalidOperationException("No WIA device of the selected type is connected");
        }

        public ImageFile ShowAcquireImage(WiaDeviceType DeviceType, WiaImageIntent Intent, WiaImageBias Bias, string FormatID,
                                          bool AlwaysSelectDevice, bool UseCommonUI, bool CancelError)
        {
            throw new InvalidOperationException("No WIA device of the selected type is connected");
        }
    }
}
