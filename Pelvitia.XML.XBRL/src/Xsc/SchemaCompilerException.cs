using System;
using MessageResolver = Pelvitia.XML.XBRL.Xsc.Common.MessageResolver;
using NestedException = Pelvitia.XML.XBRL.Xsc.Common.NestedException;
using Locator = Pelvitia.XML.XBRL.Xsc.Common.Locator;

namespace Pelvitia.XML.XBRL.Xsc
{
	///<summary>
	/// <b>SchemaCompilerException</b> thrown by the XBRL Schema Compiler
	/// indicates that schemas to compile contain an XBRL specific violation
	/// in its content declarations.
	/// <para>
	/// This exception class may be thrown in the following conditions:
	/// <list type="bullet">
	/// <item><term>
	/// <code>XBRL_ITEM_INSTANTANEOUS_REQUIRED</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ITEM_INSTANTANEOUS_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ITEM_BALANCE_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ROLE_NAME_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ROLE_USEDON_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ARCROLE_NAME_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ROLE_NO_USEDON</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ARCROLE_USEDON_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ARCROLE_CYCLE_CONSTRAINT_DATATYPE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_INSTANCE_SCHEMA_INCLUDED</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_TUPLE_INSTANTANEOUS_PROHIBITED</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_COMPLEX_CONTENT_ITEM</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_MIXED_CONTENT_TUPLE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_UR_TYPE_TUPLE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ARCROLE_NO_USEDON</code>.
	/// </term></item>
	/// <item><term>
	/// <code>NON_XBRL_ELEMENT_IN_TUPLE_DEFINITION</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_SIMPLE_CONTENT_TUPLE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ILLEGAL_ATTRUSE_IN_TUPLE</code>.
	/// </term></item>
	/// <item><term>
	/// <code>XBRL_ALIEN_SIMPLE_CONTENT_ITEM</code>.
	/// </term></item>
	/// </list>
	/// </para>
	/// <para>In addition, this exception class may also be thrown in the following conditions:
	/// <list type="bullet">
	/// <item><term>
	/// <code>UPA_ELEMENT</code>.
	/// </term></item>
	/// <item><term>
	/// <code>UPA_COMPLEX_TYPE</code>.
	/// </term></item>
	/// </list>
	/// </para>
	/// <para>
	/// In these conditions, a code value accessible via the <code>Code</code> property may contain one of
	/// the following error code defined in this class so that applications can decide an appropriate action
	/// determining error conditions based on this code value without parsing an exception message.
	/// </para>
	///
	///<seealso cref="Pelvitia.XML.XBRL.Xsc.Common.Locator"/>
	/// </summary>
	sealed public class SchemaCompilerException: ApplicationException, NestedException
	{
		/// <summary>
		/// A static field 1 to define an error code for exceptions occurred where the <code><![CDATA[<xbrli:item>]]></code>
		/// requires to have <code>xbrli:periodType</code> (either <code>instant</code> or <code>duration</code> are allowed)
		/// value in the <code>substitutionGroup</code> attribute, but a given schema document lacks it.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ITEM_INSTANTANEOUS_REQUIRED is 1.</remarks>
		public const int XBRL_ITEM_INSTANTANEOUS_REQUIRED = 1;
		/// <summary>
		/// A static field 2 to define an error code for exceptions occurred where an <code>xbrli:itemType</code> belongs
		/// to one of the following XML data types, even if the <code>periodType</code> attribute was specified to
		/// be either <code>instant</code> or <code>duration</code>: <code>string</code>, <code>normalizedString</code>,
		/// <code>token</code>, <code>language_</code>, <code>Name</code>, <code>NMTOKEN</code>, <code>ID</code>,
		/// <code>anyURI</code>, <code>base64Binary</code>, <code>hexBinary</code>, <code>QName</code>, and
		/// <code>NOTATION</code>.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ITEM_INSTANTANEOUS_DATATYPE is 2.</remarks>
		public const int XBRL_ITEM_INSTANTANEOUS_DATATYPE = 2;

