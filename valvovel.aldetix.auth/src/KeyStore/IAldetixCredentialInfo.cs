using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Credential type: User or Device.
    /// </summary>
    public enum CredentialType
    {
        /// <summary>
        /// User credential type.
        /// </summary>
        UserCredential,
        /// <summary>
        /// Device credential type.
        /// </summary>
        DeviceCredential
    }

    /// <summary>
    /// Base ALDETIX credential info datastructure.
    /// </summary>
    internal interface IAldetixCredentialInfo
    {
        /// <summary>
        /// Alias.
        /// </summary>
        string Alias { get; }
        /// <summary>
        /// OrganisationAbn.
        /// </summary>
        string OrganisationAbn { get; }
    }

    /// <summary>
    /// Device credential info datastructure.
    /// </summary>
    internal interface IAldetixCredentialInfoDevice : IAldetixCredentialInfo
    {
        /// <summary>
        /// DeviceName
        /// </summary>
        string DeviceName { get; }
    }
    
    /// <summary>
    /// User credential info datastructure.
    /// </summary>
    internal interface IAldetixCredentialInfoUser : IAldetixCredentialInfo
    {
        /// <summary>
        /// Given names.
        /// </summary>
        string GivenNames { get; }
        /// <summary>
        /// Family name.
        /// </summary>
        string FamilyName { get; }
        /// <summary>
        /// Person Id/Pin.
        /// </summary>
        string PersonID { get; }
    }
}
