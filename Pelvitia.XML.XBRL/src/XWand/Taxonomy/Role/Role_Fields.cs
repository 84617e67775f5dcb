/*
 * Builds the strings that role and arcrole types list in their usedOn, each the linkbase namespace
 * tag joined directly to an element's local name, plus the three cyclesAllowed values.
 * AbstractRoleTypeImpl.hasUsedOn matches usedOn values against such strings by exact text, and
 * ArcroleTypeImpl's built-in table and CyclesAllowed setter read the constants in
 * ArcroleType_Fields.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	using Pelvitia.XML.XBRL.XWand.Helper;

	/// <summary>
	/// The expanded names ("{namespace}local") a role type can be used on.
	/// </summary>
	public struct RoleType_Fields
	{
		/// <summary>
		/// Concatenation adds no separator, so the tag itself carries the whole "{namespace}"
		/// prefix of each name.
		/// </summary>
		private const string LB = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG;
		public static readonly string USED_ON_PRESENTATION_LINK = LB + XBRLWords_Fields.W_PRESENTATIONLINK;
		public static readonly string USED_ON_CALCULATION_LINK = LB + XBRLWords_Fields.W_CALCULATIONLINK;
		public static readonly string USED_ON_DEFINITION_LINK = LB + XBRLWords_Fields.W_DEFINITIONLINK;
		public static readonly string USED_ON_LABEL_LINK = LB + XBRLWords_Fields.W_LABELLINK;
		public static readonly string USED_ON_REFERENCE_LINK = LB + XBRLWords_Fields.W_REFERENCELINK;
		public static readonly string USED_ON_FOOTNOTE_LINK = LB + XBRLWords_Fields.W_FOOTNOTELINK;
		public static readonly string USED_ON_LABEL = LB + XBRLWords_Fields.W_LABEL;
		public static readonly string USED_ON_REFERENCE = LB + XBRLWords_Fields.W_REFERENCE;
		public static readonly string USED_ON_FOOTNOTE = LB + XBRLWords_Fields.W_FOOTNOTE;
		public static readonly string USED_ON_LOC = LB + XBRLWords_Fields.W_LOC;
		public static readonly string USED_ON_LINKBASE_REF = LB + XBRLWords_Fields.W_LINKBASEREF;
		public static readonly string USED_ON_SCHEMA_REF = LB + XBRLWords_Fields.W_SCHEMAREF;
		public static readonly string USED_ON_ROLE_REF = LB + XBRLWords_Fields.W_ROLEREF;
		public static readonly string USED_ON_ARCROLE_REF = LB + XBRLWords_Fields.W_ARCROLEREF;
	}

	/// <summary>
	/// Values of cyclesAllowed and the expanded names an arcrole type can be used on.
	/// </summary>
	public struct ArcroleType_Fields
	{
		private const string LB = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG;
		/// <summary>
		/// The CyclesAllowed setter accepts only these three strings or null, compared
		/// case-sensitively with Equals; any other value throws error 4133.
		/// </summary>
		public static readonly string CYCLES_ALLOWED_ANY = "any";
		public static readonly string CYCLES_ALLOWED_UNDIRECTED = "undirected";
		public static readonly string CYCLES_ALLOWED_NONE = "none";
		public static readonly string USED_ON_PRESENTATION_ARC = LB + XBRLWords_Fields.W_PRESENTATIONARC;
		public static readonly string USED_ON_CALCULATION_ARC = LB + XBRLWords_Fields.W_CALCULATIONARC;
		/// <summary>
		/// Four built-in arcrole types (general-special, essence-alias, similar-tuples,
		/// requires-element) are used on this arc in ArcroleTypeImpl's static table.
		/// </summary>
		public static readonly string USED_ON_DEFINITION_ARC = LB + XBRLWords_Fields.W_DEFINITIONARC;
		public static readonly string USED_ON_LABEL_ARC = LB + XBRLWords_Fields.W_LABELARC;
		public static readonly string USED_ON_REFERENCE_ARC = LB + XBRLWords_Fields.W_REFERENCEARC;
		public static readonly string USED_ON_FOOTNOTE_ARC = LB + XBRLWords_Fields.W_FOOTNOTEARC;
	}
}
