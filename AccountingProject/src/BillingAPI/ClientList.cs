/*
 * Holds client-list filter values and turns them into an XML request string whose root "request"
 * element carries the method "client.list" and a "folder" child taken from Folder. The XML is
 * written in memory by an XmlTextWriter over a MemoryStream, then decoded back to a string.
 */
using System.Text;
using System.Xml;

namespace BillingAPI
{
    public class ClientList
    {

        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private string username;

        public string Username
        {
            get { return username; }
            set { username = value; }
        }
                
        private string updated_from;

        public string Updated_from
        {
            get { return updated_from; }
            set { updated_from = value; }
        }

        private string updated_to;

        public string Updated_to
        {
            get { return updated_to; }
            set { updated_to = value; }
        }

        private string folder;

        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        private string notes;

        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }
        
        /// <summary>
        /// Writes the whole document into the stream, then flushes so every buffered byte reaches
        /// the stream before it is read back.
        /// </summary>
        internal string GetListClientXml()
        {
            System.IO.MemoryStream str = new System.IO.MemoryStream();
            XmlTextWriter txtwriter = new XmlTextWriter(str, Encoding.UTF8);
            txtwriter.WriteStartDocument();
            txtwriter.WriteStartElement("request");
            txtwriter.WriteStartAttribute("method");
            txtwriter.WriteValue("client.list");
            txtwriter.WriteEndAttribute();
            txtwriter.WriteStartElement("folder");
            txtwriter.WriteValue(this.folder);
            txtwriter.WriteEndElement();
            txtwriter.WriteEndElement();
            txtwriter.WriteEndDocument();

            txtwriter.Flush();
            
            
            // GetBuffer can return an array longer than the data written, so only the first Length
            // bytes are decoded as UTF-8.
            return Encoding.UTF8.GetString(str.GetBuffer(), 0, (int)str.Length);
        }
    }
}
