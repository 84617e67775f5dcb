using System;
namespace AccountingProject
{
	/// <summary>
	/// Sync record schema
	/// </summary>
	public class SyncRecord
	{
		/// <summary>
		/// Time of sync
		/// </summary>
		public DateTime SY_TIMESTAMP { get; set; }
		/// <summary>
		/// Object name
		/// </summary>
		public string SY_RECORDTYPE { get; set; }
		/// <summary>
		/// Object action
		/// </summary>
		public string SY_ACTION { get; set; }
		/// <summary>
		/// Record unique ID
		/// </summary>
		public int SY_RECORDID { get; set; }
		/// <summary>
		/// Serialized object data
		/// </summary>
		public string SY_RECORDDATA { get; set; }
		/// <summary>
		/// Whether this record was synced to other instances
		/// </summary>
		public Boolean Synched { get; set; }
    }
}
