namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Occurrence bounds of particles.
	/// </summary>
	public struct Particle_Fields
	{
		/// <summary>maxOccurs="unbounded".</summary>
		public const int MAX_OCCURS_UNBOUNDED = -1;
	}

	/// <summary>
	/// Values of the namespace and processContents attributes of xs:any.
	/// </summary>
	public struct Any_Fields
	{
		public static readonly string NAMESPACE_ANY = "##any";
		public static readonly string NAMESPACE_OTHER = "##other";
		public static readonly string NAMESPACE_LOCAL = "##local";
		public static readonly string NAMESPACE_TARGET_NAMESPACE = "##targetNamespace";
		public static readonly string PROCESS_CONTENTS_STRICT = "strict";
		public static readonly string PROCESS_CONTENTS_LAX = "lax";
		public static readonly string PROCESS_CONTENTS_SKIP = "skip";
	}

	/// <summary>
	/// Values of the namespace and processContents attributes of xs:anyAttribute.
	/// </summary>
	public struct AnyAttr_Fields
	{
		public static readonly string NAMESPACE_ANY = Any_Fields.NAMESPACE_ANY;
		public static readonly string NAMESPACE_OTHER = Any_Fields.NAMESPACE_OTHER;
		public static readonly string NAMESPACE_LOCAL = Any_Fields.NAMESPACE_LOCAL;
		public static readonly string NAMESPACE_TARGET_NAMESPACE = Any_Fields.NAMESPACE_TARGET_NAMESPACE;
		public static readonly string PROCESS_CONTENTS_STRICT = Any_Fields.PROCESS_CONTENTS_STRICT;
		public static readonly string PROCESS_CONTENTS_LAX = Any_Fields.PROCESS_CONTENTS_LAX;
		public static readonly string PROCESS_CONTENTS_SKIP = Any_Fields.PROCESS_CONTENTS_SKIP;
	}

	/// <summary>
	/// Values of the use attribute of attribute declarations.
	/// </summary>
	public struct AttrDecl_Fields
	{
		public static readonly string USE_OPTIONAL = "optional";
		public static readonly string USE_PROHIBITED = "prohibited";
		public static readonly string USE_REQUIRED = "required";
	}
}
