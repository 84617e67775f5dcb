namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using System.Text;
	using Taxonomy.Internal;
	using Taxonomy.Impl;
	using Common.Internal;
	using Taxonomy.Role;
	using Taxonomy.Role.Internal;
	
	using Util;
	using Helper;
	using Common;
	using Taxonomy;

	/// <summary>
	/// A default implementation of the Arc interface exposed by the XWand Common API.
	/// </summary>
	[Serializable]
	public abstract class ArcImpl : ArcInt, Arc, TitleHolder
	{
		#region Capsulated Types
		/// <summary>
		/// Since XBRL v2.0 Recommendation dated 2001-12-19, the following roles defined in XBRL Requirements Specification have 
		/// been deleted from the set of roles in linkbase linking.
		/// <para>However, to resolve a linkbase link, it is necessary to deal with a linkbase documented before the above Recommendation, 
		/// which contains the XLink objects whose arcrole is one of the deleted roles. This type declares them for this purpose.</para>
		/// <list type="number">
		///   <item>Relation Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/parent-child</item>
		///       <item>linkprops/arc/child-parent</item>
		///       <item>linkprops/arc/dimension-element</item>
		///       <item>linkprops/arc/element-dimension</item>
		///     </list>
		///   </item>
		///   <item>Label Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-label</item>
		///       <item>linkprops/arc/label-element</item>
		///     </list>
		///   </item>
		///   <item>Reference Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-reference</item>
		///       <item>linkprops/arc/reference-element</item>
		///       <item>linkprops/arc/element-actual</item>
		///       <item>linkprops/arc/actual-element</item>
		///     </list>
		///   </item>
		///   <item>Footnote Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/fact-footnote</item>
		///       <item>linkprops/arc/footnote-fact</item>
		///     </list>
		///   </item>
		/// </list>
		/// </summary>
		[global::System.Runtime.InteropServices.Guid("ED8EA950-3ABB-3302-BF1F-20768DB9B00D")]
		public struct RelationArcroleOld_Fields
		{
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/parent-child.
			/// </summary>
			/// <remarks>The string constant whose value is http://www.xbrl.org/linkprops/arc/parent-child.</remarks>
			public static readonly System.String ARCROLE_PARENT_CHILD = "http://www.xbrl.org/linkprops/arc/parent-child";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/child-parent.
			/// </summary>
			/// <remarks>The string constant whose value is http://www.xbrl.org/linkprops/arc/child-parent.</remarks>
			public static readonly System.String ARCROLE_CHILD_PARENT = "http://www.xbrl.org/linkprops/arc/child-parent";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/element-dimension.
			/// </summary>
			/// <remarks>The string constant whose value is http://www.xbrl.org/linkprops/arc/element-dimension.</remarks>
			public static readonly System.String ARCROLE_ELEMENT_DIMENSION = "http://www.xbrl.org/linkprops/arc/element-dimension";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/dimension-element.
			/// </summary>
			/// <remarks>The string constant whose value is http://www.xbrl.org/linkprops/arc/dimension-element.</remarks>
			public static readonly System.String ARCROLE_DIMENSION_ELEMENT = "http://www.xbrl.org/linkprops/arc/dimension-element";
		}

		/// <summary>
		/// Since XBRL v2.0 Recommendation dated 2001-12-19, the following roles defined in XBRL Requirements Specification have 
		/// been deleted from the set of roles in linkbase linking.
		/// <para>However, to resolve a linkbase link, it is necessary to deal with a linkbase documented before the above Recommendation, 
		/// which contains the XLink objects whose arcrole is one of the deleted roles. This type declares them for this purpose.</para>
		/// <list type="number">
		///   <item>Relation Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/parent-child</item>
		///       <item>linkprops/arc/child-parent</item>
		///       <item>linkprops/arc/dimension-element</item>
		///       <item>linkprops/arc/element-dimension</item>
		///     </list>
		///   </item>
		///   <item>Label Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-label</item>
		///       <item>linkprops/arc/label-element</item>
		///     </list>
		///   </item>
		///   <item>Reference Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-reference</item>
		///       <item>linkprops/arc/reference-element</item>
		///       <item>linkprops/arc/element-actual</item>
		///       <item>linkprops/arc/actual-element</item>
		///     </list>
		///   </item>
		///   <item>Footnote Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/fact-footnote</item>
		///       <item>linkprops/arc/footnote-fact</item>
		///     </list>
		///   </item>
		/// </list>
		/// </summary>
		[global::System.Runtime.InteropServices.Guid("37474A25-F85F-3DDA-9A6C-6BF4B0E8BD59")]
		public struct LabelArcroleOld_Fields
		{
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/element-label.
			/// </summary>
			/// <remarks>This constant is the same as the one declared in the XBRL Requirements Specification.</remarks>
			public static readonly System.String ARCROLE_ELEMENT_LABEL = "http://www.xbrl.org/linkprops/arc/element-label";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/label-element.
			/// </summary>
			/// <remarks>The corresponding constant declared in the XBRL Requirements Specification is missing in reality.</remarks>
			public static readonly System.String ARCROLE_LABEL_ELEMENT = "http://www.xbrl.org/linkprops/arc/label-element";
		}

		/// <summary>
		/// Since XBRL v2.0 Recommendation dated 2001-12-19, the following roles defined in XBRL Requirements Specification have 
		/// been deleted from the set of roles in linkbase linking.
		/// <para>However, to resolve a linkbase link, it is necessary to deal with a linkbase documented before the above Recommendation, 
		/// which contains the XLink objects whose arcrole is one of the deleted roles. This type declares them for this purpose.</para>
		/// <list type="number">
		///   <item>Relation Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/parent-child</item>
		///       <item>linkprops/arc/child-parent</item>
		///       <item>linkprops/arc/dimension-element</item>
		///       <item>linkprops/arc/element-dimension</item>
		///     </list>
		///   </item>
		///   <item>Label Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-label</item>
		///       <item>linkprops/arc/label-element</item>
		///     </list>
		///   </item>
		///   <item>Reference Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-reference</item>
		///       <item>linkprops/arc/reference-element</item>
		///       <item>linkprops/arc/element-actual</item>
		///       <item>linkprops/arc/actual-element</item>
		///     </list>
		///   </item>
		///   <item>Footnote Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/fact-footnote</item>
		///       <item>linkprops/arc/footnote-fact</item>
		///     </list>
		///   </item>
		/// </list>
		/// </summary>
		[global::System.Runtime.InteropServices.Guid("87A40414-65D9-3F55-ABCC-5B35D3076CF1")]
		public struct ReferenceArcroleOld_Fields 
		{
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/element-reference.
			/// </summary>
			/// <remarks>This constant is the same as the one declared in the XBRL Requirements Specification.</remarks>
			public static readonly System.String ARCROLE_ELEMENT_REFERENCE = "http://www.xbrl.org/linkprops/arc/element-reference";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/reference-element.
			/// </summary>
			/// <remarks>The corresponding constant declared in the XBRL Requirements Specification is missing in reality.</remarks>
			public static readonly System.String ARCROLE_REFERENCE_ELEMENT = "http://www.xbrl.org/linkprops/arc/reference-element";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/element-actual.
			/// </summary>
			/// <remarks>This constant is the same as the one declared in the XBRL Requirements Specification.</remarks>
			public static readonly System.String ARCROLE_ELEMENT_ACTUAL = "http://www.xbrl.org/linkprops/arc/element-actual";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/actual-element.
			/// </summary>
			/// <remarks>The corresponding constant declared in the XBRL Requirements Specification is missing in reality.</remarks>
			public static readonly System.String ARCROLE_ACTUAL_ELEMENT = "http://www.xbrl.org/linkprops/arc/actual-element";
		}

		/// <summary>
		/// Since XBRL v2.0 Recommendation dated 2001-12-19, the following roles defined in XBRL Requirements Specification have 
		/// been deleted from the set of roles in linkbase linking.
		/// <para>However, to resolve a linkbase link, it is necessary to deal with a linkbase documented before the above Recommendation, 
		/// which contains the XLink objects whose arcrole is one of the deleted roles. This type declares them for this purpose.</para>
		/// <list type="number">
		///   <item>Relation Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/parent-child</item>
		///       <item>linkprops/arc/child-parent</item>
		///       <item>linkprops/arc/dimension-element</item>
		///       <item>linkprops/arc/element-dimension</item>
		///     </list>
		///   </item>
		///   <item>Label Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-label</item>
		///       <item>linkprops/arc/label-element</item>
		///     </list>
		///   </item>
		///   <item>Reference Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/element-reference</item>
		///       <item>linkprops/arc/reference-element</item>
		///       <item>linkprops/arc/element-actual</item>
		///       <item>linkprops/arc/actual-element</item>
		///     </list>
		///   </item>
		///   <item>Footnote Arcroles
		///     <list type="number">
		///       <item>linkprops/arc/fact-footnote</item>
		///       <item>linkprops/arc/footnote-fact</item>
		///     </list>
		///   </item>
		/// </list>
		/// </summary>
		[global::System.Runtime.InteropServices.Guid("7F346C6D-E87E-374B-9E54-8EF19AC51E6B")]
		public struct FootnoteArcroleOld_Fields 
		{
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/fact-footnote.
			/// </summary>
			/// <remarks>This constant is the same as the one declared in the XBRL Requirements Specification.</remarks>
			public static readonly System.String ARCROLE_FACT_FOOTNOTE = "http://www.xbrl.org/linkprops/arc/fact-footnote";
			/// <summary>
			/// It is assumed that the arcrole URI is http://www.xbrl.org/linkprops/arc/footnote-fact.
			/// </summary>
			/// <remarks>The corresponding constant declared in the XBRL Requirements Specification is missing in reality.</remarks>
			public static readonly System.String ARCROLE_FOOTNOTE_FACT = "http://www.xbrl.org/linkprops/arc/footnote-fact";
		}
		#endregion
		
		#region XBRL Specification
		/// <summary>
		/// This section describes the attributes of any of xl:simple, xl:extended, xl:arc and xl:title element.
		/// Because XBRL 2.0 partially inherits XLink 1.0, users should understand the XLink 1.0 recommendation;
		/// <a href="http://www.w3.org/TR/2001/REC-xlink-20010627/#global:arc">Global XLink Attributes</a>.
		/// </summary>
		#region TitleHolder inherits . . . TitleList Titles
		/// <summary>
		///	Allows the creator of a link to provide human-readable information describing the link.
		///	<para>It takes the value of simple, extended, resource or title element as a string.</para>
		///	<para>It may be supplied on every element, or left unspecified. It also allows for multiple title elements
		/// (in multiple languages) to describe the title element (or alternatively, the link).</para>
		/// <para>Client applications may choose to display any of this information to the user.</para>
		/// </summary>
		/// <value>The title of this object.</value>
		public virtual System.String Title
		{
			// A plain stored string that is separate from the Titles list and does not affect the
			// signature.
			set
			{
				this.title = value;
			}

			get
			{
				return this.title;
			}

		}

		/// <summary>
		///	Allows the creator of a link to provide human-readable information describing the link.
		/// <para>It takes the value of simple, extended, resource or title element as a list of title object. </para>
		///	<para>It may be supplied on every element, or left unspecified.
		/// Client applications chose to display any of this information to the user.</para>
		/// </summary>
		/// <value>List of the titles on this object.</value>
		public virtual TitleList Titles
		{
			get
			{
				// The holder is created lazily. Readers take the unlocked path once it exists.
				if (m_titleHolder != null)
				{
					return m_titleHolder.Titles;
				}

				lock (this)
				{
					if (m_titleHolder == null)
					{
						m_titleHolder = new TitleHolderImpl();
					}
					return m_titleHolder.Titles;
				}
			}
		}
		#endregion

		#region Implemetation for Arc interface (within this class)
		/// <summary>
		/// Describes the application behavior that is desired when traversing between ends of an arc.
		/// Allowable values for actuate are
		/// <list type="number">
		///   <item>"onRequest",</item>
		///   <item>"onLoad", and</item>
		///   <item>"other".</item>
		/// </list>
		/// <para>All other values may be regarded by conforming applications as equivalent to onRequest.</para>
		///	<para>The combination of show and actuate better conveys the user's intent with relation to swapping 
		/// in new resources or not.</para> 
		///	<para>The portion of the original document that is traversed may be narrowed by using a fragment identifier in the target URI. </para>
		/// </summary>
		/// <value>
		/// A behavior to be used.
		/// If the specified behavior is not "onRequest", "onLoad", and "other", XBRLIllegalArgumentException is thrown.
		/// </value>
		/// <exception cref="XBRLIllegalArgumentException">Thrown in User mode when the specified value is not "onRequest", "onLoad" and "other". This exception is not thrown in filer mode;</exception>
		/// <remarks>If it is not specified, an appilication traverses the arc with "onRequest" actuate.</remarks>
		public virtual String Actuate
		{
			set
			{
				// Null clears the value without validation. Any other value must pass
				// isActuateAttr, or error 4102 is thrown.
				if (value != null && !XBRLStringManager.isActuateAttr(value))
				{
					throw new XBRLIllegalArgumentException(4102, new System.String[]{value});
				}
				actuate = value;
			}

			get
			{
				return actuate;
			}

		}

		/// <summary>
		/// Allows the presentation of new resources to be signaled when the value of the actuate attribute is "onLoad"; 
		/// If actuate "onRequest" is specified, show attribute is ignored and traversing an arc behaves the same as a traversal with "show replace".
		/// <para>The term "new" in this context means new to the client application, not necessarily new to the overall system.</para>
		/// <para>Options for the show attribute are:</para>
		/// <list type="number">
		///   <item>embed: show content from the ending resource in the current travesal presentation(or browsing) context.
		///	  <para>For example, an html &lt;img&gt; tag would display the image.</para>
		///	  </item>
		///	  <item>new : signal a new presentation(or browsing) context, and show content from the ending resource there.
		///	  <para>For example, an html &lt;A HREF="" TARGET="_blank"&gt; tag would open a new browser window for the content. </para></item>
		///	  <item>none : traversal is not intended to change the current rendering of the ending resource.
		///	  <para>The application should provide the end user with some other means of accessing the ending resource. One common use of this behavior 
		/// is computational linking of the ending resource; another is to specify different ending resources for different traversals, independent 
		/// of the presentation. </para></item>
		///	  <item>other : specifies that the application behavior is unconstrained; the application should look for other markup in the extended link for more information on the nature of the traversal.</item>
		///	  <item>replace : show content from the ending resource in the same presentation(or browsing) context as the starting resource, 
		/// thus replacing the starting resource.
		///	  <para>For example, an html '&lt;A HREF="anchor.html"&gt;' tag would replace the current html page with anchor.html.</para>
		///	  </item>
		///   <item>unnamed : target is used in XHTML documents.</item>
		///   <item>_blank : target is used in XHTML documents.</item>
		///   <item>_parent : target is used in XHTML documents.</item>
		///   <item>_self : target is used in XHTML documents.</item>
		///   <item>_top : target is used in XHTML documents.</item>
		/// </list>
		/// </summary>
		/// <value>
		/// A behavior to be used.
		/// If the specified behavior is not "new", "replace", "embed", "other", "none",
		/// should be "unnamed", "_blank", "_parent", "_self", "_top" in XHTML document,XBRLIllegalArgumentException is thrown.
		/// </value>
		/// <exception cref="XBRLIllegalArgumentException">Thrown in User mode when the specified value is not "new", "replace", "embed", "other", "none".This exception is not thrown in filer mode;</exception>
		///	<remarks>If it is not specified, the application chooses a behavior.</remarks>
		public virtual String Show
		{
			set
			{
				// Null clears the value. Any other value must pass isShowAttr, or error 4103 is
				// thrown.
				if (value != null && !XBRLStringManager.isShowAttr(value))
				{
					throw new XBRLIllegalArgumentException(4103, new String[]{value});
				}

				show = value;
			}

			get
			{
				return show;
			}
		}
		
		/// <summary>
		/// Used with arcs in an extended link that describes a base set subset.
		/// <para>To signify the arc is prohibited, the use attribute has the value prohibited.</para>
		/// <para>It is an error for more than one arc with use="optional" to have the same values for
		/// arcrole, title, xml:lang, xlink:from, and xlink:to, or to omit title and xml:lang. The error is resolved by
		/// ignoring all such arcs with the same title and xml:lang for the given from and to, except the one with the
		/// smallest priority value, and ignoring any remaining such arcs with use="optional" for the given arcrole,
		/// from, and to (except the one with highest priority). Non-unique relationships may be put
		/// in linkbases deliberately, as a way for the creators of the linkbases to express confidence
		/// in some to-and-from pairs. Non-uniqueness in this regard is not considered an error.</para>
		/// <para>It is an error for there to be more than one arc with use="prohibited" for a
		/// particular arcrole, from, and to. The error is resolved by
		/// ignoring all such arcs except the one with the highest priority value.</para>
		/// <para>It is an error for there to be use="prohibited" and another arc (of any use)
		/// with the same arcrole, from, and to (see priority attribute).</para>
		/// </summary>
		/// <value>
		/// A user requirement to be used.
		/// If the specified value is not "optional", "prohibited", XBRLIllegalArgumentException is thrown.
		/// </value>
		/// <exception cref="XBRLIllegalArgumentException">Thrown in Use when the specified value is not "optional", "prohibited". This exception is not thrown in filer mode;</exception>
		public virtual System.String Use
		{
			set
			{
				// Null resets to optional rather than clearing. Even so, the value is marked as
				// specified.
				if (value == null)
				{
					use = Arc_Fields.USE_OPTIONAL;
				}
				else if (XBRLStringManager.isUseAttr(value))
				{
					use = value;
				}
				else
				{
					throw new XBRLIllegalArgumentException(4104, new System.String[]{value});
				}
				// This is set on every successful assignment, including null. It is never reached
				// when the setter throws.
				m_isUseSpecified = true;
			}

			get
			{
				return this.use;
			}
		}

		/// <summary>
		/// This is a flag to specify whether the user attribute, Use, is actually specified.
		/// </summary>
		/// <value>
		/// "true" if the user attribute is specified, "false" otherwise;
		/// </value>
		public virtual bool UseSpecified
		{
			set
			{
				m_isUseSpecified = value;
			}
			get
			{
				return m_isUseSpecified;
			}
		}

		/// <summary>
		/// Specify a prioity of this object.
		/// <para>Provides a means to specify which arcs with the same arc role, from, to, title, and xml:lang
		/// will govern.</para>
		/// <para>It is considered an error when arcs with the same arcrole, from, to, title, and xml:lang, but
		/// different values for priority, also specify redundant non-conflicting information [e.g.
		/// showing resource 1 at actuate onLoad and resource 1 at actuate onRequest], the information
		/// in the arc with the highest priority is ignored.</para>
		/// </summary>
		/// <value>An integer to be used as a priority value.</value>
		/// <remarks>
		/// The arc within an extended link is considered higher priority than the arc with lower priority value. When two arcs
		/// have the same values for arcrole, title, and xml:lang, the one with the
		/// smallest priority value is ignored. If priority is not specified, 0 will be taken.
		/// </remarks>
		public virtual int Priority
		{
			set
			{
				// Any int is accepted. Changing priority does not reset the signature, because
				// priority is not part of it.
				priority = value;
				m_isPrioritySpecified = true;
			}

			get
			{
				return priority;
			}
		}

		/// <summary>
		/// This is a flag to specify whether the user attribute, Priority, is actually specified.
		/// </summary>
		/// <value>
		/// "true" if the user attribute is specified, "false" otherwise;
		/// </value>
		public virtual bool PrioritySpecified
		{
			get
			{
				return m_isPrioritySpecified;
			}
			set
			{
				m_isPrioritySpecified = value;
			}
		}

		/// <summary>
		/// Sets a specified order value where weight is equal to zero in a specifed extended link.
		/// </summary>
		/// <value>An order value to be used.</value>
		public virtual Double Order
		{
			set
			{
				// Infinity and NaN are rejected, so the signature always holds a finite number.
				if (Double.IsInfinity(value) || Double.IsNaN(value))
				{
					throw new XBRLIllegalArgumentException(4105, new System.String[]{Utils.ToStringWithTrailingZero(value)});
				}
				order = value;
				m_isOrderSpecified = true;

				// Order is part of the signature, so the cached value must be dropped.
				attrChanged();
			}

			get
			{
				return order;
			}
		}

		/// <summary>
		/// This is a flag to specify whether the user attribute, Order, is actually specified.
		/// </summary>
		/// <value>
		/// "true" if the user attribute is specified, "false" otherwise;
		/// </value>
		public virtual bool OrderSpecified
		{
			set
			{
				m_isOrderSpecified = value;
			}
			get
			{
				return m_isOrderSpecified;
			}
		}
		#endregion
		#endregion

		#region XWand Common API
		#region Implementation for Arc interface (XWand)
		/// <summary>
		/// Gets the linkbase in which this object is defined.
		/// </summary>
		/// <returns>A extended link in which this object is defined.</returns>
		public virtual XBRLDocument OwnerDocument
		{
			get
			{
				return OwnerXLinkDecl.OwnerDocument;
			}
		}

		/// <summary>
		/// Gets the extended link in which this object is defined.
		/// </summary>
		/// <returns>A extended link in which this object is defined.</returns>
		public virtual XLinkDecl OwnerXLinkDecl
		{
			get
			{
				return xlDecl;
			}
		}

		/// <summary>
		/// Gets the set of taxonomies related to this object.
		/// </summary>
		/// <value>a taxonomy set related to this object</value>
		protected internal virtual TaxonomySetImpl TaxonomySet
		{
			get
			{
				XBRLDocument doc = this.xlDecl.OwnerDocument;
				return XBRLUtils.getRelatedTaxonomySet(doc);
			}
		}

		/// <summary>
		/// A String object for the identification of an arc object.
		/// </summary>
		[NonSerializedAttribute()]
		private String m_signature = null;	// effective only if TRUE
		/// <summary>
		/// Snapshot of the user-attribute signature used to build m_signature. A mismatch on the
		/// next read invalidates the cache.
		/// </summary>
		[NonSerializedAttribute()]
		private String m_uaSig = null;		// effective only if TRUE
		/// <summary>
		/// Snapshot of the owning link's role. The role can change without notifying this arc, so
		/// it is compared on each read.
		/// </summary>
		[NonSerializedAttribute()]
		private String m_xlDeclSig = null;	// effective only if TRUE

		/// <summary>
		/// Returns the internal identifier for this object.
		/// </summary>
		/// <returns>A String object for the internal identifier of this object.</returns>
		/// <remarks>It is used by the internally.</remarks>
		public virtual System.String Signature
		{
			get
			{
				// The user-attribute signature is computed outside the lock, because
				// ArcAttrListImpl locks on its own instance.
				UserAttrList ual = hasUserAttrs() ? this.UserAttrs : null;
				System.String uaSig = ual != null ? ((ArcAttrListImpl) ual).Signature : XBRLWords_Fields.W_EMPTY;

				lock (this)
				{
					// to see if the condition may change without take a look at m_uaSig & m_xlDeclSig.
					if (m_signature != null && !uaSig.Equals(m_uaSig))
					{
						m_signature = null;
					}
				
					// to see if the condition may change without take a look at m_uaSig & m_xlDeclSig.
					System.String xlDeclSig = OwnerXLinkDecl.Role;
					if (m_signature != null && !xlDeclSig.Equals(m_xlDeclSig))
					{
						m_signature = null;
					}

					if (m_signature == null)
					{
						// Both snapshots are stored together with the signature so that later
						// reads can detect staleness.
						m_uaSig = uaSig;
						m_xlDeclSig = xlDeclSig;
						m_signature = getSignature_sub(xlDeclSig, uaSig);
					}
					return m_signature;
				}
			}
		}

		/// <summary>
		/// Compute a signature in terms of "role + arcrole + order + user-attributes".
		/// </summary>
		/// <returns>a signature of this object</returns>
		protected internal virtual System.String getSignature_sub(System.String xlDeclSig, System.String uaSig)
		{
			// A null arcrole becomes the non-null string from getNonNullString, keeping the
			// segment count fixed.
			System.String arcrole = Utils.getNonNullString(Arcrole);
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			buffer.Append('^');
			buffer.Append(xlDeclSig); // vital to equals() of an object from which a specified linkrole should be referred.
			buffer.Append('^');
			buffer.Append(arcrole);  // vital to equals() of an object from which a specified arcrole should be referred.
			buffer.Append('^');
			// Order is formatted by StringBuilder using the current culture, so the decimal
			// separator may vary between threads or machines.
			buffer.Append(Order/*floating*/);   // vital to equals() of an object from which a specified order should be referred.
			// The user-attribute part is wrapped in braces after a caret. Example:
			// "^role^arcrole^1^{^{u}a=1}".
			buffer.Append("^{");
			buffer.Append(uaSig);    // vital to equals() of an object from which a specified set of user-defined attributes should be referred.
			buffer.Append("}");
			return buffer.ToString();
		}

		/// <summary>
		/// Returns the xlink type of this arc.
		/// </summary>
		/// <returns>A LinkType object for the xlink type of this arc.</returns>
		public abstract LinkType ArcType {get;}

		/// <summary>
		/// Specifies an XLink arcrole of this object and checks whether the arcrole is specified to fit the appropriate semantics.
		/// The source and destination resources must be appropriate for the arcrole in question.
		/// <para>
		/// If the arcrole does not conform to this constraint (for example, because it requires linking an 
		/// ELEMENT to a RESOURCE, but the source at the "from" target is not a RESOURCE, or because it
		/// requires linking a ELEMENT to anything), an XBRLDataException will be thrown when the Taxonomy object 
		/// is created.
		/// </para>
		/// </summary>
		/// <value>A URI string for the arcrole.</value>
		/// <exception cref="XBRLIllegalArgumentException">Thrown in an arc construction if the specified arcrole is not suitable for the purpose of this arc.</exception>
		public virtual System.String Arcrole
		{
			set
			{
				// check & normalize
				System.String candidate = value;
				// The owning link's document resolves the arcrole against declared arcrole types.
				XBRLDocument doc = this.xlDecl.OwnerDocument;
				ArcroleTypeInt arcroleType = null;
				if (candidate != null)
				{
					arcroleType = (ArcroleTypeInt)XBRLUtils.getArcroleTypeByArcroleURI(doc, candidate);
					// Standard arcroles for this ArcType skip the checks. Other arcroles must be
					// declared, and if an expanded name is known, it must be listed in the type's
					// usedOn.
					if(!XBRLStringManager.isArcrole(candidate, this.ArcType))
					{
						System.String expandedName = ExpandedName;
						if (arcroleType != null)
						{
							if (expandedName != null)
							{
								if(!arcroleType.hasUsedOn(expandedName))
								{
									throw new XBRLIllegalArgumentException(4100, new System.String[]{candidate, expandedName});
								}
							}
						}
						else
						{
							// An undeclared non-standard arcrole is rejected even when the
							// expanded name is null.
							throw new XBRLIllegalArgumentException(4101, new System.String[]{candidate, expandedName});
						}
					}
				}
				// The resolved type's URI is stored when one exists. Otherwise the interned
				// candidate is stored, so null remains null.
				this.m_arcrole = (arcroleType != null) ? arcroleType.ArcroleURI : Utils.intern(candidate);

				attrChanged();
			}

			get
			{
				return m_arcrole;
			}

		} // end Arcrole

		/// <summary>
		/// Returns the arcrole type of this arc.
		/// </summary>
		/// <value>An arcrole type defined for this arc; if this object is unresolved, null is specified.</value>
		public virtual ArcroleTypeInt ArcroleType
		{
			get
			{
				XBRLDocument doc = this.OwnerDocument;
				System.String arcrole = Arcrole;
				// Resolved on every read, with no caching. Null is returned when the arcrole is
				// null or undeclared.
				return (arcrole != null) ? (ArcroleTypeInt)XBRLUtils.getArcroleTypeByArcroleURI(doc, arcrole) : null;
			}
		}

		/// <summary>
		/// Gets the namespace URI of this arc.
		/// </summary>
		public abstract System.String NamespaceURI {get;}

		/// <summary>
		/// Gets the local name of this arc.
		/// </summary>
		public abstract System.String LocalName {get;}
		#endregion

		#region Implementation for TitleHolder interface
		/// <summary>
		/// Appends the specified title object at the end of the Title list.
		/// </summary>
		/// <param name="title">a title object</param>
		public void addTitle(Title title)
		{
			// These title mutators create the holder without the lock used by Titles.
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			m_titleHolder.addTitle(title);
		}

		/// <summary>
		/// Inserts the specified title object before the specified reference object.
		/// </summary>
		/// <param name="title">a title object to be added</param>
		/// <param name="ref">a reference object before which title is added</param>
		/// <exception cref="XBRLDataException">ref object is passed but it does not exist in Title list.</exception>
		public void insertTitle(Title title, Title ref_Renamed)
		{
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			m_titleHolder.insertTitle(title, ref_Renamed);
		}

		/// <summary>
		/// Removes the specified title object from the Title list.
		/// </summary>
		/// <param name="title">a title object to be removed</param>
		/// <returns>true if exist, false if not</returns>
		public bool removeTitle(Title title)
		{
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			return m_titleHolder.removeTitle(title);
		}

		/// <summary>
		/// Indicates whether this object has titles.
		/// </summary>
		/// <returns>true if this object has titles, false if not.</returns>
		public bool hasTitles()
		{
			// This does not create the holder, so hasTitles can be called without allocating.
			return m_titleHolder != null && m_titleHolder.hasTitles();
		}
		#endregion
		#endregion

		#region Member variable
		/// <summary>
		/// Holds the subordinate XLinkDecl object.
		/// </summary>
		protected internal XLinkDeclInt xlDecl;

		/// <summary>
		/// The arcrole of this object.
		/// </summary>
		protected internal System.String m_arcrole;

		private System.String title;
		
		private TitleHolderImpl m_titleHolder;

		private String actuate;

		private String show;

		private String use;
		private bool   m_isUseSpecified;

		private int priority;
		private bool   m_isPrioritySpecified;

		private double order;
		private bool   m_isOrderSpecified;

		/// <summary>
		/// The UserAttrList object stores user-defined attribute collection
		/// for the owner object.
		/// </summary>
		protected internal UserAttrList m_atts;

		#endregion
	
		/// <summary>
		/// Construct the object.
		/// </summary>
		/// <param name="xlDecl">an XLinkDeclImpl object</param>
		/// <exception cref="NullReferenceException">Thrown if the specified "xlDecl" is null.</exception>
		public ArcImpl(XLinkDeclInt xlDecl)
		{
			// The link is required because OwnerDocument, Validator, DataProperties and the
			// signature all read through it.
			if (xlDecl == null)
			{
				throw new NullReferenceException();
			}
			this.xlDecl = xlDecl;

			// Defaults: use is optional, priority is 0 and order is 1. None of them is marked as
			// specified.
			this.use = Arc_Fields.USE_OPTIONAL;
			this.priority = 0;
			this.order = 1d;
		}

		/// <summary>
		/// Indicates whether this object has any user-defined attributes.
		/// </summary>
		/// <returns>true if this object has user-defined attributes, false if not.</returns>
		public virtual bool hasUserAttrs()
		{
			// An empty list reports false, so the signature and clone treat it the same as having
			// no list.
			return m_atts != null && m_atts.Length > 0;
		}

		/// <summary>
		/// Clones this object to the destination extended link.
		/// </summary>
		/// <param name="xlDecl">a destination extended link</param>
		/// <returns>new Arc object</returns>
		public virtual Arc clone(XLinkDecl xlDecl)
		{
			// The clone is created by the destination link. The arcrole setter validates against
			// that link's document and may throw.
			Arc dupe = xlDecl.createArc(this.ArcType);
			dupe.Actuate = this.Actuate;
			// Assignment order matters only for exceptions: a failure leaves dupe partly filled
			// and already created in xlDecl.
			dupe.Arcrole = this.Arcrole;
			dupe.Order = this.Order;
			dupe.Priority = this.Priority;
			dupe.Show = this.Show;
			dupe.Title = this.Title;
			// Assigning Use through the setter always marks the clone's Use as specified. The same
			// applies to Priority and Order.
			dupe.Use = this.Use;

			/* start: Titles */
			if (hasTitles())
			{
				TitleList srcList = this.Titles;
				int srcOffset = 0;
				int srcLength = srcList.size();
				for (/**/; srcOffset < srcLength; srcOffset++)
				{
					Title title = srcList.get(srcOffset);
					// Title objects are added by reference, not copied, so source and clone share
					// them.
					dupe.addTitle(title);
				}
			}
			/*   end: Titles */

			/* start: UserAttrs */
			if (hasUserAttrs())
			{
				UserAttrList srcList = this.UserAttrs;
				UserAttrList dstList = dupe.UserAttrs;
				for (int i=0, len=srcList.Length; i<len; i++)
				{
					System.String namespaceURI = srcList.getNamespaceURI(i);
					System.String localName = srcList.getLocalName(i);
					System.String value_Renamed = srcList.getValue(i);
					// Each name and value goes through the clone's setAttribute, so the clone's
					// settable checks apply.
					dstList.setAttribute(namespaceURI, localName, value_Renamed);
				}
			}
			/*   end: UserAttrs */

			return dupe;
		}

		/// <summary>
		/// Resets the signature for this object.
		/// </summary>
		protected internal void attrChanged()
		{
			// This locks on this, the same monitor the Signature getter uses, so a reset cannot
			// interleave with a recompute.
			lock (this)
			{
				m_signature = null;
			}
		}

		/// <summary>
		/// Returns the expanded name of this object.
		/// </summary>
		/// <returns>An expanded name of this object.</returns>
		/// <remarks>If only XBRL linkbase instance's are resolved, this method returns null even if this object is resolved.</remarks>
		protected internal abstract System.String ExpandedName {get;}

		/// <summary>
		/// Returns the validator for this object.
		/// </summary>
		/// <value>the validator for this object</value>
		protected internal virtual XBRLValidator Validator
		{
			get
			{
				return this.xlDecl.Validator;
			}
		}

		/// <summary>
		/// Returns the data handling properties for this object.
		/// </summary>
		/// <value>the data handling properties for this object</value>
		protected internal virtual XBRLDataProperties DataProperties
		{
			get
			{
				return xlDecl.DataProperties;
			}
		}

		/// <summary>
		/// An implementation of the overwritten toString method.
		/// </summary>
		/// <returns>A String snippet taken from the XML document in which this relationship arc is defined, if any;.</returns>
		public override System.String ToString()
		{
			System.String arcrole = Arcrole;
			System.String result = XBRLWords_Fields.W_EMPTY;
			if (arcrole != null)
			{
				// Only the arcrole is shown. Without one, this falls back to object.ToString.
				result += "(arcrole='"+arcrole+"')";
			}
			if (result.Length > 0)
			{
				return result;
			}
			return base.ToString();
		}

		/// <summary>
		/// An implementation of the overwritten UserAttrs method.
		/// </summary>
		/// <value>A UserAttrList object for the user attribute information.</value>
		public virtual UserAttrList UserAttrs
		{
			get
			{
				if (m_atts != null)
				{
					return m_atts;
				}

				lock (this)
				{
					// Double-checked creation ensures only one attribute list per arc, because the
					// signature casts it to ArcAttrListImpl.
					if (m_atts == null)
					{
						m_atts = new ArcAttrListImpl(this);
					}
					return m_atts;
				}
			}
		}
	} // end ArcImpl
}
