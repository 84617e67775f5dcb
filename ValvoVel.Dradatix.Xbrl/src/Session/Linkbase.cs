namespace ValvoVel.Dradatix.Xbrl.Session
{
	/// <summary>
	/// <para>Linkbase allows control over the processing, or not, of linkbases for an instance, and is part of the input to the DRADATIXDocumentFactory</para>
	/// <para>One of following values:
	/// </para>
	/// <ul>
	/// <li>PRESENTATION</li>
	/// <li>DEFINITION</li>
	/// <li>LABEL</li>
	/// <li>CALCULATION</li>
	/// <li>REFERENCE</li>
	/// <li>FOOTNOTE</li></ul>
	/// </summary>
	public enum Linkbase
	{	
		/// <summary>
		/// LinkbaseInfo uses these values as keys to turn processing of each linkbase kind on or
		/// off.
		/// </summary>
		PRESENTATION,
		DEFINITION,
		LABEL,
		CALCULATION,
		REFERENCE,
		FOOTNOTE
	}
}
