/*
 * Builds PKCS#10 certificate requests for a person or a device, each with a new 2048-bit RSA key,
 * and returns the request together with the password-encrypted private key. GenerateCmsb64Request
 * wraps such a request in a CMS SignedData, signed with an existing key and certificate chain,
 * then base64-encodes it. The test region acts as a CA that reads that CMS blob, issues a
 * certificate with the key from a PKCS#12 file, and returns the chain as a base64
 * certificates-only SignedData. In that way the output of GenerateCmsb64Request is exactly the
 * input GenerateP7cb64 parses.
 */
using System;
using System.IO;
using System.Collections;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Utilities.Encoders;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using X509Extension = Org.BouncyCastle.Asn1.X509.X509Extension;

namespace valvovel.aldetix.auth.CryptoOps
{
    /// <summary>
    /// Contains all the crypto operations for credential request generation
    /// </summary>
    static class RequestOperations
    {
        #region Crypto Operations for ALDETIX request

        /// <summary>
        /// Generates the key used to for the request
        /// </summary>
        /// <returns></returns>
        private static AsymmetricCipherKeyPair GenerateKeys()
        {
            RsaKeyPairGenerator rsaGenerator = new RsaKeyPairGenerator();            
            SecureRandom secureRandom = new SecureRandom();
            // The modulus is 2048 bits; the public exponent is left at the generator's default.
            // Each call creates a new random source and a new key pair.
            KeyGenerationParameters keyGenerationParameters = new KeyGenerationParameters(secureRandom, 2048);
            rsaGenerator.Init(keyGenerationParameters);
            return rsaGenerator.GenerateKeyPair();
        }

        /// <summary>
        /// Generates the x509 principle object
        /// </summary>
        /// <param name="abn"></param>
        /// <param name="givenNames"></param>
        /// <param name="familyName"></param>
        /// <param name="personID"></param>
        /// <returns>X509Name</returns>
        private static X509Name GenerateX509Principle(String abn, String givenNames, String familyName, String personID)
        {                        
            Hashtable fields = new Hashtable();
            // Trim removes the joining space when one name part is empty: givenNames "Anna" with
            // familyName "" gives "Anna", and two empty parts give "".
            fields.Add(X509Name.CN, (givenNames + " " + familyName).Trim());
            fields.Add(X509Name.DnQualifier , personID);
            fields.Add(X509Name.O, abn);
            fields.Add(X509Name.C, "AU");

            // The Hashtable has no order, so this list fixes the order of name components in the
            // encoded subject (CN, DnQualifier, O, C). It must name only keys that were added
            // above.
            ArrayList ol = new ArrayList() { X509Name.CN, X509Name.DnQualifier, X509Name.O, X509Name.C };            
            return new X509Name(ol, fields);
        }

        /// <summary>
        /// Generates the x509 principle object
        /// </summary>
        /// <param name="abn"></param>
        /// <param name="devicename"></param>
        /// <returns>X509Name</returns>
        private static X509Name GenerateX509Principle(String abn, String deviceName)
        {
            Hashtable fields = new Hashtable();
            fields.Add(X509Name.CN, deviceName);
            fields.Add(X509Name.O, abn);
            fields.Add(X509Name.C, "AU");

            // The device subject carries no DnQualifier, but it has the same fixed country and the
            // abn as O.
            ArrayList ol = new ArrayList() { X509Name.CN, X509Name.O, X509Name.C };
            return new X509Name(ol, fields);
        }

        /// <summary>
        /// Get the X509 Extension object suitably extracted from the given abn
        /// </summary>
        /// <param name="abn"></param>
        /// <returns>X509Extension</returns>
        private static X509Extension GenerateX509Extension(String abn)
        {
            // The abn is encoded as an IA5String, and those DER bytes become the octet-string
            // value of a non-critical extension.
            DerIA5String der = new DerIA5String(abn);
            DerOctetString deroct = new DerOctetString(der);
            return new X509Extension(false, deroct);
        }

        /// <summary>
        /// Heper method, extracts an X509Extension back to its original source text
        /// </summary>
        /// <param name="x509Extension"></param>
        /// <returns>string</returns>
        private static string ExtractX509Extension(X509Extension x509Extension)
        {            
            // Reverses GenerateX509Extension: it parses the octets back into an ASN.1 object, and
            // for an IA5String its string form is the original abn text.
            Asn1OctetString value = x509Extension.Value;
            Asn1Object asn1Obj = Asn1Object.FromByteArray(value.GetOctets());
            return asn1Obj.ToString();            
        }

