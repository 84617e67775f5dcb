namespace ValvoVel.Dradatix.Xbrl.Metadata {
	/// <summary>
	/// DRADATIXReference represents references as described in the DRADATIX element, a document that references this particular information. It provides the namespace URI, local name and value of the reference.
	/// </summary>
	public interface DRADATIXReference {
		/// <summary>
		/// Namespace URI and local name identify the reference part; Value holds its text.
		/// </summary>
		string LocalName {
			get;
		}
		string NamespaceURI {
			get;
		}
		string Value {
			get;
		}
	}
}
