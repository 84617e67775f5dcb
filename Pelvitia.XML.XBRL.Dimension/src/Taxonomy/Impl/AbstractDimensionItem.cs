/*
 * Gives dimension elements value equality: two items are equal when both are
 * AbstractDimensionItems of the same Type with equal ElementDecls. The hash comes from the
 * ElementDecl alone. TypedDimensionItemImpl also stores the typed domain's element and the
 * typedDomainRef text as given.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// A dimension element; items are equal when they are of the same kind and element.
	/// </summary>
	public abstract class AbstractDimensionItem : DimensionItem
	{
		private ElementDecl elementDecl;

		protected AbstractDimensionItem(ElementDecl elementDecl)
		{
			this.elementDecl = elementDecl;
		}

		public virtual ElementDecl ElementDecl
		{
			get { return elementDecl; }
		}

		public abstract DimensionItemType Type { get; }

		/// <summary>
		/// Equal items always have equal ElementDecls, so hashing the declaration alone agrees with
		/// Equals. A null declaration hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			return (elementDecl != null) ? elementDecl.GetHashCode() : 0;
		}

		public override bool Equals(object o)
		{
			AbstractDimensionItem other = o as AbstractDimensionItem;
			// The static object.Equals counts two null declarations as equal, so items of the same
			// Type with no declaration match.
			return other != null && other.Type == Type && Equals(elementDecl, other.elementDecl);
		}
	}

	public class TypedDimensionItemImpl : AbstractDimensionItem, TypedDimensionItem
	{
		private ElementDecl domainElementDecl;
		private string typedDomainRef;

		public TypedDimensionItemImpl(ElementDecl dimensionItemDecl, ElementDecl domainElementDecl, string typedDomainRef) : base(dimensionItemDecl)
		{
			this.domainElementDecl = domainElementDecl;
			this.typedDomainRef = typedDomainRef;
		}

		public override DimensionItemType Type
		{
			get { return DimensionItemType.TYPED; }
		}

		public virtual ElementDecl DomainElementDecl
		{
			get { return domainElementDecl; }
		}

		public virtual string TypedDomainRef
		{
			get { return typedDomainRef; }
		}
	}
}
