/*
 * Pairs two P8 keys, an original and a current one. The one-argument constructor uses the same key
 * for both, and Save copies current over original. Current has no setter, so it keeps its
 * constructor value.
 */
namespace valvovel.aldetix.auth.CryptoOps
{
    class ProtectedPrivateKeySet
    {
        private P8 _original;
        private P8 _current;


        public ProtectedPrivateKeySet(P8 original, P8 current)
        {
            _original   = original;
            _current    = current;
        }

        public ProtectedPrivateKeySet(P8 original) : this(original, original)
        {            
        }

        public P8 Original
        {
            get
            {
                return _original;
            }
        }

        public P8 Current
        {
            get
            {
                return _current;
            }
        }

        public void Save()
        {
            _original   = _current;
        }
    }
}
