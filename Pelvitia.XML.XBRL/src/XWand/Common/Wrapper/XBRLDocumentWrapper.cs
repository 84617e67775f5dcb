using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.wrapper;

namespace Pelvitia.XML.XBRL.XWand.Common.Wrapper
{
	/// <summary>
	/// Abstract base class for wrapper classes of
	/// <tt>XBRLDocument</tt>s.
	/// </summary>
	[Serializable()]
	public abstract class XBRLDocumentWrapper : XBRLDocumentInt, XBRLDocument
	{
		// --------------------
		// Internal Variables
		// --------------------
		/// <summary>
		/// Array of <tt>XBRLDocumentList</tt>s of wrapped linkbase
		/// documents.
		/// </summary>
		protected internal XBRLDocumentListImpl[] m_wrpLinkbaseLists = null;
		/// <summary>
		/// <tt>XLinkDeclList</tt> of wrapped <tt>XLinkDecl</tt>s.
		/// </summary>
		protected internal XLinkDeclListImpl m_wrpXlDeclList;
		/// <summary>
		/// <tt>RoleTypeList</tt> of wrapped <tt>RoleType</tt>s.
		/// </summary>
		protected internal RoleTypeListImpl m_wrpRoleTypeList = null;
		/// <summary>
		/// <tt>ArcroleTypeList</tt> of wrapped <tt>ArcroleType</tt>s.
		/// </summary>
		protected internal ArcroleTypeListImpl m_wrpArcroleTypeList = null;
		/// <summary>
		/// <tt>TaxonomySetWrapper</tt>.
		/// </summary>
		protected internal TaxonomySetWrapper m_taxonomySet;

		/// <summary>
		/// Invalidity.
		/// </summary>
		private bool m_invalid = false;
		/// <summary>
		/// The wrapped <tt>XBRLDocument</tt>.
		/// </summary>
		private XBRLDocument m_orgXbrlDoc;
		/// <summary>
		/// System ID of this document wrapper.
		/// </summary>
		private string m_sysId;

		// ----------------------
		// Constructor
		// ----------------------
		public XBRLDocumentWrapper(TaxonomySetWrapper taxonomySet, XBRLDocument orgXbrlDoc)
		{
			m_taxonomySet = taxonomySet;
			m_orgXbrlDoc = orgXbrlDoc;

			// There is one slot per link type value from LINK_TYPE_UNSPECIFIED through 5, so six
			// slots. Both loops below and getLinkbases index this array by the enum's integer
			// value.
			m_wrpLinkbaseLists = new XBRLDocumentListImpl[6];
			this.m_sysId = orgXbrlDoc.SystemId;

			LinkType ltype;
			XBRLDocumentList orgLinkbases;
			// Each list is only sized to the original's count here. It is filled later in init, so
			// getLinkbases returns empty lists until init has run.
			for (ltype = LinkType.LINK_TYPE_UNSPECIFIED; ltype <= LinkType.LINK_TYPE_MAX; ltype++)
			{
				orgLinkbases = m_orgXbrlDoc.getLinkbases(ltype);
				m_wrpLinkbaseLists[(int)ltype] = new XBRLDocumentListImpl(orgLinkbases.size());
			}

			XLinkDeclList orgXlDecls = m_orgXbrlDoc.XLinkDecls;
			// The list is created empty with capacity for the original's declarations.
			// initXLinkDecls fills it, so XLinkDecls stays empty until init runs.
			m_wrpXlDeclList = new XLinkDeclListImpl(orgXlDecls.size());
		}

		// -----------------------
		// XBRLDocumentInt methods
		// -----------------------
		/// <summary>
		/// Initializes thie wrapper object.
		/// </summary>
		/// <param name="procInfo"> <tt>ProcessInformation</tt> object
		/// containing information of document processing
		/// </param>
		/// \addindex &lt;<internal-method-subject>idx_init</> method relating to wrapper object&gt;
		/// \addindex &lt;b><em>init</> in subject <internal-method-subject>idx_init</> method relating to wrapper object&gt;
		public virtual void init(ProcessInformation procInfo)
		{
			// Linkbases are wrapped before the XLink declarations. Wrapping a linkbase can run its
			// own init, which may reach this document back through the shared cache, so the cache
			// entries for this document are expected to be in place before init is called.
			LinkType ltype;
			for (ltype = LinkType.LINK_TYPE_UNSPECIFIED; ltype <= LinkType.LINK_TYPE_MAX; ltype++)
			{
				initLinkbases(ltype, procInfo);
			}
			// The XLink declaration wrappers are built fresh on every call and are not cached.
			// Calling init twice would append a second set of wrappers, and a second set of
			// linkbases.
			initXLinkDecls();
		}

		// -------------------
		// XBRLDocument methods
		// -------------------
		/// <summary>
		/// Returns system ID of this document.
		/// </summary>
		/// <returns> system ID
		/// </returns>
		/// <seealso cref=".setSystemId(String)"/>
		public virtual string SystemId
		{
			// Unlike the other properties, the system ID is a copy taken at construction and can
			// be changed on the wrapper. Setting it does not touch the original, and the
			// original's later changes do not reach the wrapper.
			get
			{
				return this.m_sysId;
			}
			set
			{
				this.m_sysId = value;
			}
		}

