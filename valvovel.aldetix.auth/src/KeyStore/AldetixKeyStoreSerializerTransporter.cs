using System;
using System.IO;

using valvovel.aldetix.auth.KeyStore.Exceptions;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Internal abstract to provide access to transport methods for ALDETIX keystore.
    /// </summary>
    internal abstract class AldetixKeyStoreSerializerTransporter
    {
        /// <summary>
        /// Name of transport file
        /// </summary>
        protected abstract string Name { get; }

        /// <summary>
        /// Test if transport file exists
        /// </summary>
        protected abstract bool Exists { get; }

        /// <summary>
        /// Last modified data of transport file in UTC
        /// </summary>
        protected abstract DateTime LastWriteTimeUtc { get; }

        /// <summary>
        /// Read keystore from transport file
        /// </summary>
        /// <returns>Keystore data</returns>
        protected abstract byte[] Read();

        /// <summary>
        /// Write keystore to transport file
        /// </summary>
        /// <param name="data">Keystore data</param>
        protected abstract void Write(byte[] data);

        /// <summary>
        /// Write backup keystore to transport file
        /// </summary>
        /// <param name="data">Keystore data</param>
        protected abstract void WriteBackup(byte[] data);

        /// <summary>
        /// Attempt to get lock, wait configured time for lock to be freed
        /// </summary>
        /// <param name="timeoutSeconds">Seconds to wait for lock to be free</param>
        protected abstract void LockWait(int timeoutSeconds);

        /// <summary>
        /// Attempt to get lock
        /// </summary>
        /// <returns>Has lock been acquire</returns>
        protected abstract bool LockAcquire();

        /// <summary>
        /// Release lock
        /// </summary>
        protected abstract void LockRelease();

        /// <summary>
        /// The store must implement ISerializableStoreExt. Otherwise the "as" cast leaves this
        /// null, and the timestamp and lock members fail on use.
        /// </summary>
        private readonly ISerializableStoreExt _store;
        protected ISerializableStore Store { get { return _store; } }

        /// <summary>
        /// Private, so every subclass has to supply a store.
        /// </summary>
        private AldetixKeyStoreSerializerTransporter()
        {
        }

        protected AldetixKeyStoreSerializerTransporter(ISerializableStore store)
        {
            _store = store as ISerializableStoreExt;
        }

        /// <summary>
        /// Set the timestamp and timestamp validity of the store to match the transport file
        /// </summary>
        private void SetTimestamp()
        {
            // Every read and every successful write resets validity, so the store treats its own
            // latest view as current.
            _store.IsKeyStoreValid = true;

            if (Exists)
            {
                _store.LastWriteTimeUtc = LastWriteTimeUtc;
            }
            else
            {
                // With no file, MinValue makes any file that later appears newer, which blocks the
                // next write.
                _store.LastWriteTimeUtc = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Check that the timestamp and the timestamps of the transport file are the same.
        /// </summary>
        /// <remarks>
        /// Rather than calling File.GetLastWriteTimeUtc we go to a Last Write value we
        /// recorded the last time we read or wrote to the Keystore.
        /// The reasoning behind this is that if there are two processes using the same keystore,  
        /// When we read the keystore and then do a restore while the other process has changed the 
        /// keystore after we read it. The LastWrittenTimeUtc we record therefore gets set at
        /// the time when the keystore thinks is valid.   By using the value at this time to determine 
        /// whether the keystore is valid, we capture every change, not just those before the keystore
        /// was last saved on disk.  In this way we don't miss updates from other processes.
        /// </remarks>
        private bool IsTimestampValid()
        {
            //See comment in remarks
            if (Exists && _store.LastWriteTimeUtc < LastWriteTimeUtc)
            {
                // Once false, this stays false until the next read or successful write, even if
                // timestamps later match.
                _store.IsKeyStoreValid = false;
            }

            return _store.IsKeyStoreValid;
        }

        /// <summary>
        /// Get the lock to the keystore transport if necessary
        /// </summary>
        /// <returns></returns>
        public bool LockOn()
        {
            // The loop runs retries + 1 times. With 0 retries, there is one wait and one attempt.
            int retries = _store.Config.Current.AldetixSerializer.Transporter.lockRetryCount;
            int timeout = _store.Config.Current.AldetixSerializer.Transporter.lockTimeoutSeconds;

            for (int i = 0; i <= retries; i ++)
            {
                LockWait(timeout);

                if (LockAcquire())
                {
                    return true;
                }
                
                // After a failed attempt, it yields and waits again. E.g. retries 2 gives up to 3
                // attempts and up to 6 LockWait calls.
                if (retries != 0)
                {
                    //yield then wait
                    System.Threading.Thread.Sleep(0);
                    LockWait(timeout);
                }
            }
            return false;
        }

        /// <summary>
        /// Release the lock for the keystore transport
        /// </summary>
        public void LockOff()
        {
            LockRelease();
        }

        /// <summary>
        /// Read the keystore
        /// </summary>
        /// <returns></returns>
        public byte[] ReadStore()
        {
            // Called before the existence check, so a missing file records MinValue and the first
            // write is allowed.
            SetTimestamp();

            if (!Exists)
            {
                return null;
            }

            try
            {
                return Read();
            }
            catch (Exception e)
            {
                // Read failures are wrapped with the transport name as the message.
                throw new KeyStoreLoadException(Name, e);
            }
        }

        /// <summary>
        /// Write the keystore.  Note the final LastWriteTimeUtc is saved to determine
        /// whether the keystore is valid to determine whether we can overwrite.
        /// </summary>
        /// <param name="data">Data to be stored in transport</param>
        public void WriteStore(byte[] data)
        {
            // Outside the try block, so this exception reaches the caller unwrapped.
            if (!IsTimestampValid())
            {
                throw new KeyStoreInvalidException(string.Format("Cannot write to the keystore {0} as it has been updated by another process since last read.", Name));
            }

            try
            {
                Write(data);
                // The timestamp is updated only after the write succeeds. If Write throws, the old
                // timestamp stays and the error is wrapped.
                SetTimestamp();
            }
            catch (Exception e)
            {
                throw new KeyStoreLoadException(Name, e);
            }
        }

        /// <summary>
        /// Write a backup of the keystore no checks are made to see if the keystore we are writing is a more
        /// recent version than what we are writing in the backup.
        /// </summary>
        /// <param name="data"></param>
        public void WriteBackupStore(byte[] data)
        {
            try
            {
                // No timestamp check or update is made, so backups never change the store's
                // validity.
                WriteBackup(data);
            }
            catch (Exception e)
            {
                throw new KeyStoreLoadException(Name, e);
            }
        }
    }
}
