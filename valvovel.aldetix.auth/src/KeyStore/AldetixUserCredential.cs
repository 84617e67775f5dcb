using System.Security.Cryptography.X509Certificates;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary> Represents an ALDETIX authentication credentials of the user type.
    /// Provides access to public data for this authentication credential.</summary>
    public class AldetixUserCredential : AldetixCredential
    {
        private string _givenNames;
        private string _familyName;
        private string _personID;

        #region constructors

        /// <summary> Public constructor for a UserCredential object from an AldetixUserStore keystore object.
        /// A new AldetixStoreUserCredential object is created that is a readonly view into the required fields within the credential.
        /// The "extended" attribute "alias" is used to identify the required credentials within the UserAldetixStore base class.
        /// While the use of the "extended keyword also recognises that the base class will be MORE generic than the keystore}</summary>
        internal AldetixUserCredential(AldetixCredentialImplUser aldetixCredential)
            : base(aldetixCredential)
        {
            // Values are copied in when the object is built, so this view does not follow later
            // changes to the credential.
            _givenNames = aldetixCredential.GivenNames;
            _familyName = aldetixCredential.FamilyName;
            _personID = aldetixCredential.PersonID;
        }

        #endregion constructors

        #region public properties

        /// <summary>Given names.</summary>
        public string GivenNames
        {
            get { return _givenNames; }
        }

        /// <summary>Family name.</summary>
        public string FamilyName
        {
            get { return _familyName; }
        }

        /// <summary>Person identifier.</summary>
        public string PersonID
        {
            get { return _personID; }
        }

        #endregion public properties

        #region public methods

        /// <summary>Text version of the key properties.</summary>
        public override string ToString()
        {
            // The base string is expected to end with its own separator, so fields follow straight
            // on.
            return base.ToString() +
                "GivenNames=" + GivenNames + Seperator +
                "FamilyName=" + FamilyName + Seperator +
                "PersonId=" + PersonID + Seperator;
        }

        #endregion public methods
    }
}