		/// <summary>
		/// A static field 3 to define an error code for exceptions occurred where an <code>xbrli:itemType</code> is in
		/// none of the following  XML data types; <code>string</code>, <code>normalizedString</code>,
		/// <code>token</code>, <code>language_</code>, <code>Name</code>, <code>NMTOKEN</code>, <code>ID</code>,
		/// <code>anyURI</code>, <code>base64Binary</code>, <code>hexBinary</code>, <code>QName</code>,
		/// <code>NOTATION</code>, <code>decimal</code>, <code>float</code>, <code>double</code>,
		/// <code>monetary</code>, <code>shares</code>, <code>pure</code>, <code>fraction</code>, and <code>ratio</code>.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ITEM_BALANCE_DATATYPE is 3.</remarks>
		public const int XBRL_ITEM_BALANCE_DATATYPE = 3;

		/// <summary>
		/// A static field 4 to define an error code for exceptions occurred where a global <code>definition</code>
		/// element does not specify an <code>id</code> attribute.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ROLE_NAME_DATATYPE is 4.</remarks>
		public const int XBRL_ROLE_NAME_DATATYPE = 4;

		/// <summary>
		/// A static field 5 to define an error code for exceptions occurred where a local <code>definition</code>
		/// element specifies a <code>role</code> attribute value, instead of an <code>xlink:role</code> attribute.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ROLE_USEDON_DATATYPE is 5.</remarks>
		public const int XBRL_ROLE_USEDON_DATATYPE = 5;

		/// <summary>
		/// A static field 6 to define an error code for exceptions occurred where an <code>arcroleType</code> element
		/// specifies a <code>definition</code> element with an <code>id</code> attribute that does not end with
		/// <code>abstractness</code>, <code>completeness</code>, or <code>essence</code>.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ARCROLE_NAME_DATATYPE is 6.</remarks>
		public const int XBRL_ARCROLE_NAME_DATATYPE = 6;

		/// <summary>
		/// A static field 7 to define an error code for exceptions occurred where a <code>roleType</code> element
		/// definition does not specify neither a <code>link:usedOn</code> attribute.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ROLE_NO_USEDON is 7.</remarks>
		public const int XBRL_ROLE_NO_USEDON = 7;

		/// <summary>
		/// A static field 8 to define an error code for exceptions occurred where an <code>arcroleType</code> element
		/// definition specifies a <code>link:usedOn</code> attribute in a <code>documentation</code> proper content given.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ARCROLE_USEDON_DATATYPE is 8.</remarks>
		public const int XBRL_ARCROLE_USEDON_DATATYPE = 8;

		/// <summary>
		/// A static field 9 to define an error code for exceptions occurred where an <code>arcroleType</code> element definition
		/// specifies an <code>cyclesAttribute</code> that does not belong to any one of <code>none</code>, <code>any</code>,
		/// and <code>undirected</code>.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ARCROLE_CYCLE_CONSTRAINT_DATATYPE is 9.</remarks>
		public const int XBRL_ARCROLE_CYCLE_CONSTRAINT_DATATYPE = 9;

		/// <summary>
		/// A static field 10 to define an error code for exceptions occurred where a schema document imports the XBRL Schema.
		/// </summary>
		///
		/// <remarks>The value of XBRL_INSTANCE_SCHEMA_INCLUDED is 10.</remarks>
		public const int XBRL_INSTANCE_SCHEMA_INCLUDED = 10;
		/// <summary>
		/// A static field 11 to define an error code for exceptions occurred where a schema document declares an item declaration
		/// that specifies <code>xbrli:periodType</code> (either <code>instant</code> or <code>duration</code> are allowed) to the
		/// <code>substitutionGroup</code>, without which a tuple declaration exists, or defines at least one of item declarations
		/// that constitutes a tuple declaration requiring instant (not duration) period semantics.
		/// </summary>
		///
		/// <remarks>The value of XBRL_TUPLE_INSTANTANEOUS_PROHIBITED is 11.</remarks>
		public const int XBRL_TUPLE_INSTANTANEOUS_PROHIBITED = 11;
		/// <summary>
		/// A static field 12 to define an error code for exceptions occurred where an <code>item</code> element has a <code>complexType</code>
		/// that has a <code>complexContent</code> child element in its proper content.
		/// </summary>
		///
		/// <remarks>The value of XBRL_COMPLEX_CONTENT_ITEM is 12.</remarks>
		public const int XBRL_COMPLEX_CONTENT_ITEM = 12;

