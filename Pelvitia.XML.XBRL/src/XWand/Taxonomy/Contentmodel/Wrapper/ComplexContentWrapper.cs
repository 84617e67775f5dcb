/*
 * Presents a complex-content definition read-only by delegating to the ComplexContent object
 * supplied at construction. The two mixed flags are read straight from that object. Its model
 * group and group reference are wrapped on first access, with this wrapper passed as parent, and
 * cached so later reads return the same wrapper. Lazy creation locks on the instance, so it shares
 * one monitor with the base class's attribute list getters, and every setter throws
 * NotSupportedException.
 */
using System;

using TAXIF = Pelvitia.XML.XBRL.XWand.Taxonomy;

using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
	//--------------------------------------------------------------------
	//
	//	[Class Name]: 
	//		ComplexContentWrapper
	//
	//  [Summary]:
	//		Wrapper class for ComplexContentImpl.
	//
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class ComplexContentWrapper : ContentTypeWrapper, ComplexContent
	{
		//--------------------------------------------------------
		// private member
		//--------------------------------------------------------
		// Base member
		private ComplexContent m_orgConType = null;
		
		// Local member
		private ModelGroup m_wrpModelGroup = null;
		/// <summary>
		/// Together with m_wrpModelGroup, a null here means either not built yet or nothing to
		/// wrap; the getters re-read the wrapped object each time to tell the two apart.
		/// </summary>
		private GroupRef m_wrpGroupRef = null;

		//-----------------------------------------------
		// Accessor
		//-----------------------------------------------
		#region Get/set methods for each member

		public ModelGroup ModelGroup
		{
			get
			{
				//---------------------------------
				// lazy
				//---------------------------------
				if (null != this.m_wrpModelGroup || null == this.m_orgConType.ModelGroup)
				{
					// Lock-free fast path: either the wrapper is already cached, or the wrapped
					// object has no model group and null is returned.
					return this.m_wrpModelGroup;
				}

				// Locks on this instance, the same monitor every lazy getter of this object uses;
				// the checks are repeated inside so threads racing past the fast path build only
				// one wrapper.
				System.Threading.Monitor.Enter(this);
				try
				{
					if (null == this.m_wrpModelGroup && null != this.m_orgConType.ModelGroup)
					{
						ModelGroup orgModelGrp = this.m_orgConType.ModelGroup;
						// The factory receives this wrapper as parent along with the schema, tying
						// the new model group to this content.
						this.m_wrpModelGroup = ModelGroupWrapper.createModelGroup(this.m_wrpSchema, this, orgModelGrp);
					}
					return this.m_wrpModelGroup;
				}
				finally 
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}
		public GroupRef GroupRef
		{
			get
			{
				//---------------------------------
				// lazy
				//---------------------------------
				if (null != this.m_wrpGroupRef || null == this.m_orgConType.GroupRef)
				{
					return this.m_wrpGroupRef;
				}

				System.Threading.Monitor.Enter(this);
				try
				{
					if (null == this.m_wrpGroupRef && null != this.m_orgConType.GroupRef)
					{
						GroupRef orgGrpRef = this.m_orgConType.GroupRef;
						// Unlike the model group, the group reference wrapper is built by its
						// constructor directly, again with this wrapper as parent.
						this.m_wrpGroupRef = new GroupRefWrapper(this.m_wrpSchema, this, orgGrpRef);
					}
				    return this.m_wrpGroupRef;
				}
				finally 
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// These element-reference lists are write-only here, and assigning any of them throws
		/// NotSupportedException.
		/// </summary>
		public ElementDecl[] ChoiceOfElementRefs
		{
			set
			{
				throw new System.NotSupportedException();
			}
		}
		public ElementDecl[] SequenceOfElementRefs
		{
			set
			{
				throw new System.NotSupportedException();
			}
		}
		public ElementDecl[] AllOfElementRefs
		{
			set
			{
				throw new System.NotSupportedException();
			}
		}

		public bool MixedOfComplexType
		{
			get
			{
				// Read through on every call and never cached, so it always reflects the wrapped
				// object's current value.
				return this.m_orgConType.MixedOfComplexType;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}
		public bool MixedOfComplexContent
		{
			get
			{
				return this.m_orgConType.MixedOfComplexContent;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion	

		//-----------------------------------------------
		// Constructor
		//-----------------------------------------------
		public ComplexContentWrapper(TAXIF.Wrapper.XMLSchemaWrapper wrpSchema,
			ComplexContent orgConType)
			:base(wrpSchema, orgConType)
		{
			// Same object the base class receives, kept typed as ComplexContent so its members can
			// be read without casting.
			this.m_orgConType = orgConType;
			return;
		}
	}
}
