namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using System.Collections;
	using System.Xml.Schema;
	using Common.Internal;
	using User.Internal;
	using Taxonomy.Internal;
	
	using Util;
	using Helper;
	using Common;
	using User;
	using Taxonomy;
	
	/// <summary>
	/// Represents all user-defined attributes of ArcImpl object.
	/// </summary>
	[Serializable]
	public class ArcAttrListImpl : UserAttrListImpl
	{
		/// <summary>
		/// Cached attribute signature; null means it must be recomputed. It is not serialized, so a
		/// deserialized list rebuilds it on first read.
		/// </summary>
		[NonSerializedAttribute()]
		private System.String m_signature = null;	// effective only if TRUE

		/// <summary>
		/// Names in no namespace that callers may never set directly; they are backed by dedicated
		/// properties on the arc.
		/// </summary>
		private static readonly Support.HashSetSupport phLNSet;
		/// <summary>
		/// Names in no namespace that isValidAttribute still accepts, so they stay on the arc
		/// rather than being moved to user attributes.
		/// </summary>
		private static readonly Support.HashSetSupport okLNSet;

		/// <summary>
		/// Reads the arc object.
		/// </summary>
		private ArcImpl m_arc;

		/// <summary>
		/// Both sets hold the same three names but serve different checks: phLNSet blocks setting,
		/// while okLNSet permits creation.
		/// </summary>
		static ArcAttrListImpl()
		{
			#region When setting...
			phLNSet = new Support.HashSetSupport();

			// these attributes must be reserved.
			phLNSet.Add(XBRLWords_Fields.W_USE);
			phLNSet.Add(XBRLWords_Fields.W_PRIORITY);
			phLNSet.Add(XBRLWords_Fields.W_ORDER);
			#endregion
			
			#region When creating...
			okLNSet = new Support.HashSetSupport();

			// these attributes must not be migrated to user-attributes.
			okLNSet.Add(XBRLWords_Fields.W_USE);
			okLNSet.Add(XBRLWords_Fields.W_PRIORITY);
			okLNSet.Add(XBRLWords_Fields.W_ORDER);
			#endregion
		}
	
		/// <summary>
		/// Constructs the object.
		/// </summary>
		/// <param name="arc">an ArcImpl object</param>
		public ArcAttrListImpl(ArcImpl arc)
		{
			// The owning arc supplies the namespace, name, document, validator and data
			// properties, so it must be non-null before any of those are read.
			m_arc = arc;
		}

		#region Implementation for ArcAttrList
		/// <summary>
		/// Indicates whether the specified attribute is allowed to set.
		/// </summary>
		/// <param name="namespaceURI">a namespace URI of the attribute</param>
		/// <param name="localName">a local name of the attribute</param>
		/// <returns>true if the user is allowed to set the attribute named namespaceURI + '#' + localName</returns>
		/// <remarks>
		/// <para>If namespaceURI is a xlink related namespace, false is returned.</para>
		///	<para>If namespaceURI is a null or an empty String and 
		/// localName is any of "use", "priority", or "order", false is returned.</para>
		/// </remarks>
		public override bool isSettableAttribute(System.String namespaceURI, System.String localName)
		{
			// && binds tighter than ||, so any XLink namespace is rejected whatever the local
			// name. An empty namespace is rejected only for use, priority or order.
			if (XBRLStringManager.isXLinkNsURI(namespaceURI)
				|| isEmpty(namespaceURI) && localName != null 
				&& phLNSet.Contains(localName))
			{
				return false;
			}
			else
			{
				return base.isSettableAttribute(namespaceURI, localName);
			}
		}

		/// <summary>
		/// Indicates whether the specified attribute is allowed to create by the user's class.
		/// </summary>
		/// <param name="namespaceURI">a namespace URI of the attribute</param>
		/// <param name="localName">a local name of the attribute</param>
		/// <returns>true if the user is allowed to create the attribute namespaceURI + '#' + localName via methods in Common API</returns>
		/// <remarks>
		/// <para>If namespaceURI is a xlink or xbrl related namespace, false is returned.</para>
		///	<para>If namespaceURI is an empty String and 
		/// localName is none of the following, false is returned.</para>
		/// <list type="">
		///   <item>use</item>
		///   <item>priority</item>
		///   <item>order</item>
		/// </list>
		/// </remarks>
		public override bool isValidAttribute(System.String namespaceURI, System.String localName)
		{
			// Any XBRL or XLink namespace is rejected. In an empty namespace, only use, priority
			// and order are accepted, and a null local name passes.
			if (XBRLStringManager.isXbrlXLinkNsURI(namespaceURI)
				|| isEmpty(namespaceURI) && localName != null 
				&& !okLNSet.Contains(localName))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Clear all attributes.
		/// </summary>
		public override void clear()
		{
			// Each mutator calls base first and then drops the cached signature, so the next read
			// reflects the change.
			base.clear();
			attrChanged();
		}

		/// <summary>
		/// Removes the attribute.
		/// </summary>
		/// <param name="index">an attribute index</param>
		public override void removeAttribute(System.Int32 index)
		{
			base.removeAttribute(index);
			attrChanged();
		}

		/// <summary>
		/// Sets a new value with the specified name.
		/// </summary>
		/// <param name="namespaceURI">a namespace URI of the attribute</param>
		/// <param name="localName">a local name of the attribute</param>
		/// <param name="value">a new value</param>
		public override void setAttribute(System.String namespaceURI, System.String localName, System.String value_Renamed)
		{
			base.setAttribute(namespaceURI, localName, value_Renamed);
			attrChanged();
		}

		/// <summary>
		/// Sets a new value with the specified index.
		/// </summary>
		/// <param name="index">an attribute index</param>
		/// <param name="value">a new value</param>
		public override void setValue(System.Int32 index, System.String value_Renamed)
		{
			base.setValue(index, value_Renamed);
			attrChanged();
		}
		#endregion

		#region Implementation for UserAttrListImpl
		/// <summary>
		/// Returns the signature(internal identifier) for this object.
		/// </summary>
		/// <value>a signature</value>
		public virtual System.String Signature
		{
			get
			{
				// The unlocked fast path may see a stale value while attrChanged runs
				// concurrently; the locked branch recomputes only when the field is null.
				if (m_signature != null)
				{
					return m_signature;
				}

				lock (this)
				{
					if (m_signature == null)
					{
						m_signature = Signature_sub;
					}
					return m_signature;
				}
			}
		}

		private System.String Signature_sub
		{
			get
			{
				// With no attributes, the signature is the shared empty word, which ArcImpl also
				// uses when the arc has no user attributes.
				int len = Length;
				if (len == 0)
				{
					return XBRLWords_Fields.W_EMPTY;
				}

				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				// SortedList orders keys ordinally, so the signature does not depend on attribute
				// insertion order. A repeated key keeps its last value.
				IDictionary mapForSig = new SortedList();
				for (int i=0; i < len; i++)
				{
					System.String namespaceURI = Utils.getNonNullString(getNamespaceURI(i)/*interned string*/);
					System.String localName = Utils.getNonNullString(getLocalName(i)/*interned string*/);
					// Values are normalized against the owner document and validator, so
					// equivalent lexical forms produce the same signature.
					System.String value_Renamed = XBRLUtils.getNormalizedAttrValue(
						m_arc.OwnerDocument,
						namespaceURI,
						localName, 
						getValue(i)/*interned string*/,
						this.Validator);
					// Example: namespace "u" with name "a" and value "1" produces the key "{u}a",
					// and then the text "^{u}a=1".
					mapForSig["{"+namespaceURI+"}"+localName] = value_Renamed;
				}
				IEnumerator e = mapForSig.GetEnumerator();
				while (e.MoveNext())
				{
					DictionaryEntry en = (DictionaryEntry) e.Current;
					System.String uql = (System.String) en.Key;
					System.String value_Renamed = (System.String) en.Value;
					builder.Append('^');
					builder.Append(uql);
					builder.Append('=');
					builder.Append(value_Renamed);
				}
				return builder.ToString();
			}
		}

		/// <summary>
		/// This implements "Property: __OwnerNamespaceURI__" in UserAttrListImpl.
		/// </summary>
		protected internal override System.String OwnerNamespaceURI
		{
			get
			{
				return m_arc.NamespaceURI;
			}
		}
		
		/// <summary>
		/// Returns the local name of the owner.
		/// </summary>
		protected internal override System.String OwnerLocalName
		{
			get
			{
				return m_arc.LocalName;
			}
		}

		/// <summary>
		/// Returns the data handling properties for this object.
		/// </summary>
		/// <value>the data handling properties for this object</value>
		protected internal override XBRLDataProperties DataProperties
		{
			get
			{
				return m_arc.DataProperties;
			}
		}

		/// <summary>
		/// Returns the value validator in this object.
		/// </summary>
		/// <value>the value validator in this object</value>
		protected internal override XBRLValidator Validator
		{
			get
			{
				return m_arc.Validator;
			}
		}
		
		/// <summary>
		/// Returns the XBRLDocument object that this object is contained in.
		/// </summary>
		protected internal override XBRLDocument OwnerDocument
		{
			get
			{
				return m_arc.OwnerDocument;
			}
		}
		#endregion

		/// <summary>
		/// Resets the signature for this object.
		/// </summary>
		protected internal void attrChanged()
		{
			// This clears without a lock, unlike ArcImpl.attrChanged. The Signature getter's lock
			// only guards its own recompute.
			m_signature = null;
		}

	} // end ArcAttrListImpl
}
