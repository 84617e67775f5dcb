/*
 * Wraps a URI string as an atomic value whose primitive type serial must be 18, the one serial the
 * checked constructors accept. The public constructors pass the string to the base class for
 * validation. The internal constructor, used by _makeGeneralized, only checks the serial and skips
 * validation. The same string serves as value, string form and validation input.
 */
using System;
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	public class AtomicAnyURIValue:AtomicValue
	{
		override public string StringValue
		{
			get
			{
				return (string) Value;
			}
			
		}
		internal override object ValidatableObject
		{
			get
			{
				return (string) Value;
			}
			
		}
		override public object Value
		{
			get
			{
				return m_uri;
			}
			
		}
		static AtomicAnyURIValue()
		{
			// EMPTY is built with the internal constructor, so the empty string never goes through
			// the validator.
			EMPTY = new AtomicAnyURIValue("", m_vanillaCorpus, 
				m_vanillaCorpus.getTypeOfSchema(AtomicValue.m_vanillaSchema, XPathPrimitiveType.ANY_URI));
		}
		
		
		
		/// <summary> Constructor</summary>
		public AtomicAnyURIValue(string uri):base(m_vanillaCorpus, 
			m_vanillaCorpus.getTypeOfSchema(AtomicValue.m_vanillaSchema, XPathPrimitiveType.ANY_URI), uri)
		{
			this.m_uri = uri;
		}
		
		/// <summary> Constructor.
		/// Used by a schema-aware processor to build values representing nodes in the
		/// source tree.
		/// </summary>
		public AtomicAnyURIValue(Xsc.SchemaCorpus corpus, int type, string uri)
			:base(corpus, type, uri)
		{
			
			if (m_xpathPrimTypeId != 18)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not an anyURI type.");
			}
			
			this.m_uri = uri;
		}
		internal AtomicAnyURIValue(string uri, Xsc.SchemaCorpus corpus, int type):base(corpus, type)
		{
			if (m_xpathPrimTypeId != 18)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not an anyURI type.");
			}
			
			this.m_uri = uri;
		}
		public override AtomicBooleanValue toEBV()
		{
			// The effective boolean value is true exactly when the URI is non-empty, so EMPTY
			// gives false.
			return AtomicBooleanValue.valueOf(m_uri.Length > 0);
		}
		protected internal override AtomicValue _makeGeneralized(Xsc.SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicAnyURIValue(m_uri, corpus, ancestorType);
		}
		
		
		
		public virtual int compareTo(AtomicAnyURIValue val)
		{
			// The comparison is ordinal, so order follows UTF-16 code units with no culture rules,
			// and a null argument throws.
			return System.String.CompareOrdinal(m_uri, val.m_uri);
		}
		public virtual AtomicStringValue promoteToString()
		{
			return AtomicStringValue.stringValueOf(m_uri);
		}
		
		private readonly string m_uri;
		
		/// <summary> Static instance of empty string</summary>
		public static readonly AtomicAnyURIValue EMPTY;
	}
}
