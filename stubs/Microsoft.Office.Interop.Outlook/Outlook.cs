// Stand-in for the Outlook COM interop (Outlook is not here). A mail item is written as an .eml
// message (with its attachments) and Display hands it to the default mail program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }
    public enum OlAttachmentType { olByValue = 1 }

    public interface _MailItem
    {
        string To { get; set; }
        string Subject { get; set; }
        string HTMLBody { get; set; }
        Attachments Attachments { get; }
        void Display(object Modal);
    }

    public interface MailItem : _MailItem { }

    public class Attachments
    {
        internal readonly List<string> Files = new List<string>();
        public object Add(object Source, object Type, object Position, object DisplayName)
        {
            // Type, Position and DisplayName are ignored, so the attachment shows under its file
            // name; in Outlook DisplayName sets the name shown.
            Files.Add(Convert.ToString(Source));
            return Source;
        }
    }

    class MailMessageItem : MailItem
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>
        /// Modal is ignored, while Outlook with Modal true blocks until the item's window closes.
        /// </summary>
        public void Display(object Modal)
        {
            string folder = Path.Combine(Path.GetTempPath(), "nominal.mail." + DateTime.Now.Ticks);
            Directory.CreateDirectory(folder);
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress("nominal@localhost");
                if (!string.IsNullOrEmpty(To)) message.To.Add(To);
                message.Subject = Subject ?? "";
                message.Body = HTMLBody ?? "";
                message.IsBodyHtml = true;
                message.Headers.Add("X-Unsent", "1");
                foreach (string f in Attachments.Files) message.Attachments.Add(new Attachment(f));
                using (SmtpClient writer = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = folder })
                    writer.Send(message);
            }
            foreach (string eml in Directory.GetFiles(folder, "*.eml"))
                Process.Start(new ProcessStartInfo(eml) { UseShellExecute = true });
        }
    }

    public partial class Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem) throw new NotSupportedException("Only mail items are available");
            return new MailMessageItem();
        }
    }
}