        /// <summary>
        /// Generates the attributes to be included with the certificate signing request
        /// </summary>
        /// <param name="abn"></param>
        /// <returns>DerSet></returns>
        private static DerSet GenerateDerSet(string abn)
        {            
            ArrayList oidCollection = new ArrayList();
            // The OID list and the extension list are paired by position, so the abn extension is
            // filed under this OID.
            oidCollection.Add(new DerObjectIdentifier("1.2.36.1.333.1"));
            ArrayList x509ExtensionCollection = new ArrayList();
            x509ExtensionCollection.Add(GenerateX509Extension(abn));
            
            X509Extensions x509Extensions = new X509Extensions(oidCollection, x509ExtensionCollection);            
            DerSet x509ExtensionDerSet = new DerSet(x509Extensions);            
            // The extensions are wrapped in a PKCS#9 extensionRequest attribute.
            // AddRequestAttributes looks for exactly this attribute type when it copies extensions
            // into an issued certificate.
            AttributePkcs x509ExtensionAttributePkcs = new AttributePkcs(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest, x509ExtensionDerSet);
            
            return new DerSet(x509ExtensionAttributePkcs);
        }

        /// <summary>
        /// Once the key and X509 Principle are generated the request can be generated
        /// </summary>
        /// <param name="x509Principle"></param>
        /// <param name="abn"></param>
        /// <param name="password"></param>
        /// <param name="salt"></param>
        /// <returns>CredentialRequestParameters</returns>
        private static CredentialRequestParameters GenerateRequest(X509Name x509Principle, String abn, SecureString password, byte[] salt)
        {            
            AsymmetricCipherKeyPair rsaKeys = GenerateKeys();                                                   
            DerSet attributeDerSet = GenerateDerSet(abn);
            // The request is signed with the new private key, which binds the public key inside it
            // to whoever holds that key.
            Pkcs10CertificationRequest request = new Pkcs10CertificationRequest("SHA1withRSA", x509Principle, rsaKeys.Public, attributeDerSet, rsaKeys.Private);
                                                            
            // Only the password-encrypted form of the private key leaves this method; the salt is
            // returned alongside it so the caller can keep it with the key.
            EncryptedPrivateKeyInfo protectedPrivateKey = SecurePasswordOperations.EncryptPrivateKey(rsaKeys.Private, password, salt);
            return new CredentialRequestParameters(request, new P8(Util.ConvertToP8(protectedPrivateKey)), salt);
        }

        /// <summary>
        /// Generates the Certificate requests and associated private key for an end user
        /// </summary>
        /// <param name="abn"></param>
        /// <param name="personID"></param>
        /// <param name="password"></param>
        /// <param name="salt"></param>
        /// <returns>CredentialRequestParameters</returns>
        public static CredentialRequestParameters GenerateUserRequest(String givenNames, String familyName ,String abn, String personID, SecureString password, byte[] salt)
        { 
            X509Name x509Principle = GenerateX509Principle(abn, givenNames, familyName ,personID);            
            // The abn goes into the request twice: once as the subject O and once as the extension
            // attribute.
            return GenerateRequest(x509Principle, abn, password, salt);
        }
            
        /// <summary>
        /// Generates the Certificate requests and associated private key for a device
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="abn"></param>
        /// <param name="password"></param>
        /// <param name="salt"></param>
        /// <returns>CredentialRequestParameters</returns>
        public static CredentialRequestParameters GenerateDeviceRequest(String deviceName, String abn, SecureString password, byte[] salt)
        {
            X509Name x509Principle = GenerateX509Principle(abn, deviceName);
            return GenerateRequest(x509Principle, abn, password, salt);
        }
        #endregion

        #region Crypto Operations for CMS signing
        private static AsymmetricKeyParameter GetKey(EncryptedPrivateKeyInfo currentProtectedPrivateKey, SecureString password)
        {            
            return SecurePasswordOperations.DecryptPrivateKey(currentProtectedPrivateKey, password);
        }

