using Pelvitia.XML.XBRL.Dimension.Instance;
using Pelvitia.XML.XBRL.Dimension.Instance.Impl;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Util.Sub
{
	/// <summary>
	/// Checks the context of an item against the hypercubes of a primary item.
	/// </summary>
	public interface ContextValidator
	{
		/// <summary>Throws XBRLDimensionException 258 when the item is dimensionally invalid.</summary>
		void validate(Pelvitia.XML.XBRL.XWand.Instance.Item item, DimensionalContext dimContext);
	}

	/// <summary>
	/// An item is valid when its context is valid against every hypercube of an "all"
	/// relationship and against none of a "notAll" relationship. A context is valid against a
	/// hypercube when the context element that the relationship names gives, for each dimension
	/// of the hypercube, a usable member of its domain (explicit) or a value (typed), or the
	/// dimension has a default; for a closed hypercube the context element may hold nothing
	/// else.
	/// </summary>
	public class AllHypercubesContextValidator : ContextValidator
	{
		private HasHypercubeRelationshipList hasHypercubes;

		public AllHypercubesContextValidator(HasHypercubeRelationshipList hasHypercubes)
		{
			this.hasHypercubes = hasHypercubes;
		}

		public virtual void validate(Pelvitia.XML.XBRL.XWand.Instance.Item item, DimensionalContext dimContext)
		{
			for (int i = 0, n = hasHypercubes.size(); i < n; i++)
			{
				HasHypercubeRelationship rel = hasHypercubes.get(i);
				bool valid = dimContext != null && isValid(rel, dimContext);
				if (valid != (rel.Type == HasHypercubeRelationshipType.ALL))
				{
					string contextId = (dimContext != null) ? dimContext.Context.Id : null;
					object[] msgParams = { "{" + item.Namespace + "}" + item.Name, contextId, MessageUtils.convertElementDeclToString(rel.Hypercube.ElementDecl) };
					throw new XBRLDimensionException(XBRLDimensionException.XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR, msgParams, new object[] { item });
				}
			}
		}

		private bool isValid(HasHypercubeRelationship rel, DimensionalContext dimContext)
		{
			ContextSubElementList elements = (rel.ContextElement == ContextElementType.SEGMENT)
				? dimContext.SegmentElements : dimContext.ScenarioElements;
			HypercubeDimensionRelationshipList dims = rel.Hypercube.HypercubeDimensionRelationships;
			for (int i = 0, n = dims.size(); i < n; i++)
			{
				DimensionItem dim = dims.get(i).DimensionItem;
				DomainMemberElement member = DimensionalContextImpl.findMember(elements, dim.ElementDecl);
				if (dim.Type == DimensionItemType.TYPED)
				{
					if (!(member is TypedMemberElement))
					{
						return false;
					}
					continue;
				}
				ExplicitDimensionItem explicitDim = (ExplicitDimensionItem)dim;
				if (member == null)
				{
					if (explicitDim.DefaultDomainMemberDecl == null)
					{
						return false;
					}
					continue;
				}
				if (!(member is ExplicitMemberElement)
					|| !isUsableMember(explicitDim, ((ExplicitMemberElement)member).DomainMemberDecl))
				{
					return false;
				}
			}
			if (rel.Closed)
			{
				for (int i = 0, n = elements.size(); i < n; i++)
				{
					DomainMemberElement member = elements.get(i) as DomainMemberElement;
					if (member == null || !hasDimension(dims, member.DimensionItemDecl))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The member belongs to the domain of the dimension and neither the arc that leads to
		/// it nor, for a domain head, the dimension-domain arc says usable="false".
		/// </summary>
		private static bool isUsableMember(ExplicitDimensionItem dim, ElementDecl memberDecl)
		{
			DimensionDomainRelationshipList rels = dim.DimensionDomainRelationships;
			DomainMember dm = DimensionalTaxonomyUtils.getDomainMember(rels, null, memberDecl, true);
			if (dm == null || !dm.Usable)
			{
				return false;
			}
			for (int i = 0, n = rels.size(); i < n; i++)
			{
				if (rels.get(i).DomainMember == dm && !rels.get(i).Usable)
				{
					return false;
				}
			}
			return true;
		}

		private static bool hasDimension(HypercubeDimensionRelationshipList dims, ElementDecl dimDecl)
		{
			for (int i = 0, n = dims.size(); i < n; i++)
			{
				if (dims.get(i).DimensionItem.ElementDecl == dimDecl)
				{
					return true;
				}
			}
			return false;
		}
	}
}
