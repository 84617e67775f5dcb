using System;

using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary>
	/// Implementation class for the XBRLEntity.
	/// </summary>
	[Serializable]
	public sealed class XBRLEntityImpl : XBRLEntity
	{
		/// <summary>
		/// Gets and sets the identifier.
		/// </summary>
		public String Identifier
		{
			get { return identifier;}
			// Null is stored as an empty string, so Identifier never returns null.
			set { identifier=value==null ? EMPTY : value; }
		}

		/// <summary>
		/// Gets and sets the scheme.
		/// </summary>
		/// <exception cref="XBRLDataException">値がxs:AnyURIの型定義に従っていない場合</exception>
		public String Scheme
		{
			get { return scheme;}
			set
			{
				int type=29;
				// The value is validated before null is mapped to the empty string, so a rejected
				// value leaves the scheme unchanged.
				XMLSchemaValidator.validateTypeDefinition(type,value,false);
				scheme=value==null ? EMPTY : value;
			}
		}

		/// <summary>
		/// Gets and sets the segment.
		/// </summary>
		public Segment Segment { get { return segment;} set { segment=value;}}

		/// <summary>
		/// Creates an Instance of the Segment.
		/// </summary>
		/// <returns>The created Segment instance.</returns>
		public Segment createSegment()
		{
			return new SegmentImpl();
		}

		/// <summary>
		/// Entity identifier
		/// </summary>
		private String identifier;

		/// <summary>
		/// Scheme for the Entity identifier
		/// </summary>
		private String scheme;

		/// <summary>
		/// Segment
		/// </summary>
		private Segment segment;
		private const string EMPTY="";

		/// <summary>
		/// コンストラクタ
		/// 
		/// Constructor
		/// </summary>
		public XBRLEntityImpl()
		{
			// Identifier and scheme start empty, matching what their setters store for null.
			identifier=EMPTY;
			scheme=EMPTY;
			segment=null;
		}
	}
}
