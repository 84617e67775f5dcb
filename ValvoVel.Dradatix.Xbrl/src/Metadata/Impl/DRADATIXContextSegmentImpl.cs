using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using log4net;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Common;
using ValvoVel.Dradatix.Xbrl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
	/// <summary>
	///  This is a DRADATIX implementation class of DRADATIXContextSegment.
	/// </summary>
	internal class DRADATIXContextSegmentImpl : DRADATIXContextSegment
	{
		#region Variables

		/// <summary>
		///  This is the class name.
		/// </summary>
		private static readonly string CLASS_NAME = typeof( DRADATIXContextSegmentImpl ).ToString();

		/// <summary>
		///  The XBRL Dimensions namespace URI
		/// </summary> 
		private const string XBRLDI_NAMESPACE_URI = "http://xbrl.org/2006/xbrldi";

		/// <summary>
		///  The context segment element qualified name
		/// </summary> 
		private const string SEGMENT_ELEMENT_QUALIFIED_NAME = "xbrldi:explicitMember";

		/// <summary>
		///  The local name of the key attribute of the segment XML representation
		/// </summary> 
		private const string DIMENSION_ATTRIBUTE_NAME = "dimension";

		/// <summary>
		///  The start character of a namespace in a namespace qualified name
		/// </summary> 
		private const string NS_START_CHAR = "{";

		/// <summary>
		///  The end character of a namespace in a namespace qualified name
		/// </summary> 
		private const string NS_END_CHAR = "}";

		/// <summary>
		///  The prefix separator character in a prefix qualified name
		/// </summary> 
		private const string PREFIX_SEP_CHAR = ":";

		/// <summary>
		///  This is the Log4Net logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger( typeof( DRADATIXContextSegmentImpl ) );

		/// <summary>
		///  The dimensions/domains of this context segment.
		/// </summary>
		private IList<DRADATIXDimensionDomain> dimensionDomains;

		/// <summary>
		///  The unmodifiable dimensions/domains of this context segment.
		/// </summary>
		private IList<DRADATIXDimensionDomain> unmodifiableDimensionDomains;

		/// <summary>
		///  The XBRL API instance that owns this context segment.
		/// </summary>
		private Pelvitia.XML.XBRL.XWand.Instance.Instance instance;

		/// <summary>
		///  The XBRL API Impl Specific segment instance
		/// </summary>
		private Pelvitia.XML.XBRL.XWand.Instance.Segment segment;

		#endregion

		#region Constructors

		/// <summary>
		///  Constructs a DRADATIX context segment from the given XBRL API context
		///  segment instance.
		/// </summary>
		/// <param name="instance">
		///  The XBRL API instance that owns this context segment
		/// </param>
		/// <param name="contextSegment">
		///  The XBRL API Impl Specific DRADATIX context segment instance
		/// </param>
		internal DRADATIXContextSegmentImpl( Pelvitia.XML.XBRL.XWand.Instance.Instance instance, Pelvitia.XML.XBRL.XWand.Instance.Segment contextSegment )
		{
			string methodName = "DRADATIXContextSegmentImpl";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "instance = " + instance,
				                   "contextSegment = " + contextSegment };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			// The segment is kept as given, so the Segment property returns the API's own fragment
			// rather than one rebuilt from the dimension/domain list.
			this.segment = contextSegment;

			this.instance = instance;

			// Entries are added in document order, one per element child; text, comment and
			// whitespace nodes are skipped.
			this.dimensionDomains = new List<DRADATIXDimensionDomain>();
			XmlDocumentFragment segmentElements = contextSegment.SegmentElements;

			if( segmentElements != null )
			{
				XmlNodeList segmentElementList = segmentElements.ChildNodes;
				for( int i = 0; i < segmentElementList.Count; i++ )
				{
					XmlNode segmentElement = segmentElementList.Item( i );
					if( segmentElement.NodeType == XmlNodeType.Element )
					{
						// Build the domain
						string domain = null;
						string domainNamespaceQualifiedName = null;
						// Only the first child is read, so the domain is that node's value; if the
						// first child is an element rather than text, Value is null and the domain
						// is left null.
						XmlNode domainNode = segmentElement.FirstChild;
						if( domainNode != null )
						{
							domain = domainNode.Value;
							if( domain != null )
							{
								domainNamespaceQualifiedName = getNamespaceQualifiedNameFromPrefixQualifiedName( domain );
							}
						}

						// Build the dimension
						string dimension = null;
						string dimensionNamespaceQualifiedName = null;
						XmlAttributeCollection attributes = segmentElement.Attributes;
						if( attributes != null )
						{
							// The attribute is looked up by the unprefixed name "dimension", so a
							// namespaced attribute with that local name is not matched.
							XmlNode dimensionNode = attributes.GetNamedItem( DIMENSION_ATTRIBUTE_NAME );
							if( dimensionNode != null )
							{
								dimension = dimensionNode.Value;
								dimensionNamespaceQualifiedName = getNamespaceQualifiedNameFromPrefixQualifiedName( dimension );
							}
						}

						// An element with no text and no dimension attribute still adds an entry,
						// with both names left null.
						DRADATIXDimensionDomain dimensionDomain = new DRADATIXDimensionDomainImpl( dimensionNamespaceQualifiedName, domainNamespaceQualifiedName );
						dimensionDomains.Add( dimensionDomain );
					}
				}
			}

			// The read-only wrapper is a view over the same list, so it reflects the list but
			// callers cannot change it through DimensionDomains.
			this.unmodifiableDimensionDomains = new ReadOnlyCollection<DRADATIXDimensionDomain>( this.dimensionDomains );

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName );
			}
		}

		/// <summary>
		///  Constructs a DRADATIX context segment from the given dimensions/domains.
		/// </summary>
		/// <param name="instance">
		///  The XBRL API instance that owns this context segment
		/// </param>
		/// <param name="dimensionDomains">
		///  The dimensions/domains of this context segment
		/// </param>
		internal DRADATIXContextSegmentImpl( Pelvitia.XML.XBRL.XWand.Instance.Instance instance, IList<DRADATIXDimensionDomain> dimensionDomains )
		{
			string methodName = "DRADATIXContextSegmentImpl";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "instance = " + instance, "dimensionDomains = " + dimensionDomains };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			this.instance = instance;

			// The caller's list is copied, so later changes to it do not affect this segment; a
			// null list throws here before any XML is built.
			this.dimensionDomains = new List<DRADATIXDimensionDomain>( dimensionDomains );
			this.unmodifiableDimensionDomains = new ReadOnlyCollection<DRADATIXDimensionDomain>( this.dimensionDomains );

			XmlDocumentFragment segmentElement = null;
			try
			{
				// Any failure while converting names or building elements is reported as a context
				// segment creation error, with the cause attached.
				segmentElement = createSegment( dimensionDomains );
			}
			catch( Exception ex )
			{
				ResourceHandler.ThrowError( logger, CLASS_NAME, methodName, "ERROR_CONTEXT_SEGMENT_CREATE", null, ex );
			}
			// The API segment is created only after the fragment is built, so a conversion failure
			// never leaves a half-filled segment behind.
			this.segment = instance.createSegment();
			try
			{
				// The API may reject the fragment with XBRLDataException; that is reported as an
				// invalid context segment, carrying the fragment.
				this.segment.SegmentElements = segmentElement;
			}
			catch( XBRLDataException xdx )
			{
				ResourceHandler.ThrowError( logger, CLASS_NAME, methodName, "ERROR_INVALID_CONTEXT_SEGMENT", new object[] { segmentElement }, xdx );
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName );
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		///   Gets the XBRL API context segment instance.
		/// </summary>
		///
		/// <returns>
		///  The XBRL API context segment instance
		/// </returns>
		///
		public Pelvitia.XML.XBRL.XWand.Instance.Segment GetContextSegment()
		{
			string methodName = "getContextSegment";

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName );
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, segment );
			}

			return segment;
		}

		/// <summary>
		///   Gets the dimensions and domains for this context segment
		/// </summary>
		///
		/// <returns>
		///  The list of <code>DRADATIXDimensionDomain</code>s
		/// </returns>
		///
		public IList<DRADATIXDimensionDomain> DimensionDomains // readonly
		{
			get
			{
				string methodName = "DimensionDomains(get)";

				if( logger.IsDebugEnabled )
				{
					ResourceHandler.LogEntering( logger, CLASS_NAME, methodName );
				}

				if( logger.IsDebugEnabled )
				{
					ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, unmodifiableDimensionDomains );
				}

				return unmodifiableDimensionDomains;
			}
		}

		/// <summary>
		///   Gets the context segment element represented as an XmlDocumentFragment.
		/// </summary>
		/// 
		/// <returns>
		///  The context segment element represented as an XmlDocumentFragment
		/// </returns>
		///
		public XmlDocumentFragment Segment // readonly
		{
			get
			{
				string methodName = "getSegment(get)";

				if( logger.IsDebugEnabled )
				{
					ResourceHandler.LogEntering( logger, CLASS_NAME, methodName );
				}

				// This reads from the API segment on each call, so it reflects that object's
				// current elements, not a copy taken at construction.
				XmlDocumentFragment segmentElements = segment.SegmentElements;

				if( logger.IsDebugEnabled )
				{
					ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, segmentElements );
				}

				return segmentElements;
			}
		}

		/// <summary>
		///  Returns the owner instance of this context.
		/// </summary>
		///
		/// <returns>The owner instance</returns>
		///
		public Pelvitia.XML.XBRL.XWand.Instance.Instance GetOwnerInstance()
		{
			string methodName = "getOwnerInstance";

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName );
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, instance );
			}

			return instance;
		}

		/// <summary>
		///  Gets the string rep of this object
		/// </summary>
		///
		/// <returns>
		///  The string representation of this context segment 
		/// </returns>
		///
		public override string ToString()
		{
			string methodName = "ToString";

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName );
			}

			string str = Util.ListToString<DRADATIXDimensionDomain>( dimensionDomains );

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, str );
			}

			return str;
		}

		#endregion

		#region Private Methods

		/// <summary>
		///   Convert namespace qualified name to prefix qualified name.
		/// </summary>
		/// <param name="namespaceQualifiedName">
		///   The namespace qualified name
		/// </param>
		/// <returns>
		///  The prefix qualified name
		/// </returns>
		private string getPrefixQualifiedNameFromNamespaceQualifiedName( string namespaceQualifiedName )
		{
			string methodName = "getPrefixQualifiedNameFromNamespaceQualifiedName";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "namespaceQualifiedName = " + namespaceQualifiedName };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			string str;
			// A name without a leading "{" is returned unchanged, for example "pfx:Local" stays
			// "pfx:Local".
			if( !namespaceQualifiedName.StartsWith( NS_START_CHAR ) )
			{
				str = namespaceQualifiedName;
			}
			else
			{
				int i = namespaceQualifiedName.IndexOf( NS_END_CHAR );
				string namespaceUri = namespaceQualifiedName.Substring( 1, i - 1 );
				string localName = namespaceQualifiedName.Substring( i + 1 );
				// The prefix comes from the taxonomy's element declaration, so the name must be
				// declared in the taxonomy set of the owning instance or the lookup fails.
				str = instance.TaxonomySet.getElementDecl( namespaceUri, localName ).Prefix + PREFIX_SEP_CHAR + localName;
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, str );
			}

			return str;
		}

		/// <summary>
		///   Convert prefix qualified name to namespace qualified name.
		/// </summary>
		/// <param name="prefixQualifiedName">
		///   The prefix qualified name
		/// </param>
		/// <returns>
		///  The namespace qualified name
		/// </returns>
		private string getNamespaceQualifiedNameFromPrefixQualifiedName( string prefixQualifiedName )
		{
			string methodName = "getNamespaceQualifiedNameFromPrefixQualifiedName";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "prefixQualifiedName = " + prefixQualifiedName };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			string str;
			// Only the first ":" separates the prefix, so "a:b:c" gives prefix "a" and local name
			// "b:c".
			int i = prefixQualifiedName.IndexOf( PREFIX_SEP_CHAR );
			if( i < 0 )
			{
				// The prefixQualifiedName has no prefix.
				str = prefixQualifiedName;
			}
			else
			{
				string prefix = prefixQualifiedName.Substring( 0, i );
				string localName = prefixQualifiedName.Substring( i + 1 );
				// The prefix is resolved against the owning instance's namespace declarations, so
				// a prefix it does not declare yields whatever URI getNamespaceURI returns for it.
				string namespaceUri = instance.getNamespaceURI( prefix );
				str = NS_START_CHAR + namespaceUri + NS_END_CHAR + localName;
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, str );
			}

			return str;
		}

		/// <summary>
		///  The method creates a complete XML segment element from the specified
		///  dimension domains.
		/// </summary>
		///
		/// <param name="dimensionDomains">
		///  The list of <code>DRADATIXDimensionDomain</code>s
		/// </param>
		///
		/// <returns>
		///  The XML segment document fragment
		/// </returns>
		///
		private XmlDocumentFragment createSegment( IList<DRADATIXDimensionDomain> dimensionDomains )
		{
			string methodName = "createSegment";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "dimensionDomains = " + dimensionDomains };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			// A fresh document is used only as an owner for the new nodes; the fragment is handed
			// to the API segment afterwards.
			XmlDocument doc = new XmlDocument();
			XmlDocumentFragment segmentElement = doc.CreateDocumentFragment();

			// Element order follows the list order; an empty list yields an empty fragment.
			foreach( DRADATIXDimensionDomain dimensionDomain in dimensionDomains )
			{
				string dimensionNamespaceQualifiedName = dimensionDomain.Dimension;
				string domainNamespaceQualifiedName = dimensionDomain.Domain;

				string dimension = getPrefixQualifiedNameFromNamespaceQualifiedName( dimensionNamespaceQualifiedName );
				string domain = getPrefixQualifiedNameFromNamespaceQualifiedName( domainNamespaceQualifiedName );

				// The xsi:type attribute of this explicitMember is currently ommitted (optional)
				XmlElement e = doc.CreateElement( SEGMENT_ELEMENT_QUALIFIED_NAME, XBRLDI_NAMESPACE_URI );
				// The dimension attribute has no namespace, and its value is the prefixed name,
				// which relies on that prefix being declared where the segment is written.
				e.SetAttribute( DIMENSION_ATTRIBUTE_NAME, dimension );
				// The domain is stored as element text in prefixed form, the same form the first
				// constructor reads back.
				e.AppendChild( doc.CreateTextNode( domain ) );

				segmentElement.AppendChild( e );
			}

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, segmentElement );
			}

			return segmentElement;
		}

		#endregion
	}
}
