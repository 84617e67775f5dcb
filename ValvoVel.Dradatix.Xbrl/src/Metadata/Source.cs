namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// Represents a Source for Document Validation and Consumption
	/// </summary>
	public interface Source
	{
		/// <summary>
		/// SystemId names the location where the instance is read from.
		/// </summary>
		string SystemId {get; set;}
	}
}