        /// <summary>
        /// Returns the Org.BouncyCastle.X509.X509Certificate of the first cert in the supplied certificate list        
        /// </summary>
        /// <param name="currentCertificates"></param>
        /// <returns></returns>
        public static X509Certificate GetPrincipleCert(X509Certificate2Collection currentCertificates)
        {
            X509CertificateParser certParser = new X509CertificateParser();
            // Only index 0 is used, so the signing certificate must come first, and an empty
            // collection makes the indexer throw.
            return certParser.ReadCertificate(currentCertificates[0].GetRawCertData());
        }

        private static IX509Store GetX509Store(X509Certificate2Collection currentCertificates)
        {
            // Each .NET certificate is re-read from its raw DER into a BouncyCastle certificate so
            // the CMS generator can embed the whole chain.
            IList bouncyCertList   = new ArrayList();
            foreach (X509Certificate2 cert in currentCertificates)
            {
                X509CertificateParser certParser    = new X509CertificateParser();
                X509Certificate       bouncyCert    = certParser.ReadCertificate(cert.GetRawCertData());
                bouncyCertList.Add(bouncyCert);
            }
            X509CollectionStoreParameters x509CollectionStoreParameters = new X509CollectionStoreParameters(bouncyCertList);
            return X509StoreFactory.Create("Certificate/Collection", x509CollectionStoreParameters);
        }

        /// <summary>
        /// Generates the base64 CMS signed request
        /// </summary>
        /// <param name="credentialRequest"></param>
        /// <param name="currentCertificates"></param>
        /// <param name="currentpotectedPrivateKey"></param>
        /// <param name="password"></param>
        /// <returns>byte[]</returns>
        public static byte[] GenerateCmsb64Request(CredentialRequestParameters credentialRequest, X509Certificate2Collection currentCertificates, EncryptedPrivateKeyInfo currentProtectedPrivateKey, SecureString password)        
        {
            X509Certificate principleCert = GetPrincipleCert(currentCertificates);
            IX509Store x509Store = GetX509Store(currentCertificates);
            AsymmetricKeyParameter key = GetKey(currentProtectedPrivateKey, password);    
            // The signed content is the DER encoding of the PKCS#10 request.
            CmsProcessable cmsRequest            = new CmsProcessableByteArray(credentialRequest.Pkcs10CertRequest.GetDerEncoded());

            CmsSignedDataGenerator signedDataGenerator = new CmsSignedDataGenerator();
            // The decrypted key must belong to the first certificate, or the signature will not
            // verify against the certificate embedded as the signer.
            signedDataGenerator.AddSigner(key, principleCert, CmsSignedDataGenerator.DigestSha1);
            signedDataGenerator.AddCertificates(x509Store);
            // Passing true encapsulates the request inside the SignedData. ConstructCertGenerator
            // depends on this, because it reads the request back from SignedContent.
            CmsSignedData           signedData         = signedDataGenerator.Generate(cmsRequest, true);
            // Returns the base64 text as ASCII bytes, not as a string.
            return Base64.Encode(signedData.GetEncoded());
        }
        #endregion

        #region Soft CA Test Operations
        
        /// <summary>
        /// Loads the test CA keystore
        /// </summary>
        /// <returns></returns>
        private static Pkcs12Store GetCAStore()
        {
            // LoadP12 takes a SecureString, so the characters are copied in one at a time.
            System.Security.SecureString secPassword = new System.Security.SecureString();
            string password = "<CA_KEYSTORE_PASSWORD>";

            for (int i = 0; i < password.Length; i++)
            {
                char chr = password[i];
                secPassword.AppendChar(chr);
            }

            Pkcs12Store caStore = null;                     
            // The keystore is opened from the current working directory by relative name;
            // FileMode.Open throws if the file is absent. Each call reads the file again.
            using (FileStream caStream = new FileStream("ica.p12", FileMode.Open))
            {
                caStore = SecurePasswordOperations.LoadP12(caStream, secPassword);       
                caStream.Close();
            }
            return caStore;
        }        

