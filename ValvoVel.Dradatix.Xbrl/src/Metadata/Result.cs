namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// Represents a New Result for Document Production
	/// </summary>
	public interface Result
	{
		/// <summary>
		/// SystemId names the location where the produced instance is written.
		/// </summary>
		string SystemId {get; set;}
	}
}
