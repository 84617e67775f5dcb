/*
 * Parses an XML response to a credential request into either a received certificate bundle with
 * its details or an error code and message. The constructor reads everything once, and IsValid
 * reports success only while no error code is set. When certificate data is present, the
 * fingerprint must be present too, and Util.ExtractP7CDetails is then handed this object. Alias,
 * NotBefore, NotAfter and SerialNumber have public setters and are the only fields that can change
 * after construction.
 */
using System;
using System.Text;
using System.Xml;

namespace valvovel.aldetix.auth.CryptoOps
{
    class CredentialRequestResponseData
    {
        private String _errorId;
        private String _errorMessage;
        private String _id;
        private String _legalName;
        private P7C _p7cSignedData;
        private String _alias;
        private DateTime _notBefore;
        private DateTime _notAfter;
        private String _serialNumber;
        private byte[] _sha1fingerprint;

        /// <summary>
        /// Placed after every field in ToString, so the result also ends with "; ".
        /// </summary>
        protected String Seperator
        {
            get { return "; "; }
        }

        /// <summary>
        /// Returns the text of the first node matching the XPath, or "" if nothing matches.
        /// Attribute nodes carry their own Value. Element nodes have a null Value, so the first
        /// child is read instead: for &lt;legalName&gt;Acme&lt;/legalName&gt; this gives "Acme",
        /// and for an empty &lt;legalName/&gt; it gives "".
        /// </summary>
        private String GetNodeValue(XmlDocument doc, String xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node == null)
            {
                return "";
            }
            String value = node.Value;
            if (value == null)
            {
                node = node.FirstChild;
                if (node == null)
                {
                    return "";
                }
                value = node.Value;
            }
            return value;
        }

        private void SetError(String code, String message)
        {
            _errorId = code;
            _errorMessage = message;
        }

        /// <summary>
        /// LoadXml throws on malformed input, so no object is created in that case.
        /// </summary>
        public CredentialRequestResponseData(String data)
        {
            var xDoc = new XmlDocument();
            xDoc.LoadXml(data);

            _id = GetNodeValue(xDoc, "//response/@id");
            // The alias starts out equal to the response id and can be replaced through the Alias
            // setter.
            _alias  = _id;

            String base64 =  GetNodeValue(xDoc, "//p7cB64");
            // Certificate data takes priority: when it is present, errorId in the XML is never
            // read, so _errorId stays null and the response counts as valid unless the fingerprint
            // check below fails.
            if (!String.IsNullOrEmpty(base64))
            {
                // The base64 text is turned into ASCII bytes because Util.Base64Decode takes
                // bytes, not a string.
                byte[] decoded = System.Text.Encoding.ASCII.GetBytes(base64);
                _p7cSignedData = new P7C(Util.Base64Decode(decoded));

                String fingerprint = GetNodeValue(xDoc, "//fingerprint");
                if (String.IsNullOrEmpty(fingerprint))
                {
                    SetError("CLN0002", "No fingerprint data has been received from the Credential Manager.");
                    // This early return leaves LegalName null and the dates at DateTime.MinValue,
                    // although P7CSignedData is already set.
                    return;
                }
                // The fingerprint is expected as hex text, for example "0a1b" becomes the bytes
                // 0x0A, 0x1B.
                _sha1fingerprint = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(fingerprint);

                _legalName = GetNodeValue(xDoc, "//legalName");

                Util.ExtractP7CDetails(this);
            }
            else
            {
                _errorId = GetNodeValue(xDoc, "//errorId");
                _errorMessage = GetNodeValue(xDoc, "//errorMessage");

                // A response with neither certificate data nor an error code still ends up
                // invalid, because CLN0001 is set here.
                if (String.IsNullOrEmpty(_errorId))
                    SetError("CLN0001", "Unknown error. No P7C data has been received from the Credential Manager.");
            }
        }
        
        public String ID
        {
            get
            {
                return _id;
            }
        }

        public String ErrorId
        {
            get
            {
                return _errorId;
            }
        }

        public String ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
        }

        public String LegalName
        {
            get
            {
                return _legalName;
            }
        }

        public P7C P7CSignedData
        {
            get
            {
                return _p7cSignedData;
            }
        }

        public String Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
            }
        }

        public DateTime NotBefore
        {
            get
            {
                return _notBefore;
            }
            set
            {
                _notBefore = value;
            }
        }

        public DateTime NotAfter
        {
            get
            {
                return _notAfter;
            }
            set
            {
                _notAfter = value;
            }
        }

        public String SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
            }
        }

        public byte[] Sha1fingerprint
        {
            get
            {
                return _sha1fingerprint;
            }
        }

        public Boolean IsValid
        {
            get
            {
                // True when _errorId is null or "", which covers both a successful parse and a
                // server error element that was empty.
                return String.IsNullOrEmpty(_errorId);
            }
        }

        public override String ToString()
        {
            return "ID=" + ID + Seperator +
                   "LegalName=" + LegalName + Seperator +
                   "Alias=" + Alias + Seperator +
                   "NotBefore=" + NotBefore + Seperator +
                   "NotAfter=" + NotAfter + Seperator +
                   "SerialNumber=" + SerialNumber + Seperator;
        }
    }
}
