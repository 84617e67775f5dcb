using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Default transporter: the keystore is a file (the configured keystore location), its backup
    /// the same name with ".bak" added, and its lock a file with ".lock" added that is held open
    /// while the store is read or written.
    /// A preferences file may name this class by its full name (Transporter ntype), so the name stays.
    /// </summary>
    internal class TorlaNoSerializerTransporterFile : AldetixKeyStoreSerializerTransporter
    {
        private FileStream _lock;

        public TorlaNoSerializerTransporterFile(ISerializableStore store) : base(store)
        {
        }

        protected override string Name
        {
            get { return Store.Config.GetKeyStoreLocation().FullName; }
        }

        private string LockName { get { return Name + ".lock"; } }

        protected override bool Exists
        {
            get { return File.Exists(Name); }
        }

        protected override DateTime LastWriteTimeUtc
        {
            get { return File.GetLastWriteTimeUtc(Name); }
        }

        protected override byte[] Read()
        {
            return File.ReadAllBytes(Name);
        }

        protected override void Write(byte[] data)
        {
            File.WriteAllBytes(Name, data);
        }

        protected override void WriteBackup(byte[] data)
        {
            File.WriteAllBytes(Name + ".bak", data);
        }

        /// <summary>Waits up to the timeout while another holds the lock file.</summary>
        protected override void LockWait(int timeoutSeconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (File.Exists(LockName) && watch.Elapsed.TotalSeconds < timeoutSeconds)
            {
                Thread.Sleep(100);
            }
        }

        protected override bool LockAcquire()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Name));
                _lock = new FileStream(LockName, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        protected override void LockRelease()
        {
            if (_lock != null)
            {
                _lock.Dispose();
                _lock = null;
            }
        }
    }
}
