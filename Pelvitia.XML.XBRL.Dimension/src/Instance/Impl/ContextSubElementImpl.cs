/*
 * Gives the concrete forms of segment and scenario child elements and the lists that hold them.
 * The base class keeps the XmlElement and reports OTHER. The explicit and typed subclasses add the
 * dimension declaration, plus the member declaration for explicit members, and override Type.
 * Callers can therefore switch on Type or cast to the member interfaces. Both lists wrap an
 * untyped ArrayList and cast each entry on read.
 */
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Instance.Impl
{
	/// <summary>A segment or scenario element that is not a dimension member.</summary>
	public class ContextSubElementImpl : ContextSubElement
	{
		private XmlElement element;

		public ContextSubElementImpl(XmlElement element)
		{
			this.element = element;
		}

		public virtual XmlElement Element
		{
			get { return element; }
		}

		public virtual ContextSubElementType Type
		{
			get { return ContextSubElementType.OTHER; }
		}
	}

	/// <summary>
	/// DimensionalContextImpl.containsDomainMemberDecl compares DomainMemberDecl with ==.
	/// </summary>
	public class ExplicitMemberElementImpl : ContextSubElementImpl, ExplicitMemberElement
	{
		private ElementDecl dimensionItemDecl;
		private ElementDecl domainMemberDecl;

		public ExplicitMemberElementImpl(ElementDecl dimensionItemDecl, ElementDecl domainMemberDecl, XmlElement element) : base(element)
		{
			this.dimensionItemDecl = dimensionItemDecl;
			this.domainMemberDecl = domainMemberDecl;
		}

		public override ContextSubElementType Type
		{
			get { return ContextSubElementType.EXPLICIT_MEMBER; }
		}

		public virtual ElementDecl DimensionItemDecl
		{
			get { return dimensionItemDecl; }
		}

		public virtual ElementDecl DomainMemberDecl
		{
			get { return domainMemberDecl; }
		}
	}

	public class TypedMemberElementImpl : ContextSubElementImpl, TypedMemberElement
	{
		private ElementDecl dimensionItemDecl;

		public TypedMemberElementImpl(ElementDecl dimensionItemDecl, XmlElement element) : base(element)
		{
			this.dimensionItemDecl = dimensionItemDecl;
		}

		public override ContextSubElementType Type
		{
			get { return ContextSubElementType.TYPED_MEMBER; }
		}

		public virtual ElementDecl DimensionItemDecl
		{
			get { return dimensionItemDecl; }
		}
	}

	public class ContextSubElementListImpl : ContextSubElementList
	{
		private System.Collections.IList list = new System.Collections.ArrayList();

		public virtual int size()
		{
			return list.Count;
		}

		public virtual ContextSubElement get(int index)
		{
			// Casts on read. An index outside 0 to size() - 1 throws ArgumentOutOfRangeException
			// from the ArrayList.
			return (ContextSubElement)list[index];
		}

		public virtual void add(ContextSubElement element)
		{
			list.Add(element);
		}
	}

	/// <summary>
	/// DimensionalContextImpl does not override Equals, so contains, indexOf and remove match only
	/// the very same object.
	/// </summary>
	public class DimensionalContextListImpl : DimensionalContextList
	{
		private System.Collections.IList list = new System.Collections.ArrayList();

		public virtual int size()
		{
			return list.Count;
		}

		public virtual DimensionalContext get(int index)
		{
			return (DimensionalContext)list[index];
		}

		public virtual bool contains(DimensionalContext dc)
		{
			return list.Contains(dc);
		}

		public virtual int indexOf(DimensionalContext dc)
		{
			return list.IndexOf(dc);
		}

		public virtual void add(DimensionalContext dc)
		{
			list.Add(dc);
		}

		/// <summary>
		/// Insert accepts an index from 0 to size(). An index equal to size() appends to the end.
		/// </summary>
		public virtual void add(int index, DimensionalContext dc)
		{
			list.Insert(index, dc);
		}

		public virtual bool remove(DimensionalContext dc)
		{
			// Contains is checked first because IList.Remove returns nothing. Removing an absent
			// context leaves the list unchanged and returns false. With duplicates, only the first
			// occurrence is removed.
			bool result = list.Contains(dc);
			list.Remove(dc);
			return result;
		}

		public virtual void clear()
		{
			list.Clear();
		}
	}
}
