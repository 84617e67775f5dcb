/*
 * Public read-only views of stored credentials. The base class copies its values once, at
 * construction, from an internal AldetixCredentialImpl. The device variant also copies a device
 * name and appends it to the base ToString output. IsValid checks the local clock against the
 * stored validity window.
 */
using System;
using Common.Logging;

namespace valvovel.aldetix.auth.KeyStore
{
	/// <summary>
	/// A base class for returning credential objects in the aldetix domain.
	/// Contains certain common information that can be obtained from the list methods..
	/// </summary>
	public abstract class AldetixCredential
	{
    private static readonly ILog _log = LogManager.GetCurrentClassLogger();
    private static readonly string _seperator = "; ";

    private string _organisationAbn;
	  private string _alias;
	  private CredentialType _credentialType;
	  private string _organisationLegalName;
	  private string _serialNr;
	  private string _sha1FingerPrint;
	  private DateTime _notBefore;
	  private DateTime _notAfter;

    internal AldetixCredential(AldetixCredentialImpl aldetixCredential)
    {
      _organisationAbn = aldetixCredential.OrganisationAbn;
      _alias = aldetixCredential.Alias;
      _organisationLegalName = aldetixCredential.LegalName;
      _serialNr = aldetixCredential.SerialNumber;
      // BitConverter gives uppercase hex pairs joined by hyphens; bytes 0x0A, 0xFF become "0A-FF".
      // A null fingerprint makes this throw ArgumentNullException, so the constructor fails.
      _sha1FingerPrint = BitConverter.ToString(aldetixCredential.Sha1fingerprint);
      _credentialType = aldetixCredential.CredentialType;
      _notBefore = aldetixCredential.NotBefore;
      _notAfter = aldetixCredential.NotAfter;
    }

		protected string Seperator
		{
			get
			{
				return _seperator;
			}
		}

		public string OrganisationAbn
		{
			get { return _organisationAbn; }
		}

		public string Alias
		{
			get { return _alias; }
		}

		public CredentialType CredentialType
		{
			get { return _credentialType; }
		}

		public string OrganisationLegalName
		{
			get { return _organisationLegalName; }
		}
	
		public string SerialNo
		{
			get { return _serialNr; }
		}

		public string Sha1FingerPrint
		{
			get { return _sha1FingerPrint; }
		}

		public DateTime NotBefore
		{
			get { return _notBefore; }
		}

		public DateTime NotAfter
		{
			get { return _notAfter; }
		}

		internal bool IsValid
		{
			get
			{
        DateTime now = DateTime.Now;
        // Both bounds are inclusive, so a credential whose NotAfter equals the current moment
        // still counts as valid.
        return ((now >= NotBefore) && (now <= NotAfter));
			}
		}

		public override string ToString()
		{
			return "Abn=" + OrganisationAbn
			       + Seperator + "Alias=" + Alias
			       + Seperator + "CredentialType=" + CredentialType
						 + Seperator + "LegalName=" + OrganisationLegalName
			       + Seperator + "Serial=" + SerialNo
			       + Seperator + "Sha1FingerPrint=" + Sha1FingerPrint
			       + Seperator + "NotBefore=" + NotBefore
			       + Seperator + "NotAfter=" + NotAfter
			       + Seperator;
		}
	}

	public class AldetixDeviceCredential : AldetixCredential
	{
		private string _deviceName;

    internal AldetixDeviceCredential(AldetixCredentialImplDevice aldetixCredential)
      : base(aldetixCredential)
    {
			_deviceName = aldetixCredential.DeviceName;
		}

		public string DeviceName
		{
			get { return _deviceName; }
		}

		public override string ToString()
		{
			// The base string already ends with the separator, so the device name follows it
			// directly and gets its own trailing separator.
			return base.ToString() + "DeviceName=" + DeviceName
			       + Seperator;
		}
	}
}