		/// <summary>
		/// Returns schema location property defined in the
		/// element <tt><a href="Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchemaElement.html#schemaLocation">schemaLocation<a></tt>.
		/// </summary>
		/// <returns> schema location
		/// </returns>
		/// <seealso cref=".setSchemaLocation(String)"/>
		/// <seealso cref=".addSchemaLocationEntry(String,String)"/>
		/// <seealso cref=".removeSchemaLocationEntry(String,String)"/>
		public virtual string SchemaLocation
		{
			get
			{
				return m_orgXbrlDoc.SchemaLocation;
			}
			// Every mutator on this wrapper throws NotSupportedException, which matches ReadOnly
			// always returning true.
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns number of entries of schema location.
		/// </summary>
		/// <returns> the number(0 or greater) of entries
		/// </returns>
		public virtual int SchemaLocationEntryCount
		{
			get
			{
				return m_orgXbrlDoc.SchemaLocationEntryCount;
			}
		}

		/// <summary>
		/// Returns ID (<tt>id</tt> attribute value) of document element.
		/// </summary>
		/// <returns> ID of document element
		/// </returns>
		/// <seealso cref=".setId(String)"/>
		public virtual string Id
		{
			get
			{
				return m_orgXbrlDoc.Id;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns language (<tt>xml:lang</tt> attribute value)
		/// of document element.
		/// </summary>
		/// <returns> language
		/// </returns>
		/// <seealso cref=".setLanguage(String)"/>
		/// <seealso cref=".getEffectiveLanguage()"/>
		public virtual string Language
		{
			get
			{
				return m_orgXbrlDoc.Language;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns base URI (<tt>xml:base</tt> attribute value)
		/// of document element.
		/// </summary>
		/// <returns> base URI
		/// </returns>
		/// <seealso cref=".setBaseURI(String)"/>
		public virtual string BaseURI
		{
			get
			{
				return m_orgXbrlDoc.BaseURI;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Returns <tt>ArcroleTypeList</tt> of <tt>ArcroleType</tt>s referenced
		/// in this document.
		/// </summary>
		/// <returns> <tt>ArcroleTypeList</tt> of referenced <tt>ArcroleType</tt>s
		/// </returns>
		public virtual ArcroleTypeList ReferencedArcroleTypes
		{
			get
			{
				// The list is built lazily on first read and kept. It is not rebuilt afterwards,
				// so later changes to the original's referenced arcrole types are not reflected.
				if (m_wrpArcroleTypeList != null)
				{
					return m_wrpArcroleTypeList;
				}

				lock (this)
				{
					// The field is checked again under the lock because another thread may have
					// built the list while this one waited. Without the second check the list
					// would be built twice.
					if (m_wrpArcroleTypeList == null)
					{
						ArcroleTypeList orgArcroleTypeList = m_orgXbrlDoc.ReferencedArcroleTypes;
						// The list is filled first and then assigned, so a reader that passes the
						// unlocked check above never sees a partly filled list.
						ArcroleTypeListImpl list = new ArcroleTypeListImpl();
						for (int i = 0, n = orgArcroleTypeList.size(); i < n; i++)
						{
							ArcroleType orgArcroleType = orgArcroleTypeList.get(i);
							ArcroleType wrpArcroleType = null;
							wrpArcroleType = (ArcroleType)m_taxonomySet.getWrpObj(orgArcroleType);
							// On a cache miss, the arcrole type is looked up by its URI in the
							// wrapped owner schema, which is created first if needed. That reuses
							// the schema's own wrapper instead of making a second one. A null URI
							// skips this lookup.
							if (wrpArcroleType == null)
							{
								XMLSchema orgSchema = orgArcroleType.OwnerXMLSchema;
								XMLSchema wrpSchema = TaxonomySet.getWrpSchemaPutIfNeeded(orgSchema);
								if (wrpSchema != null && orgArcroleType.ArcroleURI != null)
								{
									wrpArcroleType = wrpSchema.getArcroleTypeByArcroleURI(orgArcroleType.ArcroleURI);
									if (wrpArcroleType != null)
									{
										// Only the original-to-wrapper direction is stored here.
										// The wrapper already belongs to the schema, and its
										// reverse mapping is left to whoever created it.
										TaxonomySet.putWrpObj(orgArcroleType, wrpArcroleType);
									}
								}
							}
							// This is the last resort: a standalone wrapper is created. It assumes
							// the owner schema's wrapper is already in the cache, because the cast
							// result is passed straight to the constructor.
							if (wrpArcroleType == null)
							{
								// --------------------
								// Wrap the ArcroleType
								// --------------------
								XMLSchemaWrapper wrpSchema = (XMLSchemaWrapper)m_taxonomySet.getWrpObj(orgArcroleType.OwnerXMLSchema);
								wrpArcroleType = new ArcroleTypeWrapper(wrpSchema, orgArcroleType);

								// --------------------------------
								// Store the wrapped ArcroleType to the
								// wrapper-object cache.
								// --------------------------------
								m_taxonomySet.putWrpObj(orgArcroleType, wrpArcroleType);
								// --------------------------------
								// Store the original ArcroleType to the
								// original-object cache.
								// --------------------------------
								m_taxonomySet.putOrgObj(wrpArcroleType, orgArcroleType);
							}
							list.add(wrpArcroleType);
						}
						m_wrpArcroleTypeList = list;
					}
					return m_wrpArcroleTypeList;
				}
			}
		}

		/// <summary>
		/// Returns <tt>RoleTypeList</tt> of <tt>RoleType</tt>s referenced
		/// in this document.
		/// </summary>
		/// <returns> <tt>RoleTypeList</tt> of referenced <tt>RoleType</tt>s
		/// </returns>
		public virtual RoleTypeList ReferencedRoleTypes
		{
			get
			{
				// The list is built lazily and kept, with the same pattern and the same limits as
				// ReferencedArcroleTypes.
				if (m_wrpRoleTypeList != null)
				{
					return m_wrpRoleTypeList;
				}

				lock (this)
				{
					if (m_wrpRoleTypeList == null)
					{
						RoleTypeList orgRoleTypeList = m_orgXbrlDoc.ReferencedRoleTypes;
						RoleTypeListImpl list = new RoleTypeListImpl();
						for (int i = 0, n = orgRoleTypeList.size(); i < n; i++)
						{
							RoleType orgRoleType = orgRoleTypeList.get(i);
							RoleType wrpRoleType = null;
							wrpRoleType = (RoleType)m_taxonomySet.getWrpObj(orgRoleType);
							if (wrpRoleType == null)
							{
								XMLSchema orgSchema = orgRoleType.OwnerXMLSchema;
								// On a cache miss the role type is found by its URI in the wrapped
								// owner schema, so the schema's own wrapper is reused. A null URI
								// or schema falls through to creating a new wrapper below.
								XMLSchema wrpSchema = TaxonomySet.getWrpSchemaPutIfNeeded(orgSchema);
								if (wrpSchema != null && orgRoleType.RoleURI != null)
								{
									wrpRoleType = wrpSchema.getRoleTypeByRoleURI(orgRoleType.RoleURI);
									if (wrpRoleType != null)
									{
										TaxonomySet.putWrpObj(orgRoleType, wrpRoleType);
									}
								}
							}
							// A new wrapper is created and registered in both cache directions, so
							// later reads of the original from any document resolve to this same
							// object.
							if (wrpRoleType == null)
							{
								// --------------------
								// Wrap the RoleType
								// --------------------
								XMLSchemaWrapper wrpSchema = (XMLSchemaWrapper)m_taxonomySet.getWrpObj(orgRoleType.OwnerXMLSchema);
								wrpRoleType = new RoleTypeWrapper(wrpSchema, orgRoleType);

								// --------------------------------
								// Store the wrapped RoleType to the
								// wrapper-object cache.
								// --------------------------------
								m_taxonomySet.putWrpObj(orgRoleType, wrpRoleType);
								// --------------------------------
								// Store the original RoleType to the
								// original-object cache.
								// --------------------------------
								m_taxonomySet.putOrgObj(wrpRoleType, orgRoleType);
							}
							list.add(wrpRoleType);
						}
						m_wrpRoleTypeList = list;
					}
					return m_wrpRoleTypeList;
				}
			}
		}

		/// <summary>
		/// Returns <tt>XLinkDeclList</tt> of <tt>XLinkDecl</tt>s
		/// defined in this document.
		/// </summary>
		/// <returns> <tt>XLinkDeclList</tt> of defined <tt>XLinkDecl</tt>s
		/// </returns>
		/// <seealso cref="#getXLinkDeclsByRole(String)"/>
		/// <seealso cref="#addXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#insertXLinkDecl(XLinkDecl,XLinkDecl)"/>
		/// <seealso cref="#removeXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#createXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl(String,String)"/>
		public virtual XLinkDeclList XLinkDecls
		{
			get
			{
				return m_wrpXlDeclList;
			}
		}

		/// <summary>
		/// Returns <tt>Iterator</tt> of namespace URIs of this document.
		/// </summary>
		public virtual IEnumerator NamespaceURIs
		{
			get
			{
				return m_orgXbrlDoc.NamespaceURIs;
			}
		}

		public virtual XBRLDocumentType DocumentType
		{
			get
			{
				return m_orgXbrlDoc.DocumentType;
			}
		}

		/// <summary>
		/// Returns read-only state of this <tt>XBRLDocument</tt>.
		/// </summary>
		public virtual bool ReadOnly
		{
			// This is always true for any wrapper, whatever the state of the original document.
			get
			{
				return true;
			}
		}

		/// <exclude/>
		public virtual bool Invalid
		{
			get
			{
				return m_invalid;
			}
			// This flag is held on the wrapper only and is never passed to the original.
			set
			{
				m_invalid = value;
			}
		}

		/// <summary>
		/// Returns the taxonomy set which this <tt>XBRLDocument</tt> belongs to.
		/// </summary>
		/// <returns> the owner taxonomy set
		/// </returns>
		/// <summary>
		/// The taxonomy set view that holds this document.
		/// </summary>
		public virtual Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet OwnerTaxonomySet
		{
			get { return m_taxonomySet; }
		}

		public virtual TaxonomySetWrapper TaxonomySet
		{
			get
			{
				return m_taxonomySet;
			}
		}

		/// <summary>
		/// Adds an entry of schema location to the end of schema location entry list.
		/// </summary>
		/// <param name="namespaceURI"> namespace URI of an entry 
		/// </param>
		/// <param name="systemId"> system ID of an entry
		/// </param>
		/// <seealso cref=".getSchemaLocationEntryNamespaceURI(int)"/>
		/// <seealso cref=".getSchemaLocationEntrySystemId(int)"/>
		/// <seealso cref=".removeSchemaLocationEntry(int)"/>
		public void addSchemaLocationEntry(string namespaceURI, string systemId)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns namespace URI of an entry of schema location
		/// with the specified index.
		/// </summary>
		/// <param name="index"> index of an entry to be returned
		/// </param>
		/// <returns> namespace URI
		/// </returns>
		/// <seealso cref=".addSchemaLocationEntry(String,String)"/>
		/// <seealso cref=".getSchemaLocationEntrySystemId(int)"/>
		/// <seealso cref=".removeSchemaLocationEntry(int)"/>
		public string getSchemaLocationEntryNamespaceURI(int index)
		{
			return m_orgXbrlDoc.getSchemaLocationEntryNamespaceURI(index);
		}

		/// <summary>
		/// Returns system ID of an entry of schema location
		/// with the specified index.
		/// </summary>
		/// <param name="index"> index of an entry to be returned
		/// </param>
		/// <returns> system ID
		/// </returns>
		/// <seealso cref=".addSchemaLocationEntry(String,String)"/>
		/// <seealso cref=".getSchemaLocationEntryNamespaceURI(int)"/>
		/// <seealso cref=".removeSchemaLocationEntry(int)"/>
		public string getSchemaLocationEntrySystemId(int index)
		{
			return m_orgXbrlDoc.getSchemaLocationEntrySystemId(index);
		}

		/// <summary>
		/// Removes an entry of schema location with the specified index.
		/// 
		/// <para>This method does nothing if there is no entry with the specified index.
		/// 
		/// </para>
		/// </summary>
		/// <param name="index"> index of an entry to be removed
		/// </param>
		/// <seealso cref=".getSchemaLocationEntryNamespaceURI(int)"/>
		/// <seealso cref=".getSchemaLocationEntrySystemId(int)"/>
		/// <seealso cref=".addSchemaLocationEntry(String,String)"/>
		public void removeSchemaLocationEntry(int index)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns true if the specified ID is used by another element in
		/// this document, false otherwise.
		/// </summary>
		/// <param name="id"> ID to be checked whether used or not
		/// </param>
		/// <returns> true if the ID is used, false otherwise
		/// </returns>
		public bool isIdUsed(string id)
		{
			return m_orgXbrlDoc.isIdUsed(id);
		}

		/// <summary>
		/// Returns <tt>XBRLDocumentList</tt> of linkbase documents
		/// with the specified link type which are referenced from
		/// this document.
		/// </summary>
		/// <param name="linkType"> link type of a <tt>XLinkDecl</tt> representing
		/// a group of links
		/// </param>
		/// <returns> <tt>XBRLDocumentList</tt> of referenced linkbase documents
		/// </returns>
		/// <seealso cref=".addLinkbase(LinkType,Linkbase)"/>
		/// <seealso cref=".insertLinkbase(LinkType,Linkbase,Linkbase)"/>
		/// <seealso cref=".removeLinkbase(LinkType,Linkbase)"/>
		public XBRLDocumentList getLinkbases(LinkType linkType)
		{
			// There is no range check. A link type outside 0 to 5 fails with an index exception,
			// and the list is empty until init has run.
			return m_wrpLinkbaseLists[(int)linkType];
		}

		private void initLinkbases(LinkType linkType, ProcessInformation procInfo)
		{
			XBRLDocumentList orgLinkbases = m_orgXbrlDoc.getLinkbases(linkType);
			for (int i = 0, n = orgLinkbases.size(); i < n; i++)
			{
				Linkbase orgLinkbase = (Linkbase)orgLinkbases.get(i);
				// A linkbase can be referenced from several documents. The shared wrapper cache is
				// checked first so that every referrer gets the same wrapper object instead of a
				// duplicate.
				LinkbaseInt wrpLinkbase = (LinkbaseInt)m_taxonomySet.getWrpObj(orgLinkbase);
				if (wrpLinkbase == null)
				{
					try
					{
						// The key is the escaped absolute form of the original's system ID, so a
						// linkbase already wrapped during this processing run is found even when
						// its system ID was written in another form. Any exception from the
						// conversion or the lookup is swallowed, and the search moves on to the
						// next source.
						wrpLinkbase = (LinkbaseInt)procInfo.sysIdToLbMap[(object)
						        Utils.toEscapedAbsoluteURIString(orgLinkbase.SystemId)];
					}
					catch (Exception)
					{
					}
					// This is the second fallback: a wrapper the taxonomy set already holds under
					// the original's system ID, matched as given and not escaped.
					if (wrpLinkbase == null)
					{
						wrpLinkbase = (LinkbaseInt)m_taxonomySet.getLinkbaseBySystemId(orgLinkbase.SystemId);
					}
					// No existing wrapper was found anywhere, so a new one is made. Both cache
					// entries are written before init is called, so a linkbase that leads back to
					// this one during its own init finds the wrapper and does not wrap it again.
					if (wrpLinkbase == null)
					{
						// Wrap the Linkbase
						wrpLinkbase = new LinkbaseWrapper(m_taxonomySet, orgLinkbase);

						// Store the wrapped Linkbase to the wrapper-object cache.
						m_taxonomySet.putWrpObj(orgLinkbase, wrpLinkbase);
						// Store the original Linkbase to the original-object cache.
						m_taxonomySet.putOrgObj(wrpLinkbase, orgLinkbase);

						// Initialize the wrapper linkbase object
						((LinkbaseWrapper)wrpLinkbase).init(procInfo);
					}
					else
					{
						// A wrapper found by system ID stands in for this original. The original
						// is registered as skipped, and both cache directions are mapped to the
						// found wrapper so later lookups of this original resolve to it.
						m_taxonomySet.registSkipDocument(orgLinkbase);
						m_taxonomySet.putWrpObj(orgLinkbase, wrpLinkbase);
						m_taxonomySet.putOrgObj(wrpLinkbase, orgLinkbase);
					}
				}
				// The same wrapper may go into several link-type lists, and into the lists of
				// several documents. The lists never own the wrapper; the taxonomy set cache does.
				m_wrpLinkbaseLists[(int)linkType].add(wrpLinkbase);

				// Only a schema document records itself as a parent on its linkbases. A linkbase
				// that refers to other linkbases adds them without a parent link.
				if (this is XMLSchema)
				{
					wrpLinkbase.addParentSchema((XMLSchema)this);
				}
			}
		}

		// ----------------------------------------
		// Methods for adding/removing a linkbase
		// ----------------------------------------
		/// <summary>
		/// Adds a linkbase with the specified link type to the end of
		/// wrapped linkbase list.
		/// </summary>
		/// <param name="linkType"> link type of a <tt>Linkbase</tt> to be added
		/// </param>
		/// <param name="linkbase"> <tt>Linkbase</tt> to be added
		/// </param>
		/// <seealso cref=".getLinkbases(LinkType)"/>
		/// <seealso cref=".insertLinkbase(LinkType,Linkbase,Linkbase)"/>
		/// <seealso cref=".removeLinkbase(LinkType,Linkbase)"/>
		public void addLinkbase(LinkType linkType, Linkbase linkbase)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserts a linkbase with the specified link type before the specified
		/// linkbase in wrapped linkbase list.
		/// 
		/// <para>This method does nothing if the specified reference linkbase is
		/// not in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="linkType"> link type of a <tt>Linkbase</tt> to be inserted
		/// </param>
		/// <param name="linkbase"> <tt>Linkbase</tt> to be inserted
		/// </param>
		/// <param name="ref">     reference <tt>Linkbase</tt>
		/// </param>
		/// <seealso cref=".getLinkbases(LinkType)"/>
		/// <seealso cref=".addLinkbase(LinkType,Linkbase)"/>
		/// <seealso cref=".removeLinkbase(LinkType,Linkbase)"/>
		public void insertLinkbase(LinkType linkType, Linkbase linkbase, Linkbase @ref)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the specified <tt>Linkbase</tt> with the specified link type
		/// from wrapped linkbase list.
		/// 
		/// <para>This method does nothing if the specified <tt>Linkbase</tt> dose
		/// not exist in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="linkType"> link type of a <tt>Linkbase</tt> to be removed
		/// </param>
		/// <param name="linkbase"> <tt>Linkbase</tt> to be removed
		/// 
		/// </param>
		/// <seealso cref=".getLinkbases(LinkType)"/>
		/// <seealso cref=".addLinkbase(LinkType,Linkbase)"/>
		/// <seealso cref=".insertLinkbase(LinkType,Linkbase,Linkbase)"/>
		public bool removeLinkbase(LinkType linkType, Linkbase linkbase)
		{
			throw new NotSupportedException();
		}

		// -----------------------------------------------------------
		// Methods for adding/inserting/removing a referenced ArcroleType
		// or RoleType
		// -----------------------------------------------------------
		/// <summary>
		/// Adds a <tt>ArcroleType</tt> to the end of <tt>ArcroleTypeList</tt>.
		/// </summary>
		/// <param name="arcroleType"> <tt>ArcroleType</tt> to be added
		/// </param>
		/// <seealso cref="#getReferencedArcroleTypes()"/>
		/// <seealso cref="#insertReferencedArcroleType(ArcroleType,ArcroleType)"/>
		/// <seealso cref="#removeReferencedArcroleType(ArcroleType)"/>
		public void addReferencedArcroleType(ArcroleType arcroleType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Adds a <tt>RoleType</tt> to the end of <tt>RoleTypeList</tt>.
		/// </summary>
		/// <param name="roleType"> <tt>RoleType</tt> to be added
		/// </param>
		/// <seealso cref="#getReferencedRoleTypes()"/>
		/// <seealso cref="#insertReferencedRoleType(RoleType,RoleType)"/>
		/// <seealso cref="#removeReferencedRoleType(RoleType)"/>
		public void addReferencedRoleType(RoleType roleType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserts a <tt>ArcroleType</tt> before the specified <tt>ArcroleType</tt>
		/// in <tt>ArcroleTypeList</tt>.
		/// 
		/// <para>This method does nothing if the specified reference
		/// <tt>ArcroleType</tt> is not in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="arcroleType"> <tt>ArcroleType</tt> to be inserted
		/// </param>
		/// <param name="ref">     reference <tt>ArcroleType</tt>
		/// </param>
		/// <seealso cref="#getReferencedArcroleTypes()"/>
		/// <seealso cref="#addReferencedArcroleType(ArcroleType)"/>
		/// <seealso cref="#removeReferencedArcroleType(ArcroleType)"/>
		public void insertReferencedArcroleType(ArcroleType arcroleType, ArcroleType @ref)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserts a <tt>RoleType</tt> before the specified <tt>RoleType</tt>
		/// in <tt>RoleTypeList</tt>.
		/// 
		/// <para>This method does nothing if the specified reference
		/// <tt>RoleType</tt> is not in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="roleType"> <tt>RoleType</tt> to be inserted
		/// </param>
		/// <param name="ref">     reference <tt>RoleType</tt>
		/// </param>
		/// <seealso cref="#getReferencedRoleTypes()"/>
		/// <seealso cref="#addReferencedRoleType(RoleType)"/>
		/// <seealso cref="#removeReferencedRoleType(RoleType)"/>
		public void insertReferencedRoleType(RoleType roleType, RoleType @ref)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the specified <tt>ArcroleType</tt> from
		/// <tt>ArcroleTypeList</tt>.
		/// 
		/// <para>This method does nothing if the specified <tt>ArcroleType</tt>
		/// dose not exist in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="arcroleType"> <tt>ArcroleType</tt> to be removed
		/// </param>
		/// <seealso cref="#getReferencedArcroleTypes()"/>
		/// <seealso cref="#addReferencedArcroleType(ArcroleType)"/>
		/// <seealso cref="#insertReferencedArcroleType(ArcroleType,ArcroleType)"/>
		public bool removeReferencedArcroleType(ArcroleType arcroleType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the specified <tt>RoleType</tt> from
		/// <tt>RoleTypeList</tt>.
		/// 
		/// <para>This method does nothing if the specified <tt>RoleType</tt>
		/// dose not exist in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="roleType"> <tt>RoleType</tt> to be removed
		/// </param>
		/// <seealso cref="#getReferencedRoleTypes()"/>
		/// <seealso cref="#addReferencedRoleType(RoleType)"/>
		/// <seealso cref="#insertReferencedRoleType(RoleType,RoleType)"/>
		public bool removeReferencedRoleType(RoleType roleType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns the state of the usage of the specified <tt>roleURI</tt>
		/// by <tt>simpleXLinks</tt> and <tt>XLinkDecl</tt>s in this document.
		/// </summary>
		/// <param name="role"> role URI
		/// </param>
		/// <returns> the state of the usage of the role URI
		/// </returns>
		public bool isRoleUsed(string role)
		{
			return m_orgXbrlDoc.isRoleUsed(role);
		}

		/// <summary>
		/// Returns the state of the usage of the specified <tt>arcroleURI</tt>
		/// by <tt>simpleXLinks</tt> and <tt>XLinkDecl</tt>s in this document.
		/// </summary>
		/// <param name="arcrole"> arcrole URI
		/// </param>
		/// <returns> the state of the usage of the arcrole URI
		/// </returns>
		public bool isArcroleUsed(string arcrole)
		{
			return m_orgXbrlDoc.isArcroleUsed(arcrole);
		}

		private void initXLinkDecls()
		{
			XLinkDeclList orgXlDecls = m_orgXbrlDoc.XLinkDecls;
			for (int i = 0, n = orgXlDecls.size(); i < n; i++)
			{
				XLinkDecl orgXlDecl = orgXlDecls.get(i);
				XLinkDecl wrpXlDecl;
				// A user declaration gets the user wrapper, so callers that test for UserXLinkDecl
				// on the wrapped list see the same types as on the original. Order is kept index
				// for index.
				if (orgXlDecl is UserXLinkDecl)
				{
					wrpXlDecl = new UserXLinkDeclWrapper(this, (UserXLinkDecl)orgXlDecl);
				}
				else
				{
					wrpXlDecl = new XLinkDeclWrapper(this, orgXlDecl);
				}
				m_wrpXlDeclList.add(wrpXlDecl);
			}
		}

		/// <summary>
		/// Adds a <tt>XLinkDecl</tt> to the end of <tt>XLinkDeclList</tt>.
		/// </summary>
		/// <param name="xlDecl"> <tt>XLinkDecl</tt> to be added
		/// </param>
		/// <seealso cref="#getXLinkDecls()"/>
		/// <seealso cref="#getXLinkDeclsByRole(String)"/>
		/// <seealso cref="#insertXLinkDecl(XLinkDecl,XLinkDecl)"/>
		/// <seealso cref="#removeXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#createXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl(String,String)"/>
		public void addXLinkDecl(XLinkDecl xlDecl)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserts a <tt>XLinkDecl</tt> before the specified <tt>XLinkDecl</tt>
		/// in <tt>XLinkDeclList</tt>.
		/// 
		/// <para>This method does nothing if the specified reference
		/// <tt>XLinkDecl</tt> is not in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="xlDecl"> <tt>XLinkDecl</tt> to be inserted
		/// </param>
		/// <param name="ref">     reference <tt>XLinkDecl</tt>
		/// </param>
		/// <seealso cref="#getXLinkDecls()"/>
		/// <seealso cref="#getXLinkDeclsByRole(String)"/>
		/// <seealso cref="#addXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#removeXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#createXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl(String,String)"/>
		public void insertXLinkDecl(XLinkDecl xlDecl, XLinkDecl @ref)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the specified <tt>XLinkDecl</tt> from
		/// <tt>XLinkDeclList</tt>.
		/// 
		/// <para>This method does nothing if the specified <tt>XLinkDecl</tt>
		/// does not exist in the list.
		/// 
		/// </para>
		/// </summary>
		/// <param name="xlDecl"> <tt>XLinkDecl</tt> to be removed
		/// </param>
		/// <seealso cref="#getXLinkDecls()"/>
		/// <seealso cref="#getXLinkDeclsByRole(String)"/>
		/// <seealso cref="#addXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#insertXLinkDecl(XLinkDecl,XLinkDecl)"/>
		public bool removeXLinkDecl(XLinkDecl xlDecl)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns <tt>XLinkDeclList</tt> of <tt>XLinkDecl</tt>s whose
		/// <tt>role</tt>s are the specified one.
		/// </summary>
		/// <param name="role"> the value of the role of <tt>XLinkDecl</tt>s
		/// </param>
		/// <returns> <tt>XLinkDeclList</tt> of <tt>XLinkDecl</tt>s
		/// </returns>
		/// <seealso cref="#getXLinkDecls()"/>
		/// <seealso cref="#addXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#insertXLinkDecl(XLinkDecl,XLinkDecl)"/>
		/// <seealso cref="#removeXLinkDecl(XLinkDecl)"/>
		/// <seealso cref="#createXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl(String,String)"/>
		public XLinkDeclList getXLinkDeclsByRole(string role)
		{
			// A null role is refused explicitly, so the caller sees the exception here rather than
			// deeper inside Equals.
			if (role == null)
			{
				throw new NullReferenceException();
			}
			XLinkDeclListImpl targetXlDecls = new XLinkDeclListImpl();
			// Matching runs over the wrapped list, so the result holds wrappers and not originals.
			// Comparison is ordinal and case-sensitive, and an empty result is an empty list,
			// never null.
			XLinkDeclList curList = XLinkDecls;
			for (int i = 0, n = curList.size(); i < n; i++)
			{
				XLinkDecl curXlDecl = curList.get(i);
				if (role.Equals(curXlDecl.Role))
				{
					targetXlDecls.add(curXlDecl);
				}
			}
			return targetXlDecls;
		}

		/// <summary>
		/// Returns the prefix associated with the specified namespace URI.
		/// </summary>
		/// <param name="namespaceURI"> namespace URI
		/// </param>
		/// <returns> prefix
		/// </returns>
		/// <seealso cref=".getNamespaceURI(String)"/>
		/// <seealso cref=".putNamespacePrefix(String,String)"/>
		/// <seealso cref=".removeNamespacePrefix(String)"/>
		public string getNamespacePrefix(string namespaceURI)
		{
			return m_orgXbrlDoc.getNamespacePrefix(namespaceURI);
		}

		/// <summary>
		/// Returns the namespace URI associated with the specified prefix.
		/// </summary>
		/// <param name="prefix"> prefix
		/// </param>
		/// <returns> namespace URI
		/// </returns>
		/// <seealso cref=".getNamespacePrefix(String)"/>
		/// <seealso cref=".putNamespacePrefix(String,String)"/>
		/// <seealso cref=".removeNamespacePrefix(String)"/>
		public string getNamespaceURI(string prefix)
		{
			return m_orgXbrlDoc.getNamespaceURI(prefix);
		}

		/// <summary>
		/// Associates the specified namespace URI with the specified prefix.
		/// 
		/// <para>This method does nothing if he specified prefix is associated with
		/// another namespace URI.
		/// 
		/// </para>
		/// </summary>
		/// <param name="namespaceURI"> namespace URI to be associated with the specified prefix
		/// </param>
		/// <param name="prefix">       prefix to be associated with the specified namespace URI
		/// </param>
		/// <seealso cref=".getNamespaceURI(String)"/>
		/// <seealso cref=".getNamespacePrefix(String)"/>
		/// <seealso cref=".removeNamespacePrefix(String)"/>
		public void putNamespacePrefix(string namespaceURI, string prefix)
		{
			throw new NotSupportedException();
		}

		public bool removeNamespacePrefix(string namespaceURI)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns process information of the specified <tt>Linkbase</tt> referenced
		/// by the <tt>linkbase-ref</tt> element in this <tt>XBRLDocument</tt>.
		/// </summary>
		/// <param name="linkbase"> the <tt>Linkbase</tt> to be returned the process
		/// information
		/// </param>
		/// <returns> process information of the <tt>Linkbase</tt>
		/// </returns>
		/// <seealso cref=".getLinkbaseRefProps(LinkType,Linkbase)"/>
		/// <seealso cref=".removeLinkbaseRefProps(LinkType,Linkbase)"/>
		public SimpleLinkProps getLinkbaseRefProps(Linkbase wrpLinkbase)
		{
			Linkbase orgLinkbase = null;
			// The original's lookup works on original objects, so the wrapper is first mapped back
			// through the taxonomy set. A null argument is passed on as null.
			if (wrpLinkbase != null)
			{
				orgLinkbase = m_taxonomySet.getOrgLinkbase(wrpLinkbase, XBRLUtils.getRelatedTaxonomySet(m_orgXbrlDoc));
				// If no original is known for the wrapper, the wrapper itself is passed on and an
				// error line is written to stderr. The result then depends on how the original
				// treats an object it does not own.
				if (orgLinkbase == null)
				{
					orgLinkbase = wrpLinkbase;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XBRLDocumentWrapper#getLinkbaseRefProps()");
				}
			}
			return m_orgXbrlDoc.getLinkbaseRefProps(orgLinkbase);
		}

		/// <summary>
		/// Returns process information of the specified <tt>Linkbase</tt> with
		/// the specified link type referenced by the <tt>linkbase-ref</tt> element
		/// with the <tt>role</tt> property in this <tt>XBRLDocument</tt>.
		/// </summary>
		/// <param name="linkType">     the link type of the <tt>Linkbase</tt> to be returned the process
		/// information
		/// </param>
		/// <param name="linkbase"> the <tt>Linkbase</tt> to be returned the process
		/// information
		/// </param>
		/// <returns> process information of the <tt>Linkbase</tt>
		/// </returns>
		/// <seealso cref=".getLinkbaseRefProps(Linkbase)"/>
		/// <seealso cref=".removeLinkbaseRefProps(LinkType,Linkbase)"/>
		public SimpleLinkProps getLinkbaseRefProps(LinkType linkType, Linkbase wrpLinkbase)
		{
			Linkbase orgLinkbase = null;
			if (wrpLinkbase != null)
			{
				// The wrapper is mapped back to its original in the same way as in the
				// one-argument overload, with the same fallback to the wrapper itself when no
				// mapping is found.
				orgLinkbase = m_taxonomySet.getOrgLinkbase(wrpLinkbase, XBRLUtils.getRelatedTaxonomySet(m_orgXbrlDoc));
				if (orgLinkbase == null)
				{
					orgLinkbase = wrpLinkbase;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XBRLDocumentWrapper#getLinkbaseRefProps()");
				}
			}
			return m_orgXbrlDoc.getLinkbaseRefProps(linkType, orgLinkbase);
		}

		// --------------------------------------------
		// Methods for creating user-defined objects
		// --------------------------------------------
		/// <summary>
		/// Creates a new <tt>UserXLinkDecl</tt> object whose expanded type name is
		/// <tt>UserXLinkDecl::DEFAULT_USER_XLINK_DECL_NAMESPACE</tt> and
		/// <tt>UserXLinkDecl::DEFAULT_USER_XLINK_DECL_LOCAL_NAME</tt>.
		/// This method doesn't add the <tt>UserXLinkDecl</tt> object to this
		/// <tt>XBRLDocument</tt>, so the caller must call the method
		/// <tt>XBRLDocument.addXLinkDecl()</tt> or
		/// <tt>XBRLDocument.insertXLinkDecl()</tt> later.
		/// </summary>
		/// <returns> newly created <tt>UserXLinkDecl</tt> object
		/// </returns>
		public UserXLinkDecl createUserXLinkDecl()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Creates a new <tt>UserXLinkDecl</tt> object whose expanded type name is
		/// the specified namespace URI and local name. If both of parameters
		/// are null, then the <tt>UserXLinkDecl</tt> object is created with the
		/// same expanded type name as the method
		/// <tt>XBRLDocument.createUserXLinkDecl()</tt>.
		/// This method doesn't add the <tt>UserXLinkDecl</tt> object to this
		/// <tt>XBRLDocument</tt>, so the caller must call the method
		/// <tt>XBRLDocument.addXLinkDecl()</tt> or
		/// <tt>XBRLDocument.insertXLinkDecl()</tt> later.
		/// </summary>
		/// <param name="namespaceURI"> the namespace URI of the expanded type name of the element
		/// </param>
		/// <param name="localName">    the local name of the expanded type name of the element
		/// </param>
		/// <returns> newly created <tt>UserXLinkDecl</tt> object
		/// </returns>
		/// <seealso cref="#createUserXLinkDecl()"/>
		public UserXLinkDecl createUserXLinkDecl(string namespaceURI, string localName)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Creates a new <tt>XLinkDecl</tt> object, namely, the method returns
		/// <tt>UserXLinkDecl</tt> object if XBRLDocument is created as
		/// <tt>XBRLDocumentType.USER_DOCUMENT</tt>, otherwise returns
		/// <tt>NonUserXLinkDecl</tt> object.
		/// This method doesn't add the returned <tt>XLinkDecl</tt> object to this
		/// <tt>XBRLDocument</tt>, so the caller must call the method
		/// <tt>XBRLDocument.addXLinkDecl()</tt> or
		/// <tt>XBRLDocument.insertXLinkDecl()</tt> later.
		/// </summary>
		/// <returns> newly created <tt>XLinkDecl</tt> object
		/// </returns>
		/// <seealso cref="#createUserXLinkDecl()"/>
		/// <seealso cref="#createUserXLinkDecl(String,String)"/>
		public XLinkDecl createXLinkDecl()
		{
			throw new NotSupportedException();
		}

		public Title createTitle()
		{
			throw new NotSupportedException();
		}

		public Title createTitle(string namespaceURI, string localName)
		{
			throw new NotSupportedException();
		}

		public Documentation createDocumentation()
		{
			throw new NotSupportedException();
		}

		public Documentation createDocumentation(string lang, string _value)
		{
			throw new NotSupportedException();
		}

		public ResourceAnchor createResourceAnchor(Locator defLoc)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Creates a new empty <tt>UserNode</tt> object.
		/// This method doesn't add the <tt>UserNode</tt> object to this
		/// <tt>XBRLDocument</tt>, so the caller must call the method
		/// <tt>XBRLDocument.addLocator()</tt> or
		/// <tt>XBRLDocument.insertLocator()</tt> later.
		/// </summary>
		/// <returns> newly created <tt>UserNode</tt> object
		/// </returns>
		public UserNode createUserNode()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Creates a new <tt>UserNode</tt> object with the specified
		/// <tt>fid</tt> attribute value.
		/// This method doesn't add the <tt>UserNode</tt> object to this
		/// <tt>XBRLDocument</tt>, so the caller must call the method
		/// <tt>XBRLDocument.addLocator()</tt> or
		/// <tt>XBRLDocument.insertLocator()</tt> later.
		/// </summary>
		/// <param name="fid"> the value of the <tt>fid</tt> attribute
		/// </param>
		/// <returns> newly created <tt>UserNode</tt> object
		/// </returns>
		/// <seealso cref="#createUserNode()"/>
		public UserNode createUserNode(string fid)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Checks whether the specified value is applicable to the ID attribute
		/// in this document.
		/// </summary>
		/// <param name="id"> the ID to be checked
		/// </param>
		/// <returns> nothing
		/// </returns>
		/// <exception cref="XWandException"> if specified id is conflicted with other ids
		/// in this document
		/// </exception>
		public void checkId(string id)
		{
			((XBRLDocumentInt)m_orgXbrlDoc).checkId(id);
		}

		/// <exclude/>
		public void changeLocatorId(Locator loc, string newId)
		{
			throw new NotSupportedException();
		}

		public bool containsLocator(Locator loc)
		{
			throw new NotSupportedException();
		}

		public void addLocator(Locator loc, LinkInformation linkInfo)
		{
			throw new NotSupportedException();
		}

		public void addLocator(Locator loc, IsolatedLinkInformation isoLinkInfo)
		{
			throw new NotSupportedException();
		}

		public bool removeLocator(Locator loc, LinkInformation linkInfo)
		{
			throw new NotSupportedException();
		}

		public bool removeLocator(Locator loc, IsolatedLinkInformation isoLinkInfo)
		{
			throw new NotSupportedException();
		}

		public void setUseLocIdCacheEnabled(bool enabled)
		{
			throw new NotSupportedException();
		}

		/// <exclude/>
		public void setIdCheckEnabled(bool enabled)
		{
			throw new NotSupportedException();
		}

		/// <exclude/>
		public void removeLinkbaseRefProps(LinkType linkType, Linkbase linkbase)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns the DOM document of the wrapped <tt>XBRLDocument</tt>.
		/// </summary>
		/// <returns> DOM document of the wrapped <tt>XBRLDocument</tt>
		/// </returns>
		/// <exclude/>
		public XmlDocument Document
		{
			get
			{
				// The original's DOM is returned directly, not a copy, so changes made through it
				// bypass the read-only contract of this wrapper.
				return ((XBRLDocumentInt)m_orgXbrlDoc).Document;
			}
		}

		public void setDocument(XmlDocument xsDoc)
		{
			throw new NotSupportedException();
		}

		public override string ToString()
		{
			return m_orgXbrlDoc.ToString();
		}

		/// <summary>
		/// These helpers forward to the create methods, so they throw NotSupportedException as
		/// well.
		/// </summary>
		public virtual Documentation createEmptyDocumentation()
		{
			return createDocumentation();
		}

		public virtual Documentation createDocumentationWithLang(string lang, string _value)
		{
			return createDocumentation(lang, _value);
		}

		public virtual Title createNewTitle()
		{
			return createTitle();
		}

		public virtual Title createNewTitleWithName(string namespaceURI, string localName)
		{
			return createTitle(namespaceURI, localName);
		}
	}
}