		/// <summary>
		/// A static field 13 to define an error code for exceptions occurred where a <code>tuple</code> element has a <code>complexype</code>
		/// that has a mixed content declaration (as defined by the <code>mixed</code> attribute in the <code>complexType</code> element to be
		/// <code>true</code>).
		/// </summary>
		///
		/// <remarks>The value of XBRL_MIXED_CONTENT_TUPLE is 13.</remarks>
		public const int XBRL_MIXED_CONTENT_TUPLE = 13;

		/// <summary>
		/// A static field 14 to define an error code for exceptions occurred where a <code>tuple</code> element does not inherit from
		/// the <code>xbrli:tupleItemType</code>, unless it has a <code>complexContent</code> child element in its proper content <i>(avoid a
		/// conflict with the rule pertaining to the error code 12)</i>.
		/// </summary>
		///
		/// <remarks>The value of XBRL_UR_TYPE_TUPLE is 14.</remarks>
		public const int XBRL_UR_TYPE_TUPLE = 14;

		/// <summary>
		/// A static field 15 to define an error code for exceptions occurred where an element specifies either <code>xbrli:periodType</code>
		/// or <code>xbrli:balance</code> attribute in the <code>substitutionGroup</code> attribute, but does not specify
		/// <code>xbrli:item</code> nor <code>xbrli:tuple</code> in the substitution group.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ARCROLE_NO_USEDON is 15.</remarks>
		public const int XBRL_ARCROLE_NO_USEDON = 15;

		/// <summary>
		/// A static field 16 to define an error code for exceptions occurred where a <code>particle</code> child element (e.g. <code>element</code>,
		/// <code>group</code>, <code>all</code>, <code>choice</code>, or <code>sequence</code> that contains, directly or indirectly, any element
		/// information item other than an <code>xbrli:item</code> element or an <code>xbrli:tuple</code> element.
		/// </summary>
		///
		/// <remarks>The value of NON_XBRL_ELEMENT_IN_TUPLE_DEFINITION is 16.</remarks>
		public const int NON_XBRL_ELEMENT_IN_TUPLE_DEFINITION = 16;

		/// <summary>
		/// A static field 17 to define an error code for exceptions occurred where a generalized tuple does not have at least one
		/// <code>xbrli:item</code> element declaration.
		/// </summary>
		///
		/// <remarks>The value of XBRL_SIMPLE_CONTENT_TUPLE is 17.</remarks>
		public const int XBRL_SIMPLE_CONTENT_TUPLE = 17;
		/// <summary>
		/// A static field 20 to define an error code for exceptions occurred where a generalized tuple specifies an unqualified global
		/// attribute information item, <code>xbrli:periodType</code> or <code>xbrli:balance</code> in an anonymous type definition
		/// for the <code>xbrli:tuple</code> element.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ILLEGAL_ATTRUSE_IN_TUPLE is 20.</remarks>
		public const int XBRL_ILLEGAL_ATTRUSE_IN_TUPLE = 20;

		/// <summary>
		/// A static field 21 to define an error code for exceptions occurred where an element declaration not in the XBRL namespace does not have
		/// a simple type content including an anonymous simple type definition and the xs:string in its content declaration.
		/// </summary>
		///
		/// <remarks>The value of XBRL_ALIEN_SIMPLE_CONTENT_ITEM is 21.</remarks>
		public const int XBRL_ALIEN_SIMPLE_CONTENT_ITEM = 21;

