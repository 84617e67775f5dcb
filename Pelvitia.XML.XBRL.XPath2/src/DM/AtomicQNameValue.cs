using System;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	
	/// <summary> An instance containing the distinct value of an atomic
	/// type that is a direct or indirect subtype of <Code>xs:QName</code>.
	/// </summary>
    public class AtomicQNameValue : AtomicValue
	{
		virtual public int QNameType
		{
			get
			{
				return m_qnameType; 
			}
			
		}
		virtual public System.String Namespace
		{
			get
			{
				return m_qname.Namespace; 
			}
			
		}
		virtual public System.String LocalPart
		{
			get
			{
				return m_qname.LocalPart; 
			}
			
		}
		virtual public System.String Prefix
		{
			get
			{
				return m_qname.Prefix; 
			}
			
		}
		virtual public Name Name
		{
			get
			{
				return m_qname; 
			}
			
		}
		
		public override System.Object Value
		{
			get
			{
				return m_qname; 
			}
			
		}
		
		public override System.String StringValue
		{
			get
			{
				return m_qname.QName; 
			}
			
		}
		
		internal override System.Object ValidatableObject
		{
			get
			{
				// A new converted name is produced from m_qname on every read.
				return m_qname.toQName(); 
			}
		}
		
		/// <summary>
		/// <Code>xs:QName</code>, the root of indirect subtypes whose
		/// values are instances of the <Code>AtomicQNameValue</code> class.
		/// </summary>
		public static readonly short QNAME_QNAME = 19;

		/// <summary>
		/// <Code>xs:NOTATION</code>, the non-abstract subtype of
		/// <Code>xs:QName</code> in the XML Schema core type hierarchy.
		/// </summary>
		public static readonly short QNAME_NOTATION = 20;
		
		
		/// <summary>Identifies whether this <Code>AtomicQNameValue</code>
		/// contains an atomic value that is a direct or indirect sub-type of the
		/// vanilla <Code>xs:QName</code>. The valid values and their meanings are
		/// distinguished by the following Fields: <UL>
		/// <LI><Code>AtomicQNameValue.QNAME_QNAME</code> - the value is a direct or indirect sub-type of the XML
		/// Schema primitive type <Code>xs:QName</code>.
		/// <LI><Code>AtomicQNameValue.QNAME_NOTATION</code> - the value is a direct or indirect sub-type of the XML
		/// Schema primitive type <Code>xs:NOTATION</code>.
		/// </UL>
		/// </summary>
		protected internal readonly int m_qnameType;
        /// <summary>An instance containing the local name, namespace URI and
        /// namespace Prefix of <Code>this</code> (and <Code>xs:QName</code>).
        /// </summary>
        private readonly Name m_qname;
		
		/// <summary>
		/// Maps a primitive type id to the qname type it stands for, and throws when the id is
		/// neither QNAME_QNAME nor QNAME_NOTATION.
		/// </summary>
		private static int toQNameType(int xpathPrimTypeId)
		{
		    if (xpathPrimTypeId == QNAME_QNAME || xpathPrimTypeId == QNAME_NOTATION)
		    {
		        return xpathPrimTypeId;
		    }

		    throw new XPathRuntimeException("The primitive type of id " + xpathPrimTypeId + " is not a qualified name type.");
		}
        
        /// <summary>Creates a new <Code>AtomicQNameValue</code> instance from the specified namespace URI,
		/// Local Name, and namespace Prefix.
		/// <para/>
		/// <Note>If a namespace URI that is equal to <Code>""</code>
		/// is passed in, then the namespace URI of the created instance will
		/// be <Code>null</code>, signifying no namespace. To avoid confusion, no
		/// "default namespace" exists for unprefixed qnames, no namespace URIs match
		/// this "default namespace", and a namespace URI of <Code>""</code> is converted into <Code>null</Code>.</Note>
		/// <para/>
		/// <Note>If a namespace Prefix that is equal to <Code>""</code>
		/// is passed in, then the namespace Prefix of the created instance will
		/// be <Code>null</code>, signifying no namespace Prefix.</Note>
		/// </summary>
		/// <param name="corpus"> <Code>SchemaCorpus this</code>.
		/// </param>
        /// <param name="type">AtomicQNameValue.QNAME_QNAME or AtomicQNameValue.QNAME_NOTATION </param>
        /// <param name="qname"> qualified Name.  
        /// </param>
        public AtomicQNameValue(Pelvitia.XML.XBRL.Xsc.SchemaCorpus corpus, int type, Name qname)
            : base(corpus, type, qname.toQName())
		{
		    // The base constructor sets m_xpathPrimTypeId from type, and only QNAME_QNAME or
		    // QNAME_NOTATION are accepted here. Any other id throws XPathRuntimeException, so no
		    // instance exists with a different qname type.
		    m_qnameType = toQNameType(m_xpathPrimTypeId);
            m_qname = qname;
		}
		
		/// <summary>Creates a new <Code>AtomicQNameValue</code> instance from a
		/// vanilla <Code>QualifiedName</code>.
		/// </summary>
		/// <param name="qname"> <Code>Name</code>.
		/// </param>
        public AtomicQNameValue(Name qname)
            : this(qname, m_vanillaCorpus, VANILLA_QNAME_TYPE)
		{
		}


        /// <summary>
        /// This constructor does not pass the name to the base constructor. It only sets the corpus
        /// and type before checking the qname type.
        /// </summary>
        internal AtomicQNameValue(Name qname, Pelvitia.XML.XBRL.Xsc.SchemaCorpus corpus, int type)
            :base(corpus, type)
        {
            m_qnameType = toQNameType(m_xpathPrimTypeId);
            m_qname = qname;
        }

        /// <summary>
        /// Creates a new <Code>AtomicQNameValue</code> instance from a
        /// String representation of a vanilla <Code>QualifiedName</code>, in the form 
        /// defined by XML Schema Part2 for <Code>xs:QName.
        /// </summary>
        /// <param name="qname">qualified name, as a string</param>
        public AtomicQNameValue(System.String qname)
            : this(qname, null)
        { }

        /// <summary>
        /// Creates a new <Code>AtomicQNameValue</code> instance from a
        /// String representation of a vanilla <Code>QualifiedName</code>, in the form 
        /// defined by XML Schema Part2 for <Code>xs:QName.
        /// </summary>
        /// <param name="qname">qualified name, as a string</param>
        /// <param name="uri">namespace URI corresponding to the prefix of the qname.
        /// if the qname is unprefixed, this is taken as the default namespace uri.</param>
        public AtomicQNameValue(System.String qname, System.String uri)
            : base(m_vanillaCorpus, VANILLA_QNAME_TYPE)
        {
            m_qnameType = toQNameType(m_xpathPrimTypeId);
            // A fresh map is built for each call, so it holds at most the one binding this text
            // needs.
            XSCNamespacePrefixMap nsmap = new XSCNamespacePrefixMap();
            int colonpos = qname.IndexOf(':');
            // A prefix is bound only when the colon is neither first nor last. For "a:b" the colon
            // is at 1 and the length is 3, so "a" is bound to uri. Text with no usable colon binds
            // uri as the default namespace instead.
            if (colonpos > 0 && colonpos < qname.Length - 1)
            { nsmap.bind(qname.Substring(0, colonpos), uri); }
            else nsmap.bindDefault(uri);

            Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator valid = m_vanillaCorpus.SimpleTypeValidator;
            Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo stvi = new Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo();
            // A validation failure surfaces as XPathDataModelException code 4, with the rejected
            // text as its only argument and the schema exception as the cause.
            try
            { valid.validate(qname, VANILLA_QNAME_TYPE, stvi, nsmap); }
            catch (Pelvitia.XML.XBRL.Xsc.SchemaValidatorException e)
            { throw new XPathDataModelException(XPathDataModelException.DATATYPE_VALIDATION_ERROR, new System.String[]{qname}, null, e); }

            // The stored name comes from the validator's typed result rather than the raw text, so
            // prefix resolution and lexical checks have already been applied.
            m_qname = new QualifiedName(((Pelvitia.XML.XBRL.Xsc.QName)((Pelvitia.XML.XBRL.Xsc.AtomicTypedValue)stvi.TypedValue).Value));
        }

        private class XSCNamespacePrefixMap : Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap
        {
            virtual public System.String DefaultNamespace
            {
                get
                {
                    return m_defaultNamespace; 
                }
			
            }
            private System.String m_defaultNamespace;
            private System.Collections.Hashtable m_bindings;

            internal XSCNamespacePrefixMap()
            {
                m_defaultNamespace = null;
                m_bindings = new System.Collections.Hashtable();
            }

            public virtual System.String getNamespace(System.String prefix)
            {
                // A null prefix never resolves. An unbound prefix also gives null, because the
                // Hashtable indexer returns null for a missing key.
                if (prefix == null)
                    return null;
                else
                {
                    return (System.String)m_bindings[prefix];
                }
            }

            internal virtual void bindDefault(System.String uri)
            {
                m_defaultNamespace = uri;
            }

            internal virtual void bind(System.String prefix, System.String uri)
            {
                // A null prefix is ignored rather than stored, and binding the same prefix again
                // replaces the earlier uri.
                if (prefix != null)
                {
                    m_bindings[prefix] = uri;
                }
            }
        }

        /// <summary> Returns the <Code>string</code> representation of this value.
		/// This is used to display instances containing the
		/// <Code>AtomicQNameValue</code> in debugging output.
		/// </summary>
		/// <returns> the <Code>string</code> representation as
		/// <Code>StringValue + ":" + base.ToString()</code>.
		/// </returns>
		public override System.String ToString()
		{
			// StringValue is the lexical qname, so the output reads as "prefix:local:" followed by
			// the base text.
			return StringValue + ":" + base.ToString();
		}
		
		
		/// <summary>Returns the distinct value of some generalization of this
		/// <Code>AtomicQNameValue</code> as defined in the XML Schema
		/// Datatypes Specification.
		/// </summary>
        /// <param name="corpus"> The Corpus containing the builtin XP20 types and their ancestors as defined by the XP20 spec
		/// </param>
		/// <param name="ancestorType"> One of the values defined in the Type Category for Constant
		/// XP types.
		/// </param>
		/// <returns> the distinct value of some sub-category of the type <Code>xs:QName</code>.
		/// </returns>
		protected internal override AtomicValue _makeGeneralized(Pelvitia.XML.XBRL.Xsc.SchemaCorpus corpus, int ancestorType)
		{
            // The name object is reused with the new corpus and type. An ancestorType other than
            // QNAME_QNAME or QNAME_NOTATION throws in the constructor.
            return new AtomicQNameValue(m_qname, corpus, ancestorType);
		}
		
		/// <summary> Compares this instance with the specified instance.
		/// 
		/// </summary>
		/// <param name="obj"> an <Code>AtomicQNameValue</code> instance.
		/// </param>
		/// <returns> <Code>true</Code> if obj is an instance of
		/// <Code>AtomicQNameValue</Code>, and its fields are equal to the
		/// distinct value of <Code>this.Name</Code>, otherwise
		/// <Code>false</Code>.
		/// </returns>
		public  override bool Equals(System.Object obj)
		{
			if (obj is AtomicQNameValue)
			{
				AtomicQNameValue qnameobj = (AtomicQNameValue) obj;
				// Both the qname type and the name must match. An xs:QName and an xs:NOTATION with
				// the same name are therefore not equal.
				if (m_qnameType == qnameobj.m_qnameType)
				{
					return m_qname.Equals(qnameobj.m_qname);
				}
			}
			
			return false;
		}

		/// <summary> Compares this instance to the given qname.
		/// First the local names are compared, using string.CompareOrdinal.
		/// If the comparison is zero then the namespaces are compared, using
		/// string.CompareOrdinal, with a missing namespace treated as "".
		/// </summary>
		/// <param name="qname">QName to be compared.
		/// 
		/// </param>
        public virtual int compareTo(AtomicQNameValue qname)
        {
            //we don't actually care about the return value other than knowing that
            //any nonzero return value == a lexical mismatch of qnames
            String lclName = this.LocalPart;
            String lclOther = qname.LocalPart;
            int result;
            // Local parts are compared first, and namespaces only when the local parts are equal.
            // Prefixes are never compared, so "a:x" and "b:x" in the same namespace give 0.
            if ((result = String.CompareOrdinal(lclName, lclOther)) != 0)
                return result;
            else
            {
                string nsThis = this.Namespace;
                // A null namespace is compared as "", so a null namespace and an empty namespace
                // give the same result.
                nsThis = nsThis != null ? nsThis : "";
                string nsThat = qname.Namespace;
                nsThat = nsThat != null ? nsThat : "";
                return String.CompareOrdinal(nsThis, nsThat);
            }
        }

        /// <summary> Returns a hashcode value.
        /// 
        /// </summary>
        /// <returns> the hashcode value for <Code>this</Code>.
        /// </returns>
        public override int GetHashCode()
        {
            return m_qname.GetHashCode();
        }
		
	}
}