        private static Asn1EncodableVector GetCertPolicies()
        {
            PolicyQualifierInfo cPSPolicy = new PolicyQualifierInfo("http://uri.tobedecided.example.com");
            // A null notice reference means the user notice carries only this explicit text.
            UserNotice userNotice       = new UserNotice(null, "This certificate may only be used for the purpose permitted in the applicable Certificate Policy. Limited liability applies - refer to the Certificate Policy.");
            PolicyQualifierInfo userNoticePolicy                        = new PolicyQualifierInfo(PolicyQualifierID.IdQtUnotice, userNotice);

            Asn1EncodableVector policyQualifiers = new Asn1EncodableVector();
            policyQualifiers.Add(cPSPolicy);
            policyQualifiers.Add(userNoticePolicy);
            DerSequence seq = new DerSequence(policyQualifiers);
            
            DerObjectIdentifier policyID = new DerObjectIdentifier("1.2.36.1.3001.1.1.7.1");
            // Issued certificates get one policy under this fixed OID, carrying two qualifiers: a
            // CPS location and a user notice.
            Asn1EncodableVector certPolicies = new Asn1EncodableVector();
            certPolicies.Add(new PolicyInformation(policyID, seq));
            return certPolicies;
        }

        private static void AddRequestAttributes(X509V3CertificateGenerator certGen, Pkcs10CertificationRequest request)
        {            
            Asn1Set requestAttributes = request.GetCertificationRequestInfo().Attributes;
            foreach (Asn1Encodable obj in requestAttributes)
            {
                Org.BouncyCastle.Asn1.Cms.Attribute attribute = Org.BouncyCastle.Asn1.Cms.Attribute.GetInstance(obj);
                
                // Attributes of any other type are skipped, and only the first value of an
                // extensionRequest attribute is read.
                if (attribute.AttrType.Equals(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest))
                {
                    X509Extensions extensions = X509Extensions.GetInstance(attribute.AttrValues[0]);
                    foreach (DerObjectIdentifier oid in extensions.ExtensionOids)
                    {                        
                        X509Extension x509Ext = extensions.GetExtension(oid);
                        // Each requested extension is copied with its original criticality, so the
                        // abn extension from GenerateDerSet ends up in the issued certificate. The
                        // generator rejects a second extension with the same OID as one already
                        // added.
                        certGen.AddExtension(oid, x509Ext.IsCritical, x509Ext.Value.GetOctets());
                    }
                }
            }
        }

