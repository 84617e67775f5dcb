namespace AccountingProject
{
    /// <summary>
    /// A company file kept online, as listed for download: its key (folder/file name), size, last
    /// change and owner, and whether it is checked in or checked out for writing.
    /// </summary>
    public class AmazonObject
    {
        public string Key { get; set; }
        public long Size { get; set; }
        public string LastModified { get; set; }
        public string OwnerName { get; set; }
        public string Status { get; set; }
    }
}
