/*
 * Turns the in-memory credential store into bytes and back, and moves those bytes to and from
 * storage. AldetixKeyStoreSerializer picks a formatter and a transporter from the current
 * profile's type names, and holds both an in-process lock and the transporter's lock around each
 * operation. On read it clears the store, fetches bytes and has the formatter fill the store; on
 * write the store hands over its credentials, which are formatted and written as both the main and
 * the backup copy. The XML formatter validates input against an embedded schema, checks each
 * credential's HMAC integrity value and rebuilds user or device credentials from a one-letter type
 * code.
 */
using System.IO;
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using valvovel.aldetix.auth.CryptoOps;
using valvovel.aldetix.auth.KeyStore.Exceptions;
using valvovel.aldetix.auth.Cfg;
using credentialStoreCredentialsCredential = valvovel.aldetix.auth.KeyStore.credentialStoreCredentialsCredential;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Base for formatters, which read and write the store's serialized form; this class wraps both
    /// directions in a MemoryStream so callers only deal in byte arrays. The bool from Read makes
    /// AldetixKeyStoreSerializer.ReadStore write the store straight back when it is true.
    /// </summary>
    abstract class AldetixKeyStoreSerializerFormatter
    {
        private ISerializableStoreExt _store;

        // must populate ISerializableStoreExt
        // must populate ISerializableStoreExt.Salt


        // must populate _store._credentials with type it determines as appropriate, and having the appropriate information from the serialized stream.
        // must populate ISerializableStoreExt.StoreExtensions
        protected abstract bool Read(Stream stream);
        /// <summary>
        /// The collection may hold credentials marked deleted, so the implementation decides which
        /// ones to emit.
        /// </summary>
        protected abstract void Write(Stream stream, System.Collections.Generic.Dictionary<string, AldetixCredentialImpl>.ValueCollection aldetixCredentials);

        protected AldetixKeyStoreSerializerFormatter(ISerializableStoreExt store)
        {
            _store = store;
        }

        protected ISerializableStoreExt Store
        {
            get
            {
                return _store;
            }
        }

        /// <summary>
        /// Runs Read over the whole byte array and passes its rewrite flag through unchanged.
        /// </summary>
        public bool ReadStore(byte[] data)
        {
            bool upgrade = false;
            using (MemoryStream ms = new MemoryStream(data))
            {
                upgrade = Read(ms);
                ms.Close();
            }
            return upgrade;
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns its full contents as one array.
        /// </summary>
        public byte[] WriteStore(System.Collections.Generic.Dictionary<string,AldetixCredentialImpl>.ValueCollection aldetixCredentials)
        {
            byte[] bytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                Write(ms, aldetixCredentials);

                bytes = ms.ToArray();
                ms.Close();
                return bytes;
            }
        }
    }

    // A preferences file may name this class by its full name (Formatter ntype), so the name stays.
    class TorlaNoSerializerFormatterXml : AldetixKeyStoreSerializerFormatter
    {
        public TorlaNoSerializerFormatterXml(ISerializableStoreExt store) : base(store)
        {
        }

        /// <summary>
        /// Reads the schema from a manifest resource of the given assembly.
        /// </summary>
        private XmlSchema GetSchema(Assembly a, string xsd)
        {
            Stream stream = a.GetManifestResourceStream(xsd);
            return XmlSchema.Read(stream, null);
        }

        /// <summary>
        /// Checks the XML against the embedded credential store schema before deserialization, then
        /// rewinds so the stream can be read again; the stream must therefore be seekable, as the
        /// MemoryStream from ReadStore is.
        /// </summary>
        private void Validate(Stream stream)
        {
            XmlSchema schema = null;
            
            Assembly a = Assembly.GetAssembly(typeof(AldetixPreferences)); //current assembly

            string[] names = a.GetManifestResourceNames();
            // Every resource whose name contains the schema file name is loaded; if several match,
            // the last one wins.
            foreach (string name in names)
            {
                if (name.Contains("DRADATIXCredentialStore.xsd"))
                {
                    schema = GetSchema(a, name);
                }
            }
            if (schema == null)
            {
                throw new InternalCodeException("Failed to find internal resource DRADATIXCredentialStore.xsd.");
            }

            {
                XmlDocument document = new XmlDocument( );
                // With no resolver, loading the document does not fetch external resources that
                // the XML refers to.
                document.XmlResolver = null;

                document.Load(stream);
                document.Schemas.Add(schema);
                document.Validate( null ); // throws if invalid

                // Load has consumed the stream, and without this rewind Deserialize would start at
                // the end and find nothing.
                stream.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Fills the store from one credentialStore document: the store salt and extensions first,
        /// then each credential after its integrity check. It always returns false, so this
        /// formatter never triggers a rewrite.
        /// </summary>
        protected override bool Read(Stream stream)
        {
            Validate(stream);

            credentialStore cs = new credentialStore();

            XmlSerializer xr = new XmlSerializer(typeof(credentialStore));
            cs = (credentialStore)xr.Deserialize(stream);

            // transfer serialized data into STORE object automatically converting types 
            Store.Salt = cs.salt;
            Store.StoreExtensions = cs.storeExtensions;

            // An empty credentials element leaves the store with no credentials and is not an
            // error.
            if (cs.credentials.credential != null)
            {
                foreach (credentialStoreCredentialsCredential serializerCredential in cs.credentials.credential)
                {
                    // A credential without its own salt takes the store salt, which then serves as
                    // the HMAC key when its integrity value is checked.
                    if (serializerCredential.credentialSalt == null)
                        serializerCredential.credentialSalt = Store.Salt;

                    AldetixCredentialImpl credential = GenerateAldetixCredential(serializerCredential);
                    // A failed integrity check or an unknown type throws before AddNew, so the
                    // read stops and the credentials added before it stay in the store.
                    Store.AddNew(credential);
                }
            }

            return false;
        }

       /// <summary>
       /// Builds one credentialStore document from the store salt, the extensions and every
       /// credential not marked deleted.
       /// </summary>
       protected override void Write(Stream stream, System.Collections.Generic.Dictionary<string, AldetixCredentialImpl>.ValueCollection aldetixCredentials)
        {
            credentialStore cs = new credentialStore();

            cs.salt = Store.Salt;
            cs.storeExtensions = Store.StoreExtensions;
            cs.credentials = new credentialStoreCredentials();
            credentialStoreCredentialsCredential[] storeCredentials = new credentialStoreCredentialsCredential[aldetixCredentials.Count];
            cs.credentials.credential = storeCredentials;
            int i = 0;
            foreach (AldetixCredentialImpl aldetixCredential in aldetixCredentials)
            {
                if (!aldetixCredential.IsDeleted)
                {
                    // if the status is pending-save or saved. 
                    if (aldetixCredential.Request != null)                // edge case, an item has been newly created on a transient store, but we are saving to permanent, so include the pending response
                    {
                        // A request in PendingSave or Saved state is written as its response
                        // credential in place of the credential itself and is then marked Saved; a
                        // request in any other state falls through, and the credential itself is
                        // written.
                        if (
                            (aldetixCredential.Request.Status == AldetixCredentialRequest.eStatus.PendingSave) ||
                            (aldetixCredential.Request.Status == AldetixCredentialRequest.eStatus.Saved))
                        {
                            storeCredentials[i++] = GenerateStoreCredential(aldetixCredential.Request.AldetixResponseCredential);
                            aldetixCredential.Request.Status = AldetixCredentialRequest.eStatus.Saved;
                            continue;
                        }
                    }
                    storeCredentials[i++] = GenerateStoreCredential(aldetixCredential);
                }
            }

            XmlSerializer x = new XmlSerializer(typeof(credentialStore));

            x.Serialize(stream, cs);
        }

       /// <summary>
       /// One-letter codes held in the credentialType field; the names are parsed and written as
       /// they are, so renaming them breaks existing files.
       /// </summary>
       private enum StoreCredentialType
        {
            // ReSharper disable InconsistentNaming
            U, // User
            D  // Device
           // ReSharper restore InconsistentNaming
        }

       /// <summary>
       /// Rebuilds a credential from its serialized form and refuses it when the stored HMAC does
       /// not match its fields.
       /// </summary>
       private static AldetixCredentialImpl GenerateAldetixCredential(credentialStoreCredentialsCredential cscc)
       {
           /*
            * U => UserCredential
            * D => DeviceCredential
            * else exception
            */

           if (!ValidateIntegrityValue(cscc))
               throw new InvalidIntegrityValueException();

           // Enum.Parse also accepts numeric text: "1" gives D, while "7" parses to an undefined
           // value that reaches the default case and throws InvalidCredentialTypeException; text
           // that is neither a name nor a number throws ArgumentException.
           StoreCredentialType storecredentialtype = (StoreCredentialType)Enum.Parse(typeof(StoreCredentialType), cscc.credentialType);

           AldetixCredentialImpl credential = null;

           // The user and device cases share these certificate, key and validity parameters; only
           // the info object differs.
           CredentialRequestParameters parameters =
                new CredentialRequestParameters(new P7C(cscc.publicCertificate), new P8(cscc.protectedPrivateKey),
                                                cscc.credentialSalt,
                                                cscc.notBefore, cscc.notAfter, cscc.legalName,
                                                cscc.serialNumber, cscc.sha1fingerprint, cscc.integrityValue, cscc.creationDate
                                                );

           switch (storecredentialtype)
           {
               case StoreCredentialType.U:
               // User Credential
                   credential = new AldetixCredentialImplUser(new AldetixCredentialInfoUser(cscc.id, cscc.abn, cscc.credentialExtensions, cscc.name1, cscc.name2, cscc.personId), parameters);
                   break;

               // Device credentials use name1 only; name2 and personId are not read.
               case StoreCredentialType.D:
               // Device Credential
                   credential = new AldetixCredentialImplDevice(new AldetixCredentialInfoDevice(cscc.id, cscc.abn, cscc.credentialExtensions, cscc.name1), parameters);
                   break;

               default:
                   throw new InvalidCredentialTypeException();
           }
           return credential;
       }

       /// <summary>
       /// Copies a credential into its serialized form, keeping any existing integrity value and
       /// computing one only when none is set.
       /// </summary>
       private static credentialStoreCredentialsCredential GenerateStoreCredential(AldetixCredentialImpl aldetixCred)
       {
           credentialStoreCredentialsCredential cscc = new credentialStoreCredentialsCredential();

           cscc.abn = aldetixCred.OrganisationAbn;
           cscc.id = aldetixCred.Alias;
           cscc.credentialSalt = aldetixCred.Salt;
           cscc.protectedPrivateKey = aldetixCred.ProtectedPrivateKeys.Original.ByteArray;
           cscc.publicCertificate = aldetixCred.PublicCertificate.ByteArray;
           cscc.credentialType = CredentialTypeToStoreCredentialType(aldetixCred.CredentialType).ToString();
           // Any type other than UserCredential is treated as a device, with name2 and personId
           // stored as empty strings.
           if (aldetixCred.CredentialType == CredentialType.UserCredential)
           {
               AldetixCredentialImplUser c = aldetixCred as AldetixCredentialImplUser;

               cscc.name1 = c.GivenNames;
               cscc.name2 = c.FamilyName;
               cscc.personId = c.PersonID;
           }
           else
           {
               AldetixCredentialImplDevice d = aldetixCred as AldetixCredentialImplDevice;

               cscc.name1 = d.DeviceName;
               cscc.name2 = cscc.personId = string.Empty;
           }
           cscc.legalName = aldetixCred.LegalName;
           cscc.creationDate = aldetixCred.CreationDate;
           cscc.credentialExtensions = aldetixCred.CredentialExtensions as XmlElement;
           cscc.notAfter = aldetixCred.NotAfter;
           cscc.notBefore = aldetixCred.NotBefore;
           cscc.serialNumber = aldetixCred.SerialNumber;
           cscc.sha1fingerprint = aldetixCred.Sha1fingerprint;
           cscc.credentialSalt = aldetixCred.Salt;
           cscc.integrityValue = aldetixCred.IntegrityValue;
           // The computation comes last because it hashes the fields filled in above and uses
           // credentialSalt as the key.
           if (cscc.integrityValue == null)
           {
               cscc.integrityValue = CalculateIntegrityValue(cscc);
           }

           return cscc;
       }


       /// <summary>
       /// Joins the fields in a fixed order through Util.WriteStreamAsBytes and keys the HMAC with
       /// the credential salt. Reordering or adding fields changes every value, so stored
       /// credentials would then fail ValidateIntegrityValue.
       /// </summary>
       private static byte[] CalculateIntegrityValue(credentialStoreCredentialsCredential cscc)
       {
           byte[] bytesToHash = null;
           using (MemoryStream ms = new MemoryStream())
           {
               Util.WriteStreamAsBytes(ms, cscc.credentialType.ToString());
               Util.WriteStreamAsBytes(ms, cscc.id);
               Util.WriteStreamAsBytes(ms, cscc.name1);
               Util.WriteStreamAsBytes(ms, cscc.name2);
               Util.WriteStreamAsBytes(ms, cscc.abn);
               Util.WriteStreamAsBytes(ms, cscc.legalName);
               Util.WriteStreamAsBytes(ms, cscc.personId);
               Util.WriteStreamAsBytes(ms, cscc.serialNumber);
               Util.WriteStreamAsBytes(ms, cscc.sha1fingerprint);
               Util.WriteStreamAsBytes(ms, cscc.publicCertificate);
               Util.WriteStreamAsBytes(ms, cscc.protectedPrivateKey);
               bytesToHash = ms.ToArray();
           }
           return Util.GenerateHMac(bytesToHash, cscc.credentialSalt);
       }

       /// <summary>
       /// Recomputes the HMAC from the stored fields and compares it with the stored
       /// integrityValue.
       /// </summary>
       private static bool ValidateIntegrityValue(credentialStoreCredentialsCredential cscc)
       {
           byte[] hmac = CalculateIntegrityValue(cscc);
           return Util.EqualsByteArray(cscc.integrityValue, hmac);
       }

       /// <summary>
       /// Takes the first letter of the enum name, so UserCredential gives "U" and thus
       /// StoreCredentialType.U; a name starting with any letter other than U or D makes Enum.Parse
       /// throw.
       /// </summary>
       private static StoreCredentialType CredentialTypeToStoreCredentialType(CredentialType credentialType)
       {
           char credentialTypeChar = credentialType.ToString()[0];
           string credentialTypeStr = credentialTypeChar.ToString();
           return (StoreCredentialType)Enum.Parse(typeof(StoreCredentialType), credentialTypeStr);
       }
    }

    /// <summary>
    /// Default serializer class - Convert the supplied data to XML and write it to the filesystem
    /// </summary>
    class AldetixKeyStoreSerializer
    {
        private readonly ISerializableStoreExt _store;
        private AldetixKeyStoreSerializerTransporter _transporter;
        private AldetixKeyStoreSerializerFormatter _formatter;

        /// <summary>
        /// Serializes ReadStore and WriteStore within this process; the transporter's own LockOn is
        /// taken inside this lock.
        /// </summary>
        readonly object _syncRoot = new Object();
        public AldetixKeyStoreSerializer(ISerializableStoreExt store)
        {
            _store = store;
        }

        /// <summary>
        /// Created on first use from the current profile's Transporter ntype, falling back to
        /// TorlaNoSerializerTransporterFile in this assembly. It is then cached for the life of
        /// this serializer, so later profile changes do not affect it.
        /// </summary>
        private AldetixKeyStoreSerializerTransporter Transporter
        {
            get
            {
                if (_transporter == null)
                {
                    Type st = CommonUtil.GetClassObject(_store.Config.Current.AldetixSerializer.Transporter.ntype, typeof(TorlaNoSerializerTransporterFile).FullName, Assembly.GetExecutingAssembly().FullName);
                    if (st == null)
                        throw new ConfigurationException(
                            string.Format("AldetixSerializer.Transporter.ntype value of '{0}' cannot be resolved to a known type,assembly. ",
                                          _store.Config.Current.AldetixSerializer.Transporter.ntype));

                    // The type needs a constructor that takes the store; a resolved type that does
                    // not derive from the transporter base gives null here.
                    _transporter = Activator.CreateInstance(st, _store) as AldetixKeyStoreSerializerTransporter;
                }

                return _transporter;
            }
        }

        /// <summary>
        /// Resolved the same way as Transporter, defaulting to the XML formatter, and cached in the
        /// same way.
        /// </summary>
        private AldetixKeyStoreSerializerFormatter Formatter
        {
            get
            {
                if (_formatter == null)
                {
                    Type sf = CommonUtil.GetClassObject(_store.Config.Current.AldetixSerializer.Formatter.ntype, typeof(TorlaNoSerializerFormatterXml).FullName, Assembly.GetExecutingAssembly().FullName);
                    if (sf == null)
                        throw new ConfigurationException(
                            string.Format("AldetixSerializer.Formatter.ntype value of '{0}' cannot be resolved to a known type,assembly. ",
                                          _store.Config.Current.AldetixSerializer.Formatter.ntype));

                    _formatter = Activator.CreateInstance(sf, _store) as AldetixKeyStoreSerializerFormatter;
                }
                return _formatter;
            }
        }

		/// <summary>
		/// Read the KeyStore into the Store through the configured transporter
        /// This call happens on LoadCredentials
		/// </summary>
        public void ReadStore(bool firstTime)
        {
            lock (_syncRoot)
            {
                bool upgrade = false;

                // If LockOn returns false, the call fails before anything is read, and LockOff
                // then runs only after the lock has been obtained.
                if (!Transporter.LockOn())
                    throw new KeyStoreLockException();

                try
                {
                    upgrade = Read(firstTime);
                    // The rewrite passes current as false and runs while both locks are still
                    // held.
                    if (upgrade)
                        Write(false);
                }
                finally
                {
                    Transporter.LockOff();
                }
            }
        }

        ///<summary>
        ///Write the KeyStore from the Store through the configured transporter
        ///This call happens on SaveCredentials method call
        ///</summary>
        public void WriteStore(bool current)
        {
            lock (_syncRoot)
            {
                if (!Transporter.LockOn())
                    throw new KeyStoreLockException();

                try
                {
                    Write(current);
                }
                finally
                {
                    Transporter.LockOff();
                }
            }
        }

        private bool Read(bool firstTime)
        {   
            // Clearing first means that a skipped or empty read leaves the store empty rather than
            // holding credentials from an earlier read.
            _store.Clear();

            // A keystore being created for the first time has nothing to read yet.
            if (firstTime && _store.Config.IsCreatingKeyStore)
                return false;

            byte[] data = Transporter.ReadStore();
            // Null data from the transporter is treated as an empty store.
            if (data == null)
                return false;

            return Formatter.ReadStore(data);
        }

        private void Write(bool current)
        {
            // The store chooses the credentials to save from the current flag; the same bytes then
            // go to both the main store and the backup.
            var aldetixCredentials = _store.SaveCredentials(current);

            byte[] data = Formatter.WriteStore(aldetixCredentials);
            Transporter.WriteStore(data);
            Transporter.WriteBackupStore(data);
        }

    }
}
