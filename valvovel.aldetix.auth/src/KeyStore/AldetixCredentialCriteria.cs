namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Criteria for choosing credentials from the keystore.
    /// </summary>
    internal static class AldetixCredentialCriteria
    {
        /// <summary>True for a credential that is to be chosen.</summary>
        public delegate bool GetCredentialCriteria(AldetixCredentialImpl aldetixCredential);

        /// <summary>Every credential not marked deleted.</summary>
        public static bool All(AldetixCredentialImpl aldetixCredential)
        {
            return !aldetixCredential.IsDeleted;
        }

        /// <summary>Every credential, those marked deleted too.</summary>
        public static bool AllIncludeDeleted(AldetixCredentialImpl aldetixCredential)
        {
            return true;
        }
    }
}
