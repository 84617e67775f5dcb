// Stand-in for the Windows Image Acquisition COM library. There is no scanner here: selecting a
// device reports that none is connected, as WIA does when it finds no device.
using System;
using System.IO;

namespace WIA
{
    public enum WiaDeviceType { UnspecifiedDeviceType = 0, ScannerDeviceType = 1, CameraDeviceType = 2, VideoDeviceType = 3 }
    public enum WiaImageIntent { UnspecifiedIntent = 0, ColorIntent = 1, GrayscaleIntent = 2, TextIntent = 4 }
    public enum WiaImageBias { MinimizeSize = 65536, MaximizeQuality = 131072 }

    public class Device
    {
        public string DeviceID { get; internal set; }
    }

    public class ImageFile
    {
        readonly byte[] data;
        public ImageFile(byte[] data) { this.data = data; }

        /// <summary>Writes the image; like WIA it refuses to overwrite an existing file.</summary>
        public void SaveFile(string fileName)
        {
            if (File.Exists(fileName)) throw new IOException("The file exists: " + fileName);
            File.WriteAllBytes(fileName, data);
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
