namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
	using System;
	
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;
	using Pelvitia.XML.XBRL.XWand.Instance;
	using Pelvitia.XML.XBRL.XWand.Instance.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Util;


	[Serializable]
	public class XLinkDeclImpl : XLinkDeclInt, XLinkDecl, TitleHolder, DocumentationHolder {
		/// <summary>
		/// These are indexed by the integer value of LinkType. Slot 0 is null, so a link type with
		/// value 0 has no used-on name, and the used-on checks in checkRole and the Role setter are
		/// skipped for it.
		/// </summary>
		new internal static readonly String[] EXPANDED_NAMES =
				new String[]{
					null,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_PRESENTATION_LINK,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_CALCULATION_LINK,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_DEFINITION_LINK,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_LABEL_LINK,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_REFERENCE_LINK,
					Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields.USED_ON_FOOTNOTE_LINK};

		
		protected internal XBRLDocument xbrlDoc;
		private string id;
		private string lang;
		private string title;
		private TitleHolderImpl titleHolder;
		private LinkInformationListImpl m_linkInfoList;
		private IsolatedLinkInformationListImpl m_isoLinkInfoList;
		private DocumentationHolderImpl docHolder;
		private LinkType m_linkType;
		protected internal string m_role;
		protected internal bool m_isRoleSpecified;
		protected internal XBRLValidator m_validator;
		protected internal XBRLDataProperties m_xdProps;



		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xbrlDoc"></param>
		/// <param name="validator"></param>
		/// <param name="xdProps"></param>
		/// <exception cref="System.NullReferenceException"></exception>
		public XLinkDeclImpl( XBRLDocument xbrlDoc, XBRLValidator validator, XBRLDataProperties xdProps ) {
			if( xbrlDoc == null ) {
				throw new System.NullReferenceException();
			}
			this.xbrlDoc = xbrlDoc;
			this.m_validator = validator;
			this.m_xdProps = xdProps;

			this.titleHolder = new TitleHolderImpl();
			this.docHolder = new DocumentationHolderImpl();
			this.m_linkInfoList = new LinkInformationListImpl();
			this.m_isoLinkInfoList = new IsolatedLinkInformationListImpl();
			// The link type has to be set before Role is assigned, because the Role setter indexes
			// EXPANDED_NAMES by it.
			this.m_linkType = Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_UNSPECIFIED;
			// This goes through the Role setter, so a null becomes the default link role and is
			// checked against the role type's used-on list. It needs xbrlDoc and the link type to
			// be set first, because the setter reads OwnerDocument and ExpandedName.
			this.Role = null;
			// The Role setter above sets this flag to true, so it must be reset after that
			// assignment or every new link would report its role as specified.
			this.m_isRoleSpecified = false;
		}



		/// <returns> Returns the id. </returns>
		public virtual string Id {
			get {
				return this.id;
			}
			
			set {
				// A normalized id from the validator replaces the given one only when
				// normalization is enabled. When a validator is present, the data properties must
				// be non-null whenever the validator returns a value.
				if( this.m_validator != null ) {
					String val = this.m_validator.validateID( value );
					if( val != null && this.m_xdProps.NormalizeValueEnabled ) {
						value = val;
					}
				}
				// Check to see if already in use
				if( value != null && !value.Equals( this.id ) ) {
					XBRLDocumentInt docInt = ( XBRLDocumentInt ) this.xbrlDoc;
					if( docInt.XLinkDecls.contains( this ) ) {
						docInt.checkId( value );
					}
				}
				this.id = value;
			}
			
		}


		/// <returns> Returns the lang. </returns>
		public virtual string Language {
			get {
				return this.lang;
			}
			
			set {
				// A normalized language value replaces the given one only when normalization is
				// enabled, and it is interned so equal values share one string.
				if( this.m_validator != null ) {
					String val = this.m_validator.validate( value, XBRLValidator.XML_SCHEMA_NS_URI, "language" );
					if( val != null && this.m_xdProps.NormalizeValueEnabled ) {
						value = String.Intern( val );
					}
				}
				this.lang = value;
			}
			
		}


		/// <returns> Returns the title. </returns>
		public virtual string Title {
			get {
				return this.title;
			}
			
			set {
				this.title = value;
			}
			
		}


		/// <returns> Returns the m_linkInfoList. </returns>
		public virtual LinkInformationList LinkInformationList {
			get {
				return this.m_linkInfoList;
			}
			
		}


		/// <returns> Returns the m_isoLinkInfoList. </returns>
		public virtual IsolatedLinkInformationList IsolatedLinkInformationList {
			get {
				return this.m_isoLinkInfoList;
			}
			
		}


		/// <returns> Returns the titleHolder. </returns>
		public virtual TitleList Titles {
			get {
				return this.titleHolder.Titles;
			}
			
		}


		/// <returns> Returns the docHolder. </returns>
		public virtual DocumentationList Documentations {
			get {
				return this.docHolder.Documentations;
			}
			
		}


		/// <summary>
		/// <code>getRoleType</code> returns the 
		/// <a href="../../Taxonomy/Role/RoleType.html"><code>RoleType</code></a>.
		/// </summary>
		/// <returns> the RoleType object. </returns>
		public virtual RoleTypeInt RoleType {
			// This returns null when no role is set. Otherwise the role type is looked up in the
			// owner document on every call.
			get {
				XBRLDocument doc = this.OwnerDocument;
				String role = this.Role;
				return role == null ? null : ( RoleTypeInt ) XBRLUtils.getRoleTypeByRoleURI( doc, role )
					;
			}
			
		}


		/// <summary>
		/// <code>isRoleSpecified</code> return true if <code>role</code> is
		/// specified.
		/// <para>
		/// If <code>setRole</code> method has not been invoked, this method returns
		/// false. A <code>XBRLDocument</code> is made according to a document which
		/// is read from the input source in the input method. A schema of the
		/// document is checked during the time, and if <code>xlink:role</code>
		/// attribute is existed in the schema, this method returns true.
		/// </para>
		/// </summary>
		/// <returns> true if role is defined explicitly. </returns>
		public virtual bool RoleSpecified {
			get {
				return this.m_isRoleSpecified;
			}
			
			set {
				this.m_isRoleSpecified = value;
			}
			
		}


		/// <returns> Returns the xbrlDoc. </returns>
		public virtual XBRLDocument OwnerDocument {
			get {
				return this.xbrlDoc;
			}
			
		}


		/// <summary>
		/// This throws if the integer value of the link type falls outside EXPANDED_NAMES.
		/// </summary>
		protected internal virtual String ExpandedName {
			get {
				return EXPANDED_NAMES[( int ) this.LinkType]
					;
			}
			
		}


		public virtual XBRLValidator Validator {
			get {
				return this.m_validator;
			}
			
		}


		public virtual XBRLDataProperties DataProperties {
			get {
				return this.m_xdProps;
			}
			
		}

		/// <summary>
		/// <code>addLinkInformation</code> method to add 
		/// <a href="../common/LinkInformation.html"><code>LinkInformation</code></a>.
		/// </summary>
		/// <param name="linkInfo"> the LinkInformation instance. </param>
		public void  addLinkInformation( LinkInformation linkInfo ) {
			this.insertLinkInformation( linkInfo, null );
		}

		/// <summary>
		/// <code>insertLinkInformation</code> method to insert 
		/// <a href="../common/LinkInformation.html"><code>LinkInformation</code></a>
		/// before the specified one.
		/// </summary>
		/// <param name="linkInfo"> the LinkInformation instance. </param>
		/// <param name="ref"> the LinkInformation instance. </param>
		/// <exception cref="System.NullReferenceException">
		/// if linkInfo is null.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if linkInfo has already been owned by other XLink instance.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if after adding the element their types will be different.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if the source locator and the destination locator are equal.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if locator ID and linkbase src/dest ID have the same value, but points to a different object.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if ref doesn't belong to this XLink instance.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if xlink:arcrole is not valid..
		/// </exception>
		public void insertLinkInformation( LinkInformation linkInfo, LinkInformation @ref ) {
			if( linkInfo == null ) {
				throw new System.NullReferenceException();
			}
			if( linkInfo.OwnerXLinkDecl != this ) {
				throw new XBRLDataException( 4108, null,
						null);
			}

			// This is captured before anything is added. It decides both the type check and
			// whether this relationship fixes the link type.
			bool hasBeenRegistered = this.hasLinkInformation();

			// type check
			if( hasBeenRegistered && linkInfo.LinkType != this.LinkType ) {
				throw new XBRLDataException( 4224, null, null);
			}

			// The locator checks only run for relationships not yet registered. A move within the
			// list has already passed them.
			if( !( ( LinkInformationInt ) linkInfo ).RegisteredToXLinkDecl ) {
				Locator srcLoc = linkInfo.SrcLocator;
				Locator destLoc = linkInfo.DestLocator;
				// src/dest location check
				if( srcLoc.Id != null && srcLoc.Id.Equals( destLoc.Id ) ) {
					String[] keys = {this.id};
					Object[] objs = {srcLoc};
					throw new XBRLDataException( 4144, keys, objs );
				}
				// loc ID check when loc is already in use
				if( this.xbrlDoc.XLinkDecls.contains( this ) ) {
					if( !( ( XBRLDocumentInt ) this.xbrlDoc ).containsLocator( srcLoc ) ) {
						( ( XBRLDocumentInt ) this.xbrlDoc ).checkId( srcLoc.Id );
					}
					if( !( ( XBRLDocumentInt ) this.xbrlDoc ).containsLocator( destLoc ) ) {
						( ( XBRLDocumentInt ) this.xbrlDoc ).checkId( destLoc.Id );
					}
				}
			}

			// role/arcrole check
			this.checkRole( linkInfo.LinkType, this.m_role );
			if( @ref != null && !( ( LinkInformationInt ) @ref ).RegisteredToXLinkDecl ) {
				throw new XBRLDataException( 4099, null, null);
			}

			// A relationship that is already registered here is being moved. It is taken out
			// before the index is computed, so the position found for ref reflects the list
			// without it.
			if( ( ( LinkInformationInt ) linkInfo ).RegisteredToXLinkDecl ) {
				// Inserting a relationship before itself leaves the list unchanged.
				if( linkInfo == @ref ) {
					return ;
				}
				this.m_linkInfoList.remove( linkInfo );
			}
			else {
				// Locators are registered with the document only when this link belongs to it. For
				// a detached link, no document registration happens here.
				if( this.xbrlDoc.XLinkDecls.contains( this ) ) {
					Locator srcLoc = linkInfo.SrcLocator;
					Locator destLoc = linkInfo.DestLocator;
					( ( XBRLDocumentInt ) this.xbrlDoc ).addLocator( srcLoc, linkInfo );
					( ( XBRLDocumentInt ) this.xbrlDoc ).addLocator( destLoc, linkInfo );
				}
			}
			// With no ref, the relationship is appended at the end. Otherwise it takes ref's
			// position, so it lands just before ref.
			int index = ( @ref == null ) ? this.m_linkInfoList.size() : this.m_linkInfoList.indexOf( @ref );
			this.m_linkInfoList.add( index, linkInfo );
			// Only the first relationship sets the link type. Later ones already matched it in the
			// type check above.
			if( !hasBeenRegistered ) {
				this.LinkType = linkInfo.LinkType;
			}

			( ( LinkInformationInt ) linkInfo ).RegisteredToXLinkDecl = true;
		}

		/// <exception cref="XBRLDataException">
		/// if xlink:arcrole is not valid..
		/// </exception>
		protected virtual void  checkRole( LinkType linkType, String role ) {
			// Standard XLink roles need no role type. Any other role must resolve to one, and that
			// role type must list the link's used-on name when there is one.
			if( role != null && !XBRLStringManager.isXLinkRole( role ) ) {
				// The link type set on this link takes priority. The type of the incoming
				// relationship is used only when this link has no used-on name yet, for example
				// while it is still empty.
				String exName =
						( this.ExpandedName != null )
						? this.ExpandedName
						: EXPANDED_NAMES[( int ) linkType]
						;
				RoleTypeInt roleType = this.RoleType;
				// When the used-on name is null, a role type that exists is accepted without
				// checking its used-on list. A missing role type always fails.
				if( roleType != null ) {
					if( exName != null && !roleType.hasUsedOn( exName ) ) {
						String[] keys = {role, exName};
						Object[] objs = {roleType, this};
						throw new XBRLDataException( 4211, keys, objs );
					}
				}
				else {
					String[] keys = {role, exName};
					Object[] objs = {roleType, this};
					throw new XBRLDataException( 4211, keys, objs );
				}
			}
		}

		/// <summary>
		/// <code>removeLinkInformation</code> method to remove
		/// <a href="../common/LinkInformation.html"><code>LinkInformation</code></a>.
		/// </summary>
		/// <param name="linkInfo"> the LinkInformation instance. </param>
		/// <returns> ture if the removing is succeeded successfully. </returns>
		/// <exception cref="XBRLDataException">
		/// if linkInfo is owned by a Link instance.
		/// </exception>
		public bool removeLinkInformation( LinkInformation linkInfo ) {
			if( linkInfo == null ) {
				return false;
			}
			// A relationship that is registered here and also owned by a Link cannot be removed
			// through this method, which throws 4197.
			if( linkInfo.OwnerXLinkDecl == this && ( ( LinkInformationInt ) linkInfo ).RegisteredToXLinkDecl
					&& linkInfo.OwnerLink != null ) {
				String[] keys = null;
				Object[] objs = {linkInfo.OwnerLink};
				throw new XBRLDataException( 4197, keys, objs );
			}
			// Nothing else is changed when the relationship was not in the list, and false is
			// returned.
			bool foundIt = this.m_linkInfoList.remove( linkInfo );
			if( foundIt ) {
				Locator srcLoc = linkInfo.SrcLocator;
				Locator destLoc = linkInfo.DestLocator;
				( ( XBRLDocumentInt ) this.xbrlDoc ).removeLocator( srcLoc, linkInfo );
				( ( XBRLDocumentInt ) this.xbrlDoc ).removeLocator( destLoc, linkInfo );
				// Once both lists are empty, the link type goes back to unspecified, so the next
				// relationship may bring any type.
				if( !this.hasLinkInformation() ) {
					this.LinkType = LinkType.LINK_TYPE_UNSPECIFIED;
				}
				( ( LinkInformationInt ) linkInfo ).RegisteredToXLinkDecl = false;
			}
			return foundIt;
		}

		/// <summary>
		/// <code>addIsolatedLinkInformation</code> method to add
		/// <a href="../common/IsolatedLinkInformation.html"><code>IsolatedLinkInformation</code></a>.
		/// </summary>
		/// <param name="linkInfo"> the IsolatedLinkInformation instance. </param>
		public void  addIsolatedLinkInformation( IsolatedLinkInformation linkInfo ) {
			this.insertIsolatedLinkInformation( linkInfo, null );
		}

		/// <summary>
		/// <code>insertIsolatedLinkInformation</code> method to insert
		/// <a href="../common/IsolatedLinkInformation.html"><code>IsolatedLinkInformation</code></a>
		/// before the specified one.
		/// </summary>
		/// <param name="linkInfo"> the IsolatedLinkInformation instance. </param>
		/// <param name="ref"> the IsolatedLinkInformation instance. </param>
		/// <exception cref="System.NullReferenceException">
		/// if linkInfo is null.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if linkInfo has already been owned by other XLink instance.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if after adding the element their types will be different.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if locator ID and linkbase src/dest ID have the same value, but points to a different object.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if ref doesn't belong to this XLink instance.
		/// </exception>
		/// <exception cref="XBRLDataException">
		/// if xlink:arcrole is not valid..
		/// </exception>
		public void insertIsolatedLinkInformation( IsolatedLinkInformation linkInfo, IsolatedLinkInformation @ref ) {
			if( linkInfo == null ) {
				throw new System.NullReferenceException();
			}
			if( linkInfo.OwnerXLinkDecl != this ) {
				throw new XBRLDataException( 4108, null,
						null);
			}

			// Plain and isolated relationships count together here, so both kinds must share one
			// link type.
			bool hasBeenRegistered = this.hasLinkInformation();

			// type check
			if( hasBeenRegistered && linkInfo.LinkType != this.LinkType ) {
				throw new XBRLDataException( 4224, null, null);
			}

			// An isolated relationship has a single locator, so only that locator's id is checked.
			// There is no source and destination comparison.
			if( !( ( IsolatedLinkInformationInt ) linkInfo ).RegisteredToXLinkDecl ) {
				Locator loc = linkInfo.Locator;
				// loc ID check when loc is already in use
				if( this.xbrlDoc.XLinkDecls.contains( this ) ) {
					if( !( ( XBRLDocumentInt ) this.xbrlDoc ).containsLocator( loc ) ) {
						( ( XBRLDocumentInt ) this.xbrlDoc ).checkId( loc.Id );
					}
				}
			}

			// role/arcrole check
			this.checkRole( linkInfo.LinkType, this.m_role );
			if( @ref != null && !( ( IsolatedLinkInformationInt ) @ref ).RegisteredToXLinkDecl ) {
				throw new XBRLDataException( 4099, null, null);
			}

			// An already registered isolated relationship is being moved. It is removed first so
			// that the index of ref is taken from the list without it.
			if( ( ( IsolatedLinkInformationInt ) linkInfo ).RegisteredToXLinkDecl ) {
				if( linkInfo == @ref ) {
					return ;
				}
				this.m_isoLinkInfoList.remove( linkInfo );
			}
			else {
				if( this.xbrlDoc.XLinkDecls.contains( this ) ) {
					Locator loc = linkInfo.Locator;
					( ( XBRLDocumentInt ) this.xbrlDoc ).addLocator( loc, linkInfo );
				}
			}
			// With no ref, the isolated relationship is appended. Otherwise it is placed just
			// before ref.
			int index = ( @ref == null ) ? this.m_isoLinkInfoList.size() : this.m_isoLinkInfoList.indexOf( @ref );
			this.m_isoLinkInfoList.add( index, linkInfo );
			// Only the first relationship, of either kind, fixes the link type.
			if( !hasBeenRegistered ) {
				this.LinkType = linkInfo.LinkType;
			}

			( ( IsolatedLinkInformationInt ) linkInfo ).RegisteredToXLinkDecl = true;
		}

		/// <summary>
		/// <code>removeIsolatedLinkInformation</code> method to remove
		/// <a href="../common/IsolatedLinkInformation.html"><code>IsolatedLinkInformation</code></a>.
		/// </summary>
		/// <param name="linkInfo"> the IsolatedLinkInformation instance. </param>
		/// <returns> ture if the removing is succeeded successfully. </returns>
		public bool removeIsolatedLinkInformation( IsolatedLinkInformation linkInfo ) {
			if( linkInfo == null ) {
				return false;
			}
			// Isolated relationships are removed without the owner Link check that
			// removeLinkInformation makes.
			bool foundIt = this.m_isoLinkInfoList.remove( linkInfo );
			if( foundIt ) {
				Locator loc = linkInfo.Locator;
				( ( XBRLDocumentInt ) this.xbrlDoc ).removeLocator( loc, linkInfo );
				// The link type resets only when neither list holds any relationship.
				if( !this.hasLinkInformation() ) {
					this.LinkType = LinkType.LINK_TYPE_UNSPECIFIED;
				}
				( ( IsolatedLinkInformationInt ) linkInfo ).RegisteredToXLinkDecl = false;
			}
			return foundIt;
		}

		/// <summary>
		/// <code>getLocatorByLabel</code> method returns a Locator object having
		/// a specified label value.
		/// </summary>
		/// <param name="label">label </param>
		/// <returns> null if the label value is not found. </returns>
		public virtual Locator getLocatorByLabel( String label ) {
			return LinkbaseUtils.getLocatorByLabel( this, label );
		}

		/// <summary>
		/// <code>getLocatorsByLabel</code> method returns list of specified label.
		/// </summary>
		/// <param name="label">label </param>
		/// <returns> list of locator. </returns>
		public virtual LocatorList getLocatorsByLabel( String label ) {
			return LinkbaseUtils.getLocatorsByLabel( this, label );
		}

		/// <summary>
		/// <code>addTitle</code> method to add 
		/// <a href="../common/Title.html"><code>Title</code></a>.
		/// </summary>
		/// <param name="title"> the Title instance. </param>
		public void  addTitle( Title title ) {
			this.titleHolder.addTitle( title );
		}

		// titleHolder methods
		/// <summary>
		/// <code>insertTitle</code> method to insert 
		/// <a href="../common/Title.html"><code>Title</code></a>
		/// before the specified one.
		/// </summary>
		/// <param name="title"> the Title instance. </param>
		/// <param name="ref"> the Title instance. </param>
		public void insertTitle( Title title, Title @ref ) {
			this.titleHolder.insertTitle( title, @ref );
		}

		/// <summary>
		/// <code>removeTitle</code> method to remove
		/// <a href="../common/Title.html"><code>Title</code></a>.
		/// </summary>
		/// <param name="title"> the Title instance. </param>
		/// <returns> ture if the removing is succeeded successfully. </returns>
		public bool removeTitle( Title title ) {
			return this.titleHolder.removeTitle( title );
		}

		/// <summary>
		/// <code>hasTitles</code> method checks if this object has a Title or not.
		/// </summary>
		/// <returns> true if exists, false otherwise. </returns>
		public bool hasTitles() {
			return this.titleHolder.hasTitles();
		}

		/// <summary>
		/// <code>addDocumentation</code> method to add 
		/// <a href="../common/Documentation.html"><code>Documentation</code></a>.
		/// </summary>
		/// <param name="documentation"> the Documentation instance. </param>
		public void  addDocumentation( Documentation documentation ) {
			this.docHolder.addDocumentation( documentation );
		}

		// docHolder methods
		/// <summary>
		/// <code>insertDocumentation</code> method to insert 
		/// <a href="../common/Documentation.html"><code>Documentation</code></a>
		/// before the specified one.
		/// </summary>
		/// <param name="documentation"> the Documentation instance. </param>
		/// <param name="ref"> the Documentation instance. </param>
		public void insertDocumentation( Documentation documentation, Documentation @ref ) {
			this.docHolder.insertDocumentation( documentation, @ref );
		}

		/// <summary>
		/// <code>removeDocumentation</code> method to remove
		/// <a href="../common/Documentation.html"><code>Documentation</code></a>.
		/// </summary>
		/// <param name="documentation"> the Documentation instance. </param>
		/// <returns> true if the removing is succeeded successfully. </returns>
		public bool removeDocumentation( Documentation documentation ) {
			return this.docHolder.removeDocumentation( documentation );
		}


		/// <returns> Returns the m_role. </returns>
		public virtual string Role {
			get {
				return this.m_role;
			}
			
			// A null role is replaced by the default link role. Standard XLink roles skip the role
			// type lookup checks. Any other role must resolve to a role type in the document
			// (error 4150) and, when the link type has a used-on name, must list that name (error
			// 4146).
			set {
				String val = value;
				if( val == null ) {
					val = XLinkDecl_Fields.ROLE_LINK;
				}
				XBRLDocument doc = this.OwnerDocument;
				RoleTypeInt roleType = ( RoleTypeInt ) XBRLUtils.getRoleTypeByRoleURI( doc, val );
				if( !XBRLStringManager.isXLinkRole( val ) ) {
					String exName =
							( this.ExpandedName != null )
							? this.ExpandedName
							: EXPANDED_NAMES[( int ) this.LinkType]
							;
					if( roleType != null ) {
						if( exName != null && !roleType.hasUsedOn( exName ) ) {
							String[] keys = {val, exName};
							throw new XBRLIllegalArgumentException(
									4146, keys );
						}
					}
					else {
						String[] keys = {val, exName};
						throw new XBRLIllegalArgumentException(
								4150, keys );
					}
				}
				// When a role type is found, its own RoleURI is stored rather than the caller's
				// string, so equal roles share one instance. Otherwise the interned value is kept.
				this.m_role = ( roleType != null ) ? roleType.RoleURI : Utils.intern( val );
				this.m_isRoleSpecified = true;
			}
			
		}


		/// <returns> Returns the linkType. </returns>
		public virtual LinkType LinkType {
			get {
				return this.m_linkType;
			}
			
			set {
				this.m_linkType = value;
			}
			
		}

		/// <summary>
		/// <code>hasLinkInformation</code> method checks if this object has 
		/// a LinkInformation or not.
		/// </summary>
		/// <returns> true if exists, false otherwise. </returns>
		private bool hasLinkInformation() {
			// Plain and isolated relationships are counted together.
			return this.m_linkInfoList.size() > 0 || this.m_isoLinkInfoList.size() > 0;
		}


		/// <summary>
		/// <code>createLinkInformation</code> method returns a new LinkInformation object
		/// according to the arguments.
		/// </summary>
		/// <param name="srcLoc"> the source locator. </param>
		/// <param name="destLoc"> the destination locator. </param>
		/// <param name="arc"> the arc. </param>
		/// <returns> a new LinkInformation instance. </returns>
		public LinkInformation createLinkInformation( Locator srcLoc, Locator destLoc, Arc arc ) {
			return new LinkInformationImpl( srcLoc, destLoc, arc );
		}


		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public virtual LinkInformation createLinkInformation( LinkType linkType, String srcLocLabel, String destLocLabel,
				String arcrole ) {
			// This overload builds two locators and an arc, and is limited to the link types from
			// presentation to definition as passed to checkLinkType.
			LinkbaseUtils.checkLinkType( linkType, LinkType.LINK_TYPE_PRESENTATION,
					LinkType.LINK_TYPE_DEFINITION );
			Locator srcLoc = this.createLocator( linkType, srcLocLabel );
			Locator destLoc = this.createLocator( linkType, destLocLabel );
			Arc arc = this.createArc( linkType, arcrole );
			return this.createLinkInformation( srcLoc, destLoc, arc );
		}


		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public LinkInformation createLinkInformation( LinkType linkType, String srcLocLabel, String destResLabel,
				String destResRole, String destResId, String arcrole ) {
			// This overload is limited to the types from label to footnote as passed to
			// checkLinkType. The destination locator gets the resource role and id, and both
			// values are set after the label.
			LinkbaseUtils.checkLinkType( linkType, LinkType.LINK_TYPE_LABEL,
					LinkType.LINK_TYPE_FOOTNOTE );
			Locator srcLoc = this.createLocator( linkType, srcLocLabel );
			Locator destLoc = this.createLocator( linkType, destResLabel );
			// The role and id are set here without the id and role checks that
			// insertLinkInformation makes. Those checks run when the relationship is inserted.
			destLoc.Role = destResRole;
			destLoc.Id = destResId;
			Arc arc = this.createArc( linkType, arcrole );
			return this.createLinkInformation( srcLoc, destLoc, arc );
		}


		public IsolatedLinkInformation createIsolatedLinkInformation( Locator loc, Anchor anchor ) {
			return new IsolatedLinkInformationImpl( loc, anchor );
		}


		/// <summary>
		/// <code>createPresentationArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>PresentationArc</code> object. </returns>
		public PresentationArc createPresentationArc() {
			return new PresentationArcImpl( this );
		}


		/// <summary>
		/// <code>createPresentationArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>PresentationArc</code> object. </returns>
		public PresentationArc createPresentationArc( String arcrole ) {
			PresentationArc arc = this.createPresentationArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createCalculationArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>CalculationArc</code> object. </returns>
		public CalculationArc createCalculationArc() {
			return new CalculationArcImpl( this );
		}


		/// <summary>
		/// <code>createCalculationArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>CalculationArc</code> object. </returns>
		public CalculationArc createCalculationArc( String arcrole ) {
			CalculationArc arc = this.createCalculationArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createDefinitionArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>DefinitionArc</code> object. </returns>
		public DefinitionArc createDefinitionArc() {
			return new DefinitionArcImpl( this );
		}


		/// <summary>
		/// <code>createDefinitionArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>DefinitionArc</code> object. </returns>
		public DefinitionArc createDefinitionArc( String arcrole ) {
			DefinitionArc arc = this.createDefinitionArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createLabelArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>LabelArc</code> object. </returns>
		public LabelArc createLabelArc() {
			return new LabelArcImpl( this );
		}


		/// <summary>
		/// <code>createLabelArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>LabelArc</code> object. </returns>
		public LabelArc createLabelArc( String arcrole ) {
			LabelArc arc = this.createLabelArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createReferenceArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>ReferenceArc</code> object. </returns>
		public ReferenceArc createReferenceArc() {
			return new ReferenceArcImpl( this );
		}


		/// <summary>
		/// <code>createReferenceArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>ReferenceArc</code> object. </returns>
		public ReferenceArc createReferenceArc( String arcrole ) {
			ReferenceArc arc = this.createReferenceArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createFootnoteArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <returns> <code>FootnoteArc</code> object. </returns>
		public FootnoteArc createFootnoteArc() {
			return new FootnoteArcImpl( this );
		}


		/// <summary>
		/// <code>createFootnoteArc</code> method returns <code>Arc</code> object.
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>FootnoteArc</code> object. </returns>
		public FootnoteArc createFootnoteArc( String arcrole ) {
			FootnoteArc arc = this.createFootnoteArc();
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public virtual Arc createArc( LinkType linkType ) {
			// Link types are limited to the presentation to footnote span before the switch. A
			// type that passes the check but matches no case returns null, which the arcrole
			// overload below would then dereference.
			LinkbaseUtils.checkLinkType( linkType, LinkType.LINK_TYPE_PRESENTATION,
					LinkType.LINK_TYPE_FOOTNOTE );
			Arc arc = null;
			switch( linkType ) {
			case LinkType.LINK_TYPE_PRESENTATION:
				arc = this.createPresentationArc();
				break;
			case LinkType.LINK_TYPE_CALCULATION:
				arc = this.createCalculationArc();
				break;
			case LinkType.LINK_TYPE_DEFINITION:
				arc = this.createDefinitionArc();
				break;
			case LinkType.LINK_TYPE_LABEL:
				arc = this.createLabelArc();
				break;
			case LinkType.LINK_TYPE_REFERENCE:
				arc = this.createReferenceArc();
				break;
			case LinkType.LINK_TYPE_FOOTNOTE:
				arc = this.createFootnoteArc();
				break;
			}
			return arc;
		}

		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public Arc createArc( LinkType linkType, String arcrole ) {
			Arc arc = this.createArc( linkType );
			arc.Arcrole = arcrole;
			return arc;
		}

		/// <summary>
		/// <code>createPresentationLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>PresentationLocator</code> object. </returns>
		public PresentationLocator createPresentationLocator() {
			return new PresentationLocatorImpl( this );
		}


		/// <summary>
		/// <code>createPresentationLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>PresentationLocator</code> object. </returns>
		public PresentationLocator createPresentationLocator( String label ) {
			PresentationLocator loc = this.createPresentationLocator();
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// <code>createCalculationLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>CalculationLocator</code> object. </returns>
		public CalculationLocator createCalculationLocator() {
			return new CalculationLocatorImpl( this );
		}


		/// <summary>
		/// <code>createCalculationLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>CalculationLocator</code> object. </returns>
		public CalculationLocator createCalculationLocator( String label ) {
			CalculationLocator loc = this.createCalculationLocator();
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// <code>createDefinitionLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>DefinitionLocator</code> object. </returns>
		public DefinitionLocator createDefinitionLocator() {
			return new DefinitionLocatorImpl( this );
		}


		/// <summary>
		/// <code>createDefinitionLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>DefinitionLocator</code> object. </returns>
		public DefinitionLocator createDefinitionLocator( String label ) {
			DefinitionLocator loc = this.createDefinitionLocator();
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// <code>createLabelLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>LabelLocator</code> object. </returns>
		public LabelLocator createLabelLocator() {
			return new LabelLocatorImpl( this );
		}


		/// <summary>
		/// <code>createLabelLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>LabelLocator</code> object. </returns>
		public LabelLocator createLabelLocator( String label ) {
			LabelLocator loc = this.createLabelLocator();
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// <code>createReferenceLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>ReferenceLocator</code> object. </returns>
		public ReferenceLocator createReferenceLocator() {
			return new ReferenceLocatorImpl( this );
		}


		/// <summary>
		/// <code>createReferenceLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>ReferenceLocator</code> object. </returns>
		public ReferenceLocator createReferenceLocator( String label ) {
			ReferenceLocator loc = this.createReferenceLocator();
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// <code>createFootnoteLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <returns> <code>FootnoteLocator</code> object. </returns>
		public FootnoteLocator createFootnoteLocator() {
			return new FootnoteLocatorImpl( this );
		}


		/// <summary>
		/// <code>createFootnoteLocator</code> method returns <code>Locator</code> object.
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>FootnoteLocator</code> object. </returns>
		public FootnoteLocator createFootnoteLocator( String label ) {
			FootnoteLocator loc = this.createFootnoteLocator();
			loc.Label = label;
			return loc;
		}


		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public virtual Locator createLocator( LinkType linkType ) {
			// Link types are limited to the presentation to footnote span before the switch. A
			// type that passes the check but has no case returns null, and createLocator(linkType,
			// label) would then dereference it.
			LinkbaseUtils.checkLinkType( linkType, LinkType.LINK_TYPE_PRESENTATION,
					LinkType.LINK_TYPE_FOOTNOTE );
			Locator loc = null;
			switch( linkType ) {
			case LinkType.LINK_TYPE_PRESENTATION:
				loc = this.createPresentationLocator();
				break;
			case LinkType.LINK_TYPE_CALCULATION:
				loc = this.createCalculationLocator();
				break;
			case LinkType.LINK_TYPE_DEFINITION:
				loc = this.createDefinitionLocator();
				break;
			case LinkType.LINK_TYPE_LABEL:
				loc = this.createLabelLocator();
				break;
			case LinkType.LINK_TYPE_REFERENCE:
				loc = this.createReferenceLocator();
				break;
			case LinkType.LINK_TYPE_FOOTNOTE:
				loc = this.createFootnoteLocator();
				break;
			}
			return loc;
		}

		/// <exception cref="XBRLIllegalArgumentException"></exception>
		public Locator createLocator( LinkType linkType, String label ) {
			Locator loc = this.createLocator( linkType );
			loc.Label = label;
			return loc;
		}

		/// <summary>
		/// The role is shown when one is set, and the base text is used otherwise.
		/// </summary>
		public override String ToString() {
			// The role is shown when one is set. After construction it is never null, because the
			// constructor assigns the default role.
			return ( this.m_role != null ) ? this.m_role : base.ToString();
		}

		/// <summary>
		/// <code>createNewPresentationArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createPresentationArc()"><code>createPresentationArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>PresentationArc</code> object. </returns>
		public PresentationArc createNewPresentationArc() {
			return this.createPresentationArc();
		}

		/// <summary>
		/// <code>createNewPresentationArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createPresentationArc(String)"><code>createPresentationArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>PresentationArc</code> object. </returns>
		public PresentationArc createNewPresentationArcWithArcrole( String arcrole ) {
			return this.createPresentationArc( arcrole );
		}

		/// <summary>
		/// <code>createNewCalculationArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createCalculationArc()"><code>createCalculationArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>CalculationArc</code> object. </returns>
		public CalculationArc createNewCalculationArc() {
			return this.createCalculationArc();
		}

		/// <summary>
		/// <code>createNewCalculationArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createCalculationArc(String)"><code>createCalculationArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>CalculationArc</code> object. </returns>
		public CalculationArc createNewCalculationArcWithArcrole( String arcrole ) {
			return this.createCalculationArc( arcrole );
		}

		/// <summary>
		/// <code>createNewDefinitionArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createDefinitionArc()"><code>createDefinitionArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>DefinitionArc</code> object. </returns>
		public DefinitionArc createNewDefinitionArc() {
			return this.createDefinitionArc();
		}

		/// <summary>
		/// <code>createNewDefinitionArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createDefinitionArc(String)"><code>createDefinitionArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>DefinitionArc</code> object. </returns>
		public DefinitionArc createNewDefinitionArcWithArcrole( String arcrole ) {
			return this.createDefinitionArc( arcrole );
		}

		/// <summary>
		/// <code>createNewLabelArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createLabelArc()"><code>createLabelArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>LabelArc</code> object. </returns>
		public LabelArc createNewLabelArc() {
			return this.createLabelArc();
		}

		/// <summary>
		/// <code>createNewLabelArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createLabelArc(String)"><code>createLabelArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>LabelArc</code> object. </returns>
		public LabelArc createNewLabelArcWithArcrole( String arcrole ) {
			return this.createLabelArc( arcrole );
		}

		/// <summary>
		/// <code>createNewReferenceArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createReferenceArc()"><code>createReferenceArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>ReferenceArc</code> object. </returns>
		public ReferenceArc createNewReferenceArc() {
			return this.createReferenceArc();
		}

		/// <summary>
		/// <code>createNewReferenceArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createReferenceArc(String)"><code>createReferenceArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>ReferenceArc</code> object. </returns>
		public ReferenceArc createNewReferenceArcWithArcrole( String arcrole ) {
			return this.createReferenceArc( arcrole );
		}

		/// <summary>
		/// <code>createNewFootnoteArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createFootnoteArc()"><code>createFootnoteArc()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>FootnoteArc</code> object. </returns>
		public FootnoteArc createNewFootnoteArc() {
			return this.createFootnoteArc();
		}

		/// <summary>
		/// <code>createNewFootnoteArc</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createFootnoteArc(String)"><code>createFootnoteArc(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="arcrole"> the xlink:arcrole </param>
		/// <returns> <code>FootnoteArc</code> object. </returns>
		public FootnoteArc createNewFootnoteArcWithArcrole( String arcrole ) {
			return this.createFootnoteArc( arcrole );
		}

		/// <summary>
		/// <code>createNewPresentationLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createPresentationLocator()"><code>createPresentationLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>PresentationLocator</code> object. </returns>
		public PresentationLocator createNewPresentationLocator() {
			return this.createPresentationLocator();
		}

		/// <summary>
		/// <code>createNewPresentationLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createPresentationLocator(String)"><code>createPresentationLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>PresentationLocator</code> object. </returns>
		public PresentationLocator createNewPresentationLocatorWithLang( String label ) {
			return this.createPresentationLocator( label );
		}

		/// <summary>
		/// <code>createNewCalculationLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createCalculationLocator()"><code>createCalculationLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>CalculationLocator</code> object. </returns>
		public CalculationLocator createNewCalculationLocator() {
			return this.createCalculationLocator();
		}

		/// <summary>
		/// <code>createNewCalculationLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createCalculationLocator(String)"><code>createCalculationLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>CalculationLocator</code> object. </returns>
		public CalculationLocator createNewCalculationLocatorWithLang( String label ) {
			return this.createCalculationLocator( label );
		}

		/// <summary>
		/// <code>createNewDefinitionLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createDefinitionLocator()"><code>createDefinitionLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>DefinitionLocator</code> object. </returns>
		public DefinitionLocator createNewDefinitionLocator() {
			return this.createDefinitionLocator();
		}

		/// <summary>
		/// <code>createNewDefinitionLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createDefinitionLocator(String)"><code>createDefinitionLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>DefinitionLocator</code> object. </returns>
		public DefinitionLocator createNewDefinitionLocatorWithLang( String label ) {
			return this.createDefinitionLocator( label );
		}

		/// <summary>
		/// <code>createNewLabelLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createLabelLocator()"><code>createLabelLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>LabelLocator</code> object. </returns>
		public LabelLocator createNewLabelLocator() {
			return this.createLabelLocator();
		}

		/// <summary>
		/// <code>createNewLabelLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createLabelLocator(String)"><code>createLabelLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>LabelLocator</code> object. </returns>
		public LabelLocator createNewLabelLocatorWithLang( String label ) {
			return this.createLabelLocator( label );
		}

		/// <summary>
		/// <code>createNewReferenceLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createReferenceLocator()"><code>createReferenceLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>ReferenceLocator</code> object. </returns>
		public ReferenceLocator createNewReferenceLocator() {
			return this.createReferenceLocator();
		}

		/// <summary>
		/// <code>createNewReferenceLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createReferenceLocator(String)"><code>createReferenceLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>ReferenceLocator</code> object. </returns>
		public ReferenceLocator createNewReferenceLocatorWithLang( String label ) {
			return this.createReferenceLocator( label );
		}

		/// <summary>
		/// <code>createNewFootnoteLocator</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createFootnoteLocator()"><code>createFootnoteLocator()</code></a>.
		/// </p>
		/// </summary>
		/// <returns> <code>FootnoteLocator</code> object. </returns>
		public FootnoteLocator createNewFootnoteLocator() {
			return this.createFootnoteLocator();
		}

		/// <summary>
		/// <code>createNewFootnoteLocatorWithLang</code> method will be obsoleted.
		/// <p>
		/// <a href="CommonObject.html#obsolete-since-200">obsolete since 2.0.0</a>
		/// use <a href="#createFootnoteLocator(String)"><code>createFootnoteLocator(String)</code></a>.
		/// </p>
		/// </summary>
		/// <param name="label"> the xlink:label </param>
		/// <returns> <code>FootnoteLocator</code> object. </returns>
		public FootnoteLocator createNewFootnoteLocatorWithLang( String label ) {
			return this.createFootnoteLocator( label );
		}
	}
}
