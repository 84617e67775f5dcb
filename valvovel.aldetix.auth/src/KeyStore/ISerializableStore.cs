using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Serializable store interface.
    /// </summary>
    public interface ISerializableStore
    {
        /// <summary>
        /// Config.
        /// </summary>
        AldetixConfig Config { get; }
    }

    /// <summary>
    /// Serializable store interface extended for Keystore.
    /// </summary>
    internal interface ISerializableStoreExt: ISerializableStore
    {
        /// <summary>
        /// Id.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Salt.
        /// </summary>
        byte[] Salt { get; set; }
        /// <summary>
        /// StoreExtensions.
        /// </summary>
        System.Xml.XmlElement StoreExtensions { get; set; }

        /// <summary>
        /// Add new credential to collection.
        /// </summary>
        /// <param name="aldetixCredential">AldetixCredential</param>
        /// <returns>True iff added successfully.</returns>
        bool AddNew(AldetixCredentialImpl aldetixCredential); 

        /// <summary>
        /// Save KeyStore state iff it has been loaded.
        /// </summary>
        /// <returns>True iff save reported success.</returns>
        bool SaveLastLoaded(); 
        
        /// <summary>
        /// Clear collection.
        /// </summary>
        void Clear(); 
        
        /// <summary>
        /// Save XML.
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        Dictionary<string, AldetixCredentialImpl>.ValueCollection SaveCredentials(bool current); 
        
        /// <summary>
        /// Time of last write.
        /// </summary>
        DateTime LastWriteTimeUtc { get; set; }

        /// <summary>
        /// True iff the loaded KeyStore still valid.
        /// </summary>
        bool IsKeyStoreValid { get; set; }
    }
}
