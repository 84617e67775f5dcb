/*
 * Keeps a graph of relation link data nodes, each optionally bound to an element of the owner
 * document. Each node has an ordered child list and a parent list, and insertChild_nc and
 * removeChild update both sides together. For each child, the parent also stores every link
 * information that joins them, and getResolvedLinkInformation picks the winner by arc priority,
 * then by owner taxonomy index. The resolved views of children and parents, and the resolved
 * element lookup, drop a child whose winning arc has use prohibited. insertChild walks the new
 * child's subtree first and throws if the receiving node appears in it.
 */
using System;
using System.Collections;
using System.Text;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy {
	[Serializable]
	public abstract class RelationLinkDataImpl : LinkDataImpl, RelationLinkData {
		/// <summary>
		/// Bound element. It is null until set and is what the ByElement lookups compare against.
		/// </summary>
		private XBRLElement			element		;
		/// <summary>
		/// Nodes that list this one as a child, with no duplicates. It changes only through
		/// addParent and removeParent.
		/// </summary>
		private ArrayList			parents		;
		/// <summary>
		/// Ordered children. Positions matter for getChild and for inserting before childRef.
		/// </summary>
		private ArrayList			children	;
		/// <summary>
		/// Maps each child to an ArrayList of its LinkInformation entries. The list is created on
		/// the first add for that child.
		/// </summary>
		private Hashtable			linkInfoSet	;


		public virtual XBRLElement Element {
			get {
				return this.element;
			}
			set {
				// Null unbinds the node. A non-null element must be one the owner document
				// contains.
				if ( value != null && ! OwnerDocument.containsElement( value ) ) {
					string[]	p = new string[] { value.Name };
					throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoDeclarationForLinkData, p );
				}
				this.element = value;
			}
		}
		/// <summary>
		/// 単項リンクデータの子要素の数（未解決の子要素を含む）
		/// </summary>
		public virtual int ChildCount {
			get {
				return this.children.Count;
			}
		}
		/// <summary>
		/// Builds a new list on each read. Every child, even one that will be skipped, must have at
		/// least one link information, or this throws. Children whose winning arc is prohibited are
		/// left out.
		/// </summary>
		public virtual IEnumerator ResolvedChildren {
			get {
				ArrayList	resolvedChildren	= new ArrayList();

				for ( int i = 0; i < ChildCount; i ++ ) {
					RelationLinkData	child	= getChild( i );
					LinkInformation		linkInfo	= getResolvedLinkInformation( child );
					if ( linkInfo == null ) {
						object[]	p = new object[] { this };
						throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_Unknown, null, p );
					}
					if ( ! isProhibited( linkInfo ) ) {
						resolvedChildren.Add( child );
					}
				}
				return resolvedChildren.GetEnumerator();
			}
		}
		/// <summary>
		/// ノードの親ノード（未解決な親ノードを含む）の数
		/// </summary>
		public virtual int ParentCount {
			get {
				return this.parents.Count;
			}
		}
		/// <summary>
		/// 単項リンクデータの親要素（属性use=prohibitedで指定されているものは除かれる）
		/// </summary>
		public virtual IEnumerator ResolvedParents {
			get {
				ArrayList	resolvedParents	= new ArrayList();

				for ( int i = 0; i < ParentCount; i ++ ) {
					RelationLinkData	parent	= getParent( i );
					// The link information lives on the parent, so each parent is asked how it
					// resolves its link to this node.
					LinkInformation		linkInfo	= parent.getResolvedLinkInformation( this );
					if ( linkInfo == null ) {
						object[]	p = new object[] { parent };
						throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_Unknown, null, p );
					}
					if ( ! isProhibited( linkInfo ) ) {
						resolvedParents.Add( parent );
					}
				}
				return resolvedParents.GetEnumerator();
			}
		}


		public RelationLinkDataImpl( XBRLDocument xbrlDoc ) : base( xbrlDoc ) {
			this.element = null;
			this.parents = new ArrayList();
			this.children = new ArrayList();
			this.linkInfoSet = new Hashtable();
		}
		public virtual RelationLinkData getChild( int index ) {
			return ( RelationLinkData )( this.children[ index ] );
		}
		public virtual void addChild( RelationLinkData child ) {
			insertChild( child, null );
		}
		public virtual void insertChild( RelationLinkData child, RelationLinkData childRef ) {
			// The path starts with this node, so finding it again anywhere under the new child
			// means the insertion would close a cycle.
			ArrayList	loopChecker = new ArrayList();
			loopChecker.Add( this );
			checkLoopOfLinks( child, loopChecker );

			insertChild_nc( child, childRef );
		}
		/// <summary>
		/// Links without the loop check, and both nodes must share an owner document. A child that
		/// is already present is moved: it is taken out, then put before childRef, or at the end
		/// when childRef is null, and it keeps its link information. Example: with [X,C,Y],
		/// inserting C before Y gives [X,Y] and then [X,C,Y].
		/// </summary>
		public virtual void insertChild_nc( RelationLinkData child, RelationLinkData childRef ) {
			if ( child.OwnerDocument != OwnerDocument ) {
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_DifferentInstances );
			}
			if ( this.children.Contains( child ) && ( childRef == null || this.children.Contains( childRef ) ) ) {
				// Inserting a child before itself changes nothing.
				if ( child == childRef ) {
					return;
				}
				this.children.Remove( child );
				( ( RelationLinkDataImpl )child ).removeParent( this );
			}

			int	index;
			if ( childRef == null ) {
				index = this.children.Count;
			} else {
				index = this.children.IndexOf( childRef );
			}
			// childRef is not among the children. This also catches a present child with an absent
			// childRef, since no removal happened in that case.
			if ( index < 0 ) {
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_RelationLinkingFailed );
			}
			this.children.Insert( index, child );
			( ( RelationLinkDataImpl )child ).addParent( this );
		}

		// ループチェック
		private void checkLoopOfLinks ( RelationLinkData linkData, ArrayList loopChecker ) {
			// ループライチェックを行う
			if ( loopChecker.Contains( linkData ) ) {
				// ループが存在する場合
				object[]	p = new object[loopChecker.Count];
				// The exception objects get the path without the repeated node, while the message
				// gets the full path. Example: with A a child of B, inserting A under B checks
				// [B], then [B,A], finds B under A and reports B->A->B.
				loopChecker.CopyTo(p);

				loopChecker.Add( linkData );

				string[]	q = new string[] { getLinkTree ( loopChecker )  };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_LoopOfLinks, q, p );
			}

			loopChecker.Add( linkData );
			// 再帰処理
			for (int i=0; i<linkData.ChildCount; i++) {
				RelationLinkData	tempLinkData = linkData.getChild( i );
				checkLoopOfLinks( tempLinkData, loopChecker );
			}
			// The node is removed on the way back, so the list holds only the current path. A node
			// reached through two separate branches is not taken as a loop.
			loopChecker.Remove( linkData );

		}

		private string getLinkTree ( ArrayList loopChecker ) {
			StringBuilder	linkTree = new StringBuilder();

			for (int i=0; i<loopChecker.Count; i++) {
				RelationLinkData	temp		= (RelationLinkData)(loopChecker[i]);
				XBRLElement			element		= temp.Element;
				// UNKNOWN appears in the message for an unbound node or a nameless element.
				string				elementName = ( (element == null) || (element.Name == null) ) ? "UNKNOWN" : element.Name;
				linkTree.Append(elementName);
				if (i < (loopChecker.Count - 1)) {
					linkTree.Append("->");
				}

			}
			return linkTree.ToString();
		}

		public virtual bool removeChild( RelationLinkData child ) {
			if ( child == null ) {
				return false;
			}
			// Link information for the child is dropped even when it is not a child. The result
			// then comes from the parent-side removal.
			this.linkInfoSet.Remove( child );
			if ( this.children.IndexOf( child ) < 0 ) {
				return false;
			}
			this.children.Remove( child );
			return ( ( RelationLinkDataImpl )child ).removeParent( this );
		}
		public virtual bool containsChild( RelationLinkData child ) {
			return this.children.Contains( child );
		}
		public virtual RelationLinkData getParent( int index ) {
			return ( RelationLinkData )( this.parents[ index ] );
		}
		protected virtual bool addParent( RelationLinkData parent ) {
			// A parent is recorded at most once, and a repeat returns false.
			if ( this.parents.Contains( parent ) ) {
				return false;
			}
			this.parents.Add( parent );
			return true;
		}
		protected virtual bool removeParent( RelationLinkData parent ) {
			int	index = this.parents.IndexOf( parent );
			if ( index < 0 ) {
				return false;
			}
			this.parents.RemoveAt( index );
			return true;
		}
		public virtual bool containsParent( RelationLinkData parent ) {
			return this.parents.Contains( parent );
		}
		public virtual IEnumerator getLinkInformation( RelationLinkData child ) {
			if ( child == null ) {
				// A null child is rejected outright. A child with no entries gives an empty
				// enumeration rather than null.
				throw new NullReferenceException();
			}
			ArrayList	linkInformationSet = ( ArrayList )( this.linkInfoSet[ child ] );
			if ( linkInformationSet == null ) {
				return new EmptyEnumeration();
			}
			return linkInformationSet.GetEnumerator();
		}
		/// <summary>
		/// Takes the first entry, then lets a later one win if its priority is higher, or if its
		/// priority is equal and its owner taxonomy index is lower. Example: entries with priority
		/// and index (0,1), (2,3) and (2,0) resolve to (2,3), then to (2,0). Returns null when the
		/// child has no entries.
		/// </summary>
		public virtual LinkInformation getResolvedLinkInformation( RelationLinkData child ) {
			LinkInformation	resolvedLinkInformation	= null;
			int				resolvedPriority		= 0;

			IEnumerator	linkInformationSet = getLinkInformation( child );
			if ( linkInformationSet.MoveNext() ) {
				resolvedLinkInformation = ( LinkInformation )linkInformationSet.Current;
				resolvedPriority = resolvedLinkInformation.Arc.Priority;
			}
			while ( linkInformationSet.MoveNext() ) {
				LinkInformation	linkInformation = ( LinkInformation )linkInformationSet.Current;
				int	priority = linkInformation.Arc.Priority;
				if ( priority > resolvedPriority || ( priority == resolvedPriority && XBRLUtils.getOwnerTaxonomyIndex( linkInformation ) < XBRLUtils.getOwnerTaxonomyIndex( resolvedLinkInformation ) ) ) {
					resolvedLinkInformation = linkInformation;
					resolvedPriority = priority;
				}
			}
			return resolvedLinkInformation;
		}
		public virtual bool addLinkInformation( RelationLinkData child, LinkInformation linkInfo ) {
			// Information can be attached only after the child is inserted, and only if it names
			// this node as its owner. An entry that is already present returns false.
			if ( ! this.children.Contains( child ) ) {
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoChildLinkData );
			}
			if ( linkInfo.OwnerLinkData != this ) {
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_InvalidLinkInformation );
			}
			ArrayList	linkInformationSet = ( ArrayList )( this.linkInfoSet[ child ] );
			if ( linkInformationSet == null ) {
				linkInformationSet = new ArrayList();
				this.linkInfoSet[ child ] = linkInformationSet;
			}
			if ( linkInformationSet.Contains( linkInfo ) ) {
				return false;
			}
			linkInformationSet.Add( linkInfo );
			return true;
		}
		public virtual bool removeLinkInformation( RelationLinkData child, LinkInformation linkInfo ) {
			ArrayList	linkInformationSet = ( ArrayList )( this.linkInfoSet[ child ] );
			if ( linkInformationSet == null ) {
				return false;
			}
			int	index = linkInformationSet.IndexOf( linkInfo );
			if ( index < 0 ) {
				return false;
			}
			linkInformationSet.RemoveAt( index );
			return true;
		}
		/// <summary>
		/// Depth-first search that checks this node before its children in order and returns the
		/// first match. Arc use is not considered here.
		/// </summary>
		public virtual RelationLinkData getRelationLinkDataByElement( XBRLElement element ) {
			if ( element == null ) {
				return null;
			}
			if ( this.element == element ) {
				return this;
			}
			for ( int i = 0; i < ChildCount; i++ ) {
				RelationLinkData	child					= getChild( i );
				RelationLinkData	linkData				= child.getRelationLinkDataByElement( element );
				if ( linkData != null ) {
					return linkData;
				}
			}
			return null;
		}
		/// <summary>
		/// The same search over resolved children only. It can throw wherever ResolvedChildren
		/// does.
		/// </summary>
		public virtual RelationLinkData getResolvedRelationLinkDataByElement( XBRLElement element ) {
			if ( element == null ) {
				return null;
			}
			if ( this.element == element ) {
				return this;
			}
			// Every level is filtered by use. Below each resolved child, the search goes
			// through getResolvedRelationLinkDataByElement.
			IEnumerator		children = ResolvedChildren;
			while ( children.MoveNext() ) {
				RelationLinkData	child					= ( RelationLinkData )children.Current;
				RelationLinkData	linkData				= child.getResolvedRelationLinkDataByElement( element );
				if ( linkData != null ) {
					return linkData;
				}
			}
			return null;
		}
		/// <summary>
		/// A null use counts as not prohibited. The match is exact and case-sensitive.
		/// </summary>
		private bool isProhibited( LinkInformation linkInfo ) {
			String	use = linkInfo.Arc.Use;
			return use != null && use.Equals( "prohibited" );
		}
		private bool isRequired( LinkInformation linkInfo ) {
			String	use = linkInfo.Arc.Use;
			return use != null && use.Equals( "required" );
		}
    }
}