        private static X509Certificate ConstructCertGenerator(X509V3CertificateGenerator certGen, byte[] cmsb64)
        {            
            // The certificates embedded by GenerateCmsb64Request are read back here, and
            // GetMatches(null) returns all of them.
            CmsSignedData signedData             = new CmsSignedData(Base64.Decode(cmsb64));
            ArrayList certificates               = (ArrayList)signedData.GetCertificates("Collection").GetMatches(null);
            X509Certificate cert                 = certificates[0] as X509Certificate;
            // This reads the encapsulated PKCS#10 request; a CMS blob without encapsulated content
            // gives no request to read.
            Pkcs10CertificationRequest request   = new Pkcs10CertificationRequest(signedData.SignedContent.GetContent() as byte[]);
            SecureRandom rand                    = new SecureRandom();

            // Reset clears anything left in the generator, so the same instance can be filled
            // again.
            certGen.Reset();

            Int32 serialisedLong = -1;
            // NextInt can return negative values, so it is drawn again until it is not: -7 leads
            // to another draw, and 4242 becomes serial 4242. Zero can be accepted, and the largest
            // serial is 2^31-1.
            while (serialisedLong < 0)
            {
                serialisedLong = rand.NextInt();
            }
            certGen.SetSerialNumber(BigInteger.ValueOf(serialisedLong));
            // The issuer name is copied from the first certificate in the CMS blob, not from the
            // CA certificate in the keystore.
            certGen.SetIssuerDN(cert.IssuerDN);            
            certGen.SetSubjectDN(request.GetCertificationRequestInfo().Subject);
            certGen.SetNotBefore(DateTime.UtcNow);
            // The validity window runs from the current UTC time to exactly two years later.
            certGen.SetNotAfter(DateTime.UtcNow.AddYears(2));
            certGen.SetPublicKey(request.GetPublicKey());
            certGen.SetSignatureAlgorithm("SHA1WithRSA");
            // Critical key usage that allows only digital signatures and non-repudiation.
            certGen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));            
            certGen.AddExtension(X509Extensions.CertificatePolicies, false, new DerSequence(GetCertPolicies()));            
            certGen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(request.GetPublicKey()));
            // The authority key identifier comes from the CA certificate under the fixed alias,
            // which loads the keystore file again.
            certGen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, new AuthorityKeyIdentifierStructure(GetCAStore().GetCertificate("SkipCA Proto ICA Key").Certificate));
            // Critical basic constraints with cA false, so the issued certificate cannot act as a
            // CA.
            certGen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
            // Requested extensions are added after the fixed ones.
            AddRequestAttributes(certGen, request);
            // Returns the first certificate taken from the CMS blob; the certificate being built
            // exists only in certGen until Generate runs.
            return cert;
        }

        /// <summary>
        /// reads a cert into an Asn1Encodable for the sake of inserting into a DerSet
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        private static Asn1Encodable GetVectorArgFromCert(X509Certificate cert)
        {            
            // The certificate's DER is parsed back into an Asn1Object so it can be placed in an
            // ASN.1 vector.
            Asn1StreamParser parser  = new Asn1StreamParser(cert.GetEncoded());
            return parser.ReadObject().ToAsn1Object();
        }

        /// <summary>
        /// load the end entity + ancestor certs up with all the attributes necessary to turn it into a P7C
        /// </summary>
        /// <param name="userCert"></param>
        /// <param name="caEntries"></param>
        /// <returns></returns>
        private static DerSet LoadCerts(X509Certificate userCert, X509CertificateEntry[] caEntries)
        {
            Asn1EncodableVector asn1Certs                   = new Asn1EncodableVector();

            // The new certificate is added first and the CA chain follows, but DER set encoding
            // sorts members by their encoding, so the output order can differ from this insertion
            // order.
            asn1Certs.Add(GetVectorArgFromCert(userCert));

            foreach (X509CertificateEntry caEntry in caEntries)
            {
                asn1Certs.Add(GetVectorArgFromCert(caEntry.Certificate));
            }
            return new DerSet(asn1Certs);
        }

        /// <summary>
        /// mimics the CA process by signing the clients cms request and generating a p7c
        /// </summary>
        /// <param name="cmsb64"></param>
        /// <returns></returns>
        public static byte[] GenerateP7cb64(byte[] cmsb64)
        {            
            X509V3CertificateGenerator certGen = new X509V3CertificateGenerator();            
            X509Certificate userCert           = ConstructCertGenerator(certGen, cmsb64);
            
            Pkcs12Store caStore                = GetCAStore();
            AsymmetricKeyEntry keyEntry        = caStore.GetKey("SkipCA Proto ICA Key");
            AsymmetricKeyParameter key         = keyEntry.Key;

            // The certificate is signed with the CA private key taken from the keystore.
            X509Certificate issuingCert = certGen.Generate(key);
            // Both checks throw on failure, so no bundle is returned unless the certificate is
            // within its validity at this moment and its signature verifies against the CA
            // certificate.
            issuingCert.CheckValidity(DateTime.UtcNow);
            issuingCert.Verify(caStore.GetCertificate("SkipCA Proto ICA Key").Certificate.GetPublicKey());
            
            DerSet certs = LoadCerts(issuingCert, caStore.GetCertificateChain("SkipCA Proto ICA Key"));
            // The content is of type data with no payload, and the SignedData below has empty
            // digest-algorithm and signer sets and no CRLs, so it only carries certificates.
            Org.BouncyCastle.Asn1.Cms.ContentInfo data = new Org.BouncyCastle.Asn1.Cms.ContentInfo(PkcsObjectIdentifiers.Data, null);
            Org.BouncyCastle.Asn1.Cms.SignedData sd = new Org.BouncyCastle.Asn1.Cms.SignedData(
                new DerSet(),
                data,
                certs,
                null,
                new DerSet());
                        
            // Wrapped as a signedData ContentInfo, DER-encoded, then base64-encoded to ASCII
            // bytes. CredentialRequestResponseData decodes this same base64 form from its p7cB64
            // element.
            Org.BouncyCastle.Asn1.Cms.ContentInfo contentInfo = new Org.BouncyCastle.Asn1.Cms.ContentInfo(PkcsObjectIdentifiers.SignedData, sd);            
            return Base64.Encode(contentInfo.GetDerEncoded());
        }
        #endregion
    }
}
