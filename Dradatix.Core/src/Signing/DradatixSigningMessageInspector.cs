using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel.Configuration;
using System.Security.Cryptography.Xml;
using System.Xml.XPath;
using DRADATIX.SDK.IMClient;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Dradatix.Core.Signing
{
	/// <summary>
	/// Inspector responsible for ensuring that incoming and outgoing matches the WebService Security specification
	/// </summary>
	public class DradatixSigningMessageInspector : IClientMessageInspector
	{
		/// <summary>
		/// Every field except keySize and timeToLive is set from a constructor argument that must
		/// not be null.
		/// </summary>
		Uri stsUrl = null;
		Uri appliesTo = null;
		int keySize = 512;
		int timeToLive = 30;
		X509Certificate2 clientCertificate;
		List<string> claims;

		/// <summary>
		/// Keyed by the Guid that BeforeSendRequest returns as correlation state; WCF passes the
		/// same Guid back to AfterReceiveReply.
		/// </summary>
		Dictionary<Guid, object> dict = new Dictionary<Guid, object>();

		/// <summary>
		/// keySize and timeToLive are not range-checked here; GetSecurityToken passes them to the
		/// token client as strings.
		/// </summary>
		public DradatixSigningMessageInspector(Uri appliesTo, Uri url, int keySize, int timeToLive, X509Certificate2 clientCertificate, List<string> claims)
		{
			if (appliesTo == null)
				throw new ArgumentNullException("appliesTo");

			if (url == null)
				throw new ArgumentNullException("url");

			if (clientCertificate == null)
				throw new ArgumentNullException("clientCertificate");

			if (claims == null)
				throw new ArgumentNullException("claims");

			this.appliesTo = appliesTo;
			this.stsUrl = url;
			this.keySize = keySize;
			this.timeToLive = timeToLive;
			this.clientCertificate = clientCertificate;
			this.claims = claims;
		}

		/// <summary>
		/// Used to process replies that came back from the service, removing the wsu:Id added to the standard business document
		/// </summary>
		/// <param name="reply"></param>
		/// <param name="correlationState"></param>
		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			// Process any message correlation relating to error handling
			Guid guid = (Guid)correlationState;

			// Check if this is a fault, if it is leave it alone, if it isn't then strip any attributes that shouldn't be in the message
			if (!reply.IsFault)
			{
				// Get the XML Document representation of the message
				XmlDocument replyXmlDoc = MessageToXmlDocument(reply);

                /*
                 * Remove the wsu:ID from the standard business document
                 */
                XPathNavigator xpn = replyXmlDoc.CreateNavigator();
                // The reply must contain an sbdm:StandardBusinessDocumentMessage element; if the
                // XPath finds none, this line throws NullReferenceException.
                XmlElement sbdmHeader = xpn.SelectSingleNode(SBDM_XPATH, namespaceManager).UnderlyingObject as XmlElement;

                if (sbdmHeader.HasAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS))
                {
                    sbdmHeader.RemoveAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS);
                }

                // Write the new document to a node and create a message from the XML document
				XmlNodeReader xnr2 = new XmlNodeReader(replyXmlDoc);
				// The body is rebuilt from the edited document, and headers and properties are
				// copied from the original reply. The original reply was consumed when it was read
				// into the document.
				Message newReply = Message.CreateMessage(xnr2, Int32.MaxValue, reply.Version);
				newReply.Headers.Clear();
				newReply.Headers.CopyHeadersFrom(reply.Headers);
				newReply.Properties.CopyProperties(reply.Properties);
				reply = newReply;
			}

			if (dict.TryGetValue(guid, out correlationState))
			{
			}
		}

		/// <summary>
		/// Adds the inspector header to the outgoing request. Used when initially calling a webservice. WsFederation is used to
		/// authenticate the web service and allow for the service to be called 
		/// </summary>
		/// <param name="request"></param>
		/// <param name="channel"></param>
		/// <returns></returns>
		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{		
			// Read without buffering, so the original request is consumed here. It is closed and
			// replaced by the signed message at the end.
			XmlDocument stdBusDocMessage = MessageToXmlDocument(request);
			XPathNavigator findWsseSecurity = stdBusDocMessage.CreateNavigator();
			// A new SAML token is requested from the token service for every outgoing message.
			SecurityToken securityToken = GetSecurityToken();
			string newToken = securityToken.AssertionAsString;
			XmlDocument newTokenXmlDoc = new XmlDocument();

			newTokenXmlDoc.LoadXml(newToken);

			// The proof token bytes become the HMAC key for the second signature.
			byte[] hmacKey = securityToken.ProofTokenAsBytes;

			/*
			 * Get the WSSE Security Header:
			 * If this doesnt exist (because no other headers have been attached to the message) then need to create one
			 * then add it to the header stack of the message
			 */
			XmlElement wsseSecurityHeader;
			// The XPath starts with "//", so the first wsse:Security element anywhere in the
			// document is used.
			XPathNavigator xpathWsseSecHeader = findWsseSecurity.SelectSingleNode(SECURITY_HEADER_XPATH, namespaceManager);
			if (xpathWsseSecHeader == null)
			{

				/*
				 * Having to selctsigleNode as a workaround because the select.Current is not returning the XMLNODE object properly (its 
				 * trying to return the full node structure as an XML string).
				 */
				XPathNavigator findHeader = findWsseSecurity.SelectSingleNode(SOAP_HEADER_XPATH, namespaceManager);
				XmlElement soapHeader;

				// If there isnt a header at all then we need to add it
				if (findHeader == null)
				{
					XmlElement envelope = findWsseSecurity.SelectSingleNode(SOAP_NS_PREFIX + ":" + SOAP_ENVELOPE_NAME, namespaceManager).UnderlyingObject as XmlElement;
					soapHeader = stdBusDocMessage.CreateElement(SOAP_NS_PREFIX, SOAP_HEADER_NAME, SOAP_1_2_NS);
					envelope.PrependChild(soapHeader);
				}
				else
				{
					soapHeader = findHeader.UnderlyingObject as XmlElement;
				}

				// Need to add the new <wsse:Security> header as per spec
				wsseSecurityHeader = stdBusDocMessage.CreateElement(WSSE_NS_PREFIX, WSSE_SECURITY_NAME, WSSE_10_NS);
				soapHeader.AppendChild(wsseSecurityHeader);
			}
			else
			{
				wsseSecurityHeader = xpathWsseSecHeader.UnderlyingObject as XmlElement;
			}
			// Add soap body WSU:ID so that it can be refererenced as part of the wss signing
			XmlElement SoapBody = findWsseSecurity.SelectSingleNode(SOAP_BODY_XPATH, namespaceManager).UnderlyingObject as XmlElement;
			// Each id gets a fresh Guid so that "#id" references are unique within the message.
			string SoapBodyID = "Body-" + Guid.NewGuid().ToString();
			SoapBody.SetAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS, SoapBodyID);

			// Create WSU:Id on the saml assertion element so that it can be referenced
			string samlAssertionID = "Assertion-" + Guid.NewGuid().ToString();
			XmlElement samlAssertion = newTokenXmlDoc.DocumentElement;
			// The id is set on the token document before import, and ImportNode's deep copy
			// carries it into the message.
			samlAssertion.SetAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS, samlAssertionID);

			// Create a X509 Binary Secuiry Token to reference the Users client certificate (overkill but part of the spec)
			XmlElement clientBinarySecurityToken = stdBusDocMessage.CreateElement(WSSE_NS_PREFIX, WSSE_BINARY_SECURITY_TOKEN_NAME, WSSE_10_NS);
			string clientBinarySecurityTokenID = "BinarySecurityToken-" + Guid.NewGuid().ToString();
			// This is an unprefixed attribute in the wsu namespace, so its Name is plain "Id".
			// SecurityTokenReference.GetXml finds the id by that name.
			XmlAttribute idAttribute = stdBusDocMessage.CreateAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS);
			idAttribute.Value = clientBinarySecurityTokenID;
			clientBinarySecurityToken.SetAttributeNode(idAttribute);
			clientBinarySecurityToken.SetAttribute(WSSE_ENCODING_TYPE_ATTRIBUTE, WSSE_BASE_64_BINARY_ENCODING_TYPE);
			clientBinarySecurityToken.SetAttribute(WSSE_VALUE_TYPE_ATTRIBUTE, WSSE_X509_V3_VALUE_TYPE);
			clientBinarySecurityToken.InnerText = Convert.ToBase64String(this.clientCertificate.GetRawCertData());

			//Create ID's on all headers to be Signed
			string standardBusinessDocID = "sbdm-" + Guid.NewGuid().ToString();
			// The request must contain an sbdm:StandardBusinessDocumentMessage element; otherwise
			// the next line throws NullReferenceException.
			XPathNavigator stdBusDocXPath = findWsseSecurity.SelectSingleNode(SBDM_XPATH, namespaceManager);
			XmlElement stdBusDocHeader = stdBusDocXPath.UnderlyingObject as XmlElement;
			stdBusDocHeader.SetAttribute(WSU_ID_ATTRIBUTE_NAME, WSU_NS, standardBusinessDocID);

			/*
			 * Append new headers.
			 * Need to clone the node otherwise a cross-document exception occurs. 
			 */
			wsseSecurityHeader.AppendChild(stdBusDocMessage.ImportNode(samlAssertion, true));
			// The assertion and the token go into the Security header before any signing, so both
			// are in the document the signatures are computed over.
			wsseSecurityHeader.AppendChild(clientBinarySecurityToken);


			/************************* 1st Signature *************************/

			stdBusDocMessage.Normalize();
			// This re-parses into a new XmlDocument. Elements held from the previous document,
			// such as wsseSecurityHeader, no longer belong to stdBusDocMessage after this line.
			stdBusDocMessage = NormalizeXmlDocument(stdBusDocMessage);

			WsseSignedXml wsseSignedXml = new WsseSignedXml(stdBusDocMessage);

			// Create Signature - overwrite signing key for signing assertion
			string signatureID = "Signature-" + Guid.NewGuid().ToString();
			wsseSignedXml.Signature.Id = signatureID;
			// The first signature uses RSA with the certificate key and covers the sbdm header and
			// the binary security token.
			wsseSignedXml.SigningKey = clientCertificate.PrivateKey;

			// Add xml dsig elements to the SOAP header
			// Sign the 1st time to include references and transforms for the StandardBusniessDocument.
			Reference reference;

			// Reference the Business Document Message
			reference = new Reference();
			reference.Uri = "#" + standardBusinessDocID;
			reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
			// One transform instance is shared by every reference in both signatures.
			XmlDsigExcC14NTransform canonicalTransform = new XmlDsigExcC14NTransform();
			reference.AddTransform(canonicalTransform);
			wsseSignedXml.AddReference(reference);

			// Add binary security token ref to signature
			reference = new Reference();
			reference.Uri = "#" + clientBinarySecurityTokenID;
			reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
			reference.AddTransform(canonicalTransform);
			wsseSignedXml.AddReference(reference);

			wsseSignedXml.SignedInfo.CanonicalizationMethod = "http://www.w3.org/2001/10/xml-exc-c14n#";
			wsseSignedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";

			wsseSignedXml.KeyInfo = new KeyInfo();

			// KeyInfo points at the BinarySecurityToken through a wsse:Reference URI instead of
			// embedding X509Data. The clause holds the token element from before normalisation and
			// reads only its id and owner document.
			SecurityTokenReference securityTokenReference = new DradatixSigningMessageInspector.SecurityTokenReference();
			securityTokenReference.BinarySecurityToken = clientBinarySecurityToken;
			wsseSignedXml.KeyInfo.AddClause(securityTokenReference);

			// The "#id" references are resolved through WsseSignedXml.GetIdElement, which also
			// matches wsu:Id attributes.
			wsseSignedXml.ComputeSignature();

			XmlElement xmlDigitalSignature = wsseSignedXml.GetXml();
			// The header must be selected again because normalisation replaced the document.
			wsseSecurityHeader = stdBusDocMessage.SelectSingleNode(SECURITY_HEADER_XPATH, namespaceManager) as XmlElement;
			// The first signature must be in the document before the second is computed, because
			// the second signature references it by signatureID.
			wsseSecurityHeader.AppendChild(xmlDigitalSignature);

			/************************* 1st Signature end *************************/
			/************************* 2nd Signature *************************/

			stdBusDocMessage.Normalize();
			// A second round-trip makes the appended first signature part of the freshly parsed
			// document that the second SignedXml works on.
			stdBusDocMessage = NormalizeXmlDocument(stdBusDocMessage);

			wsseSignedXml = new WsseSignedXml(stdBusDocMessage);

			// Second time reference the saml assertion and the body - so that it is signed with hmac
			wsseSignedXml.Signature.Id = "Signature-" + Guid.NewGuid().ToString();

            /*
             * The second time SIGN:
             1. SOAP BODY WSU
             2. ASSERTION WSU
             3. THE FIRST SIGNATURE
            */

			// Reference the WSU:BODY
			reference = new Reference();
			reference.Uri = "#" + SoapBodyID;
			reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
			reference.AddTransform(canonicalTransform);
			wsseSignedXml.AddReference(reference);

			// Reference the WSU:Assertion
			reference = new Reference();
			reference.Uri = "#" + samlAssertionID;
			reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
			reference.AddTransform(canonicalTransform);
			wsseSignedXml.AddReference(reference);

            reference = new Reference();
            // This covers the first signature, so any change to it breaks the HMAC signature.
            reference.Uri = "#" + signatureID;
            reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
            reference.AddTransform(canonicalTransform);
            wsseSignedXml.AddReference(reference);


			wsseSignedXml.SignedInfo.CanonicalizationMethod = "http://www.w3.org/2001/10/xml-exc-c14n#";
			// The HMAC method URI must match the keyed algorithm passed to ComputeSignature below.
			wsseSignedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#hmac-sha1";

			// Sign the document with HMAC to preserve integrity of the message
			HMACSHA1 hmac = new HMACSHA1(hmacKey);


			// The overload taking a KeyedHashAlgorithm signs with the token proof key instead of
			// SigningKey.
			wsseSignedXml.ComputeSignature(hmac);

			XmlElement hmacDigitalSignature = wsseSignedXml.GetXml();
			wsseSecurityHeader = stdBusDocMessage.SelectSingleNode(SECURITY_HEADER_XPATH, namespaceManager) as XmlElement;
			// This is appended after the first signature, so the Security header ends up holding
			// the assertion, the token, the RSA signature and then the HMAC signature.
			wsseSecurityHeader.AppendChild(hmacDigitalSignature);

			/************************* 2nd Signature end *************************/

			// Take the re-signed document and create a stream writer and write out the new signed document
			XmlNodeReader xnr = new XmlNodeReader(stdBusDocMessage);
			// Headers are not copied because the signed document already contains them; only the
			// properties are carried over.
			Message newMessage = Message.CreateMessage(xnr, Int32.MaxValue, request.Version);
			newMessage.Properties.CopyProperties(request.Properties);

			request.Close();
			request = newMessage;
			Guid t = Guid.NewGuid();
			
			/*
			 * Keep track of the message under a new Guid, which is returned as the correlation state.
			 */
			dict.Add(t, new object());

			// The returned Guid comes back as correlationState, where AfterReceiveReply casts it
			// back to Guid.
			return t;
		}

		/// <summary>
		/// Calls the IMClient service to authenticate federation in order to get a SAML token
		/// </summary>
		/// <returns></returns>
		private SecurityToken GetSecurityToken()
		{
			IMClient GetTokenClient = new IMClient();
			// If the implementing class is not STSClientVGImpl, the endpoint, key size and
			// lifetime set here are not applied.
			STSClientVGImpl stsClient = GetTokenClient.getImplementingClass() as STSClientVGImpl;
			if (stsClient != null)
			{
				stsClient.vgEndpoint = this.stsUrl.ToString();
				stsClient.vgKeySize = this.keySize.ToString();
				stsClient.vgTimeToLive = this.timeToLive.ToString();
			}


			// Claims are joined with ';', so ["a","b"] becomes "a;b" and an empty list becomes "".
			return GetTokenClient.GetSecurityIdentityToken(this.appliesTo.ToString(),
															string.Join(";", this.claims.ToArray()),
															this.clientCertificate);
		}

		/// <summary>
		/// Converts a WCF Message to an XmlDocument
		/// </summary>
		/// <param name="messageToOutput"></param>
		/// <param name="bufferMessage">If true then buffer the message.  Affects message state</param>
		/// <returns></returns>
		public static XmlDocument MessageToXmlDocument(ref Message messageToOutput, bool bufferMessage)
		{
			XmlDocument returnDocument = new XmlDocument();
			//need to buffer if this is the distinct way to have two instances of the same mesage.  Turn off buffering
			//to send really large messages.
			if (bufferMessage)
			{
				// Reading a Message consumes it. One buffered copy is converted to XML and another
				// replaces the caller's message, which stays readable.
				MessageBuffer buffer = messageToOutput.CreateBufferedCopy(Int32.MaxValue);
				Message backup = buffer.CreateMessage();

				messageToOutput = buffer.CreateMessage();

				returnDocument.LoadXml(MessageToString(backup));
			}
			else
			{
				// Without buffering the caller's message is consumed and cannot be read again.
				returnDocument.LoadXml(MessageToString(messageToOutput));
			}

			return returnDocument;
		}

		/// <summary>
		/// The XMLWriter Writes the XML doc in a "non-normalised" format. This needs to be "normalised" before it is
		/// sent to the service.
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		public static XmlDocument NormalizeXmlDocument(XmlDocument doc)
		{
			// The document is saved and then loaded again. The result is a new instance, so
			// callers must use the returned document.
			MemoryStream memoryStream = new MemoryStream();
			doc.Save(memoryStream);
			memoryStream.Position = 0;
			XmlDocument newDoc = new XmlDocument();
			newDoc.Load(memoryStream);
			return newDoc;
		}

		/// <summary>
		/// Converts a WCF Message to an XmlDocument.
		/// </summary>
		/// <param name="messageToOutput"></param>
		/// <returns></returns>
		public static XmlDocument MessageToXmlDocument(Message messageToOutput)
		{
			return DradatixSigningMessageInspector.MessageToXmlDocument(ref messageToOutput, false);
		}

		/// <summary>
		/// Converts a WCF Message to a string
		/// </summary>
		/// <param name="messageToOutput"></param>
		/// <param name="bufferMessage"></param>
		/// <returns></returns>
		public static string MessageToString(ref Message messageToOutput, bool bufferMessage)
		{
			string returnString;

			//need to buffer if this is the distinct way to have two instances of the same mesage.  Turn off buffering
			//to send really large messages.
			if (bufferMessage)
			{
				MessageBuffer buffer = messageToOutput.CreateBufferedCopy(Int32.MaxValue);
				Message backup = buffer.CreateMessage();

				messageToOutput = buffer.CreateMessage();

				returnString = DradatixSigningMessageInspector.MessageToString(backup);
			}
			else
			{
				returnString = DradatixSigningMessageInspector.MessageToString(messageToOutput);
			}

			return returnString;
		}

		/// <summary>
		/// Converts a WCF Message to a string.
		/// </summary>
		/// <param name="messageToOutput"></param>
		/// <returns></returns>
		public static string MessageToString(Message messageToOutput)
		{
			string returnString;

			MemoryStream memoryStream = new MemoryStream();
			StreamReader streamReader = null;
			System.Xml.XmlWriter writer = null;
			XmlDictionaryWriter dictionaryWriter = null;
			if (null == messageToOutput)
				throw new ArgumentNullException("messageToOutput");

			try
			{
				writer = System.Xml.XmlWriter.Create(memoryStream);
				dictionaryWriter = XmlDictionaryWriter.CreateDictionaryWriter(writer);

				// WriteMessage consumes the message, and Flush must run before the stream is
				// rewound and read.
				messageToOutput.WriteMessage(dictionaryWriter);
				writer.Flush();

				memoryStream.Position = 0;
				streamReader = new StreamReader(memoryStream);
				returnString = streamReader.ReadToEnd();
			}
			finally
			{
				if (writer != null)
					writer.Close();

				if (memoryStream != null)
					memoryStream.Close();

				if (streamReader != null)
					streamReader.Close();
			}
			return returnString;
		}

		/// <summary>
		/// Used to create a reference to a wsse:BinarySecurityToken rather than relying on retrieving the key ID from the certificate
		/// </summary>
		public class SecurityTokenReference : KeyInfoClause
		{
			public XmlElement BinarySecurityToken { get; set; }
			public override XmlElement GetXml()
			{
				XmlElement securityTokenReferenceElement = BinarySecurityToken.OwnerDocument.CreateElement(
					WSSE_NS_PREFIX,
					WSSE_SECURITY_TOKEN_REFERENCE_NAME,
					WSSE_10_NS);

				
				XmlElement referenceElement = BinarySecurityToken.OwnerDocument.CreateElement(
					WSSE_NS_PREFIX,
					WSSE_REFERENCE_NAME,
					WSSE_10_NS);

				// The lookup is by qualified name "Id", which matches the unprefixed wsu:Id
				// attribute created in BeforeSendRequest.
				string binarySecurityTokenID = BinarySecurityToken.GetAttribute(ID_ATTRIBUTE_NAME);
				
				referenceElement.SetAttribute(WSSE_URI_ATTRIBUTE, "#" + binarySecurityTokenID);
				referenceElement.SetAttribute(WSSE_VALUE_TYPE_ATTRIBUTE, WSSE_X509_V3_VALUE_TYPE);

				securityTokenReferenceElement.AppendChild(referenceElement);

				return securityTokenReferenceElement;
			}

			public override void LoadXml (XmlElement element)
			{
				// This clause is only ever written out, never parsed.
				throw new NotSupportedException();
			}
		}

		public static readonly string SAML2_NS = "urn:oasis:names:tc:SAML:2.0:assertion";
		public static readonly string SAML2_NS_PREFIX = "saml2";
		public static readonly string WSU_NS = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
		public static readonly string WSU_NS_PREFIX = "wsu";
		public static readonly string WSU_ID_ATTRIBUTE_NAME = "Id";
		public static readonly string WSSE_10_NS = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		public static readonly string WSSE_11_NS = "http://docs.oasis-open.org/wss/oasis-wss-wssecurity-secext-1.1.xsd";
		public static readonly string WSSE_NS_PREFIX = "wsse";
		public static readonly string WSSE_BASE_64_BINARY_ENCODING_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";
		public static readonly string WSSE_BINARY_SECURITY_TOKEN_NAME = "BinarySecurityToken";
		public static readonly string WSSE_ENCODING_TYPE_ATTRIBUTE = "EncodingType";
		public static readonly string WSSE_KEY_IDENTIFIER_NAME = "KeyIdentifier";
		public static readonly string WSSE_REFERENCE_NAME = "Reference";
		public static readonly string WSSE_SECURITY_NAME = "Security";
		public static readonly string WSSE_SECURITY_TOKEN_REFERENCE_NAME = "SecurityTokenReference";
		public static readonly string WSSE_SUBJECT_KEY_IDENTIFIER_VALUE_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509SubjectKeyIdentifier";
		public static readonly string WSSE_URI_ATTRIBUTE = "URI";
		public static readonly string WSSE_VALUE_TYPE_ATTRIBUTE = "ValueType";
		public static readonly string WSSE_X509_V3_VALUE_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
		public static readonly string ID_ATTRIBUTE_NAME = "Id";
		public static readonly string XML_DIG_SIG_NS = "http://www.w3.org/2000/09/xmldsig#";
		public static readonly string XML_DIG_SIG_NS_PREFIX = "ds";
		public static readonly string XML_DIG_SIG_SIGNATURE_NAME = "Signature";
		public static readonly string XML_DIG_SIG_KEYINFO_NAME = "KeyInfo";
		public static readonly string XML_DIG_SIG_X509_DATA = "X509Data";
		public static readonly string XML_DIG_SIG_X509_ISSUER_SERIAL = "X509IssuerSerial";
		public static readonly string XML_DIG_SIG_X509_ISSUER_NAME = "X509IssuerName";
		public static readonly string XML_DIG_SIG_X509_SERIAL_NUMBER = "X509SerialNumber";
		public static readonly string XML_DIG_SIG_X509_CERTIFICATE = "X509Certificate";
		public static readonly string SOAP_1_2_NS = "http://www.w3.org/2003/05/soap-envelope";
		public static readonly string SOAP_NS_PREFIX = "soap";
		public static readonly string SOAP_BODY_NAME = "Body";
		public static readonly string SOAP_ENVELOPE_NAME = "Envelope";
		public static readonly string SOAP_HEADER_NAME = "Header";
		public static readonly string SBDM_NS = @"http://dradatix.dormezo.au/comn/sbdm.02.data";
		public static readonly string SBDM_NS_PREFIX = "sbdm";
		public static readonly string SBDM_MESSAGE_NAME = "StandardBusinessDocumentMessage";

		/// <summary>
		/// Xpath values used for matching headers when searching for elements to reference/sign
		/// </summary>
        public static readonly string SOAP_BODY_XPATH = "//" + SOAP_NS_PREFIX + ":" + SOAP_BODY_NAME;
        /// <summary>
        /// All of these XPaths select the first match anywhere in the document and rely on
        /// namespaceManager's prefixes, not the document's own prefixes.
        /// </summary>
        public static readonly string SOAP_HEADER_XPATH = "//" + SOAP_NS_PREFIX + ":" + SOAP_HEADER_NAME;
        public static readonly string SECURITY_HEADER_XPATH = "//" + WSSE_NS_PREFIX + ":" + WSSE_SECURITY_NAME;
        public static readonly string SBDM_XPATH = "//" + SBDM_NS_PREFIX + ":" + SBDM_MESSAGE_NAME;

		/// <summary>
		/// Namespace Manager
		/// </summary>
		public static XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());

        // Register namespaces used for those not included in the XML document itself.
		static DradatixSigningMessageInspector() 
		{
			namespaceManager.AddNamespace(SOAP_NS_PREFIX, SOAP_1_2_NS);
			namespaceManager.AddNamespace(SBDM_NS_PREFIX, SBDM_NS);
            namespaceManager.AddNamespace(SAML2_NS_PREFIX, SAML2_NS);
			namespaceManager.AddNamespace(WSU_NS_PREFIX, WSU_NS);
			namespaceManager.AddNamespace(WSSE_NS_PREFIX, WSSE_10_NS);
			namespaceManager.AddNamespace(XML_DIG_SIG_NS_PREFIX, XML_DIG_SIG_NS);
		}
	}

	public class WsseSignedXml : SignedXml
	{
		public WsseSignedXml()
			: base()
		{

		}

		public WsseSignedXml(XmlDocument document)
			: base(document)
		{

		}

		public WsseSignedXml(XmlElement element)
			: base(element)
		{
		}

        /// <summary>
        /// Ids generated by the inspector contain only letters, digits and hyphens, so they fit
        /// inside the double-quoted XPath literal below.
        /// </summary>
        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            if (document == null)
                return null;

            XmlElement elem = base.GetIdElement(document, idValue);
            if (elem == null)
            {
                // Fall back to looking up the element by its wsu:Id attribute
                elem = document.SelectSingleNode("//*[@wsu:Id=\"" + idValue + "\"]", DradatixSigningMessageInspector.namespaceManager) as XmlElement;
            }
            return elem;
        }

       
    }
}
