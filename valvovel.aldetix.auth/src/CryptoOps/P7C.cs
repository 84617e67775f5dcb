/*
 * Holds raw certificate-bundle bytes and returns them unchanged, or converts them to a certificate
 * collection through Util afresh on each CertificateCollection read.
 */
using System.Security.Cryptography.X509Certificates;

namespace valvovel.aldetix.auth.CryptoOps
{
    class P7C
    {
        private byte[] _p7c;

        public P7C(byte[] p7c)
        {
            _p7c = p7c;
        }

        public byte[] ByteArray
        {
            get
            {
                return _p7c;
            }
        }

        public X509Certificate2Collection CertificateCollection
        {
            get
            {
                return Util.ConvertFromP7C(_p7c);
            }
        }
    }
}
