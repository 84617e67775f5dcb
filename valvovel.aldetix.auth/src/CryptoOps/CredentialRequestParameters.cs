/*
 * Holds the data for one credential request, in two shapes: a request-side object built from a
 * PKCS#10 certification request, a password-protected private key and its salt, or an
 * issued-credential object that carries certificate details. SetResponseData copies the issued
 * certificate details from a response onto an existing object, so a request-side object can become
 * a full credential after the reply arrives. GenerateSendData builds the XML request body from an
 * id, a credential type and CMS bytes. Every property returns the stored reference as it is,
 * including the byte arrays.
 */
using System;
using System.Text;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security.Certificates;

namespace valvovel.aldetix.auth.CryptoOps
{
	/// <summary>
	/// Parameters to be sent for a CredentialRequest
	/// </summary>
	internal class CredentialRequestParameters
	{
		private Pkcs10CertificationRequest _certRequest;
		private P7C _p7cSignedData;
		private P8 _protectedPrivateKey;
		private byte[] _salt;
		private string _legalName;
		private DateTime _notBefore;
		private DateTime _notAfter;
		private string _serialNumber;
		private byte[] _sha1fingerprint;
		private byte[] _integrityValue;
		private DateTime _creationDate;

		/// <summary>
		/// Request-side constructor. The certificate, legal name, serial, fingerprint, integrity
		/// value and all dates keep their defaults (null or DateTime.MinValue) until
		/// SetResponseData runs.
		/// </summary>
		public CredentialRequestParameters(Pkcs10CertificationRequest certRequest, P8 protectedPrivateKey, byte[] salt)
		{
			_certRequest = certRequest;
			_protectedPrivateKey = protectedPrivateKey;
			_salt = salt;
		}

		/// <summary>
		/// Constructor for an already issued credential; Pkcs10CertRequest stays null on objects
		/// built this way.
		/// </summary>
		public CredentialRequestParameters(P7C p7cSignedData, P8 protectedPrivateKey, byte[] salt, DateTime notBefore, DateTime notAfter, string legalName, string serialNumber, byte[] sha1fingerprint, byte[] integrityValue, DateTime creationDate)
		{
			_p7cSignedData = p7cSignedData;
			_protectedPrivateKey = protectedPrivateKey;
			_salt = salt;
			_notBefore = notBefore;
			_notAfter = notAfter;
			_legalName = legalName;
			_serialNumber = serialNumber;
			_sha1fingerprint = sha1fingerprint;
			_integrityValue = integrityValue;
			_creationDate = creationDate;
		}

		public Pkcs10CertificationRequest Pkcs10CertRequest
		{
			get { return _certRequest; }
		}

		public P8 ProtectedPrivateKey
		{
			get { return _protectedPrivateKey; }
		}

		public P7C PublicCertificate
		{
			get { return _p7cSignedData; }
		}

		public byte[] Salt
		{
			get { return _salt; }
		}

		public string LegalName
		{
			get { return _legalName; }
		}

		public DateTime NotBefore
		{
			get { return _notBefore; }
		}

		public DateTime NotAfter
		{
			get { return _notAfter; }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
		}

		public byte[] Sha1fingerprint
		{
			get { return _sha1fingerprint; }
		}

		public byte[] IntegrityValue
		{
			get { return _integrityValue; }
		}

		public DateTime CreationDate
		{
			get { return _creationDate; }
		}

		protected string Seperator
		{
			get
			{
				return "; ";
			}
		}

		/// <summary>
		/// Each field is followed by the separator, the last one included. A null string prints as
		/// nothing because concatenation treats null as empty, and the dates use the current
		/// culture's default format.
		/// </summary>
		public override string ToString()
		{
			return "Salt=" + Salt
			       + Seperator + "LegalName=" + LegalName
			       + Seperator + "NotBefore=" + NotBefore
			       + Seperator + "NotAfter=" + NotAfter
			       + Seperator + "SerialNumber=" + SerialNumber
			       + Seperator + "CreationDate=" + CreationDate
			       + Seperator;
		}

		/// <summary>
		/// CreationDate is set from the local clock at the time of this call, not taken from the
		/// response. Salt, protected key, integrity value and certificate request keep their
		/// earlier values.
		/// </summary>
		public void SetResponseData(CredentialRequestResponseData data)
		{
			_legalName = data.LegalName;
			_p7cSignedData = data.P7CSignedData;
			_creationDate = DateTime.Now;
			_notBefore = data.NotBefore;
			_notAfter = data.NotAfter;
			_serialNumber = data.SerialNumber;
			_sha1fingerprint = data.Sha1fingerprint;
		}

		/// <summary>
		/// cmsB64 holds Base64 text as bytes; ASCII decoding turns it back into the string placed
		/// in the cmsB64 element. For example, id "7" and type "x" produce &lt;request id="7"
		/// credentialType="x"&gt; inside the namespaced requests element.
		/// </summary>
		public string GenerateSendData(string id, string credentialType, byte[] cmsB64)
		{
			string data = "<ns:requests " + Xmlattr("xmlns:ns", "http://auth.registry.example/AutoRenew") + ">" +
			              "<request" +
			              XmlRequestAttributes(id, credentialType) +
			              ">" +
			              "<cmsB64>" + Encoding.ASCII.GetString(cmsB64) + "</cmsB64>" +
			              "</request>" +
			              "</ns:requests>";

			return data;
		}

		private string XmlRequestAttributes(string id, string credentialType)
		{
			return Xmlattr("id", id) +
			       Xmlattr("credentialType", credentialType);
		}

		/// <summary>
		/// Values are inserted exactly as given. Example: ("id", "7") yields ` id="7"`, and the
		/// leading space lets consecutive attributes be concatenated directly.
		/// </summary>
		private string Xmlattr(string name, string value)
		{
			return " " + name + "=\"" + value + "\"";
		}
	}
}