		/// <summary>
		/// A static field 101 to define an error code for exceptions occurred where a content model violates
		/// the "Unique Particle Attribution" constraint (also known as one-unambiguous) defined in the
		/// W3C XML Schema.
		/// </summary>
		///
		/// <remarks>The value of UPA_ELEMENT is 101.</remarks>
		public const int UPA_ELEMENT = 101;
		/// <summary>
		/// A static field 102 to define an error code for exceptions occurred where a content model defined in
		/// a complex type violates the "Unique Particle Attribution" constraint (also known as one-unambiguous)
		/// defined in the W3C XML Schema.
		/// </summary>
		///
		/// <remarks>The value of UPA_COMPLEX_TYPE is 102.</remarks>
		public const int UPA_COMPLEX_TYPE = 102;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where failures
		/// while initializing XBRL schema.
		/// </summary>
		public const int XBRLSCHEMA_INIT_FAILED = 1001;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where failures
		/// in SAX parse error.
		/// </summary>
		public const int SAXPARSE_ERROR = 1002;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where failures
		/// in SAX error.
		/// </summary>
		public const int SAX_ERROR = 1003;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where failures
		/// in XMLschema error
		/// </summary>
		public const int XMLSCHEMA_ERROR = 1004;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where failures
		/// in xsd schemalocation
		///</summary>
		public const int XMLSCHEMA_SYSTEMID_REQUIRED = 1005;

		///<summary>
		/// A static member field to define an error code for exceptions occurred where some attribute which 
		/// can couple with native type are not to be specified,and violate some restrictions.
		///</summary>
        public const int NT_DELIM_REF_DATATYPE = 2001;
        /// <summary>
        /// Codes in the 2000 range cover native type annotations such as delimiters, lengths and
        /// occurrence counts.
        /// </summary>
        public const int NT_DELIM_EMPTY_SPEC = 2002;
        public const int NT_DELIM_OCCURS_BOTH_SPECS = 2003;
        public const int NT_LENGTH_VALUE_DATATYPE = 2004;
        public const int NT_LENGTH_EMPTY_SPEC = 2005;
        public const int NT_LENGTH_OCCURS_BOTH_SPECS = 2006;
        public const int NT_PROCESSNATIVETYPES_DATATYPE = 2007;
        public const int NT_PROCESSNATIVETYPES_VALUE_CONSTRAINT = 2008;
		public const int NT_OCCURS_ELEM_OCCURS_NOT_ONE = 2009;

		/// <summary>
		/// Error code the message was built from, so callers can act on the condition without
		/// parsing message text.
		/// </summary>
		private readonly int m_code;

		/// <summary>
		/// Resolved once when the exception is built, so Message always returns the same text.
		/// </summary>
		private readonly String m_message;

		/// <summary>
		/// Shared by every instance; messages come from a resolver built with no culture given.
		/// </summary>
		private static readonly MessageResolver m_msgs = new SchemaCompilerMessages();

		/// <summary>
		/// Underlying cause, attached after construction through setException; null when there is
		/// none.
		/// </summary>
		private System.Exception m_exception;

		/// <summary>
		/// Copy of the locator given at construction, so later changes to the caller's locator do
		/// not move the reported position.
		/// </summary>
		private Locator m_locator;

		public int Code 
		{
			get {return m_code;}
		}

		public override string Message 
		{
			get {return m_message;}
		}

		public System.Exception Exception 
		{
			get {return m_exception;}
		}

		public Locator Locator 
		{
			get {return m_locator;}
		}

		internal void setException(System.Exception exception) {
			m_exception = exception;
		}

		/// <summary>
		/// texts fills the placeholders in the message for code; a null refLocator leaves Locator
		/// null.
		/// </summary>
		internal SchemaCompilerException(int code, String[] texts, Locator refLocator) {
			m_code = code;
			// The code decides which message template is used, so every code thrown must have an
			// entry in the message file.
			m_message = m_msgs.getMessage(code, texts);
			// A fresh Locator is built instead of storing the reference, because the caller may
			// keep updating its own locator as parsing goes on.
			m_locator = (refLocator != null ? new Locator(refLocator) : null);
		}

	}
}
