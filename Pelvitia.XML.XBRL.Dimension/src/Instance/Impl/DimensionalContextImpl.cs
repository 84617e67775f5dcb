/*
 * Pairs an instance context with the sub-element lists of its segment and scenario. It answers
 * dimension queries by a linear search of both lists, segment first. Declarations are compared
 * with ==.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Instance.Impl
{
	public class DimensionalContextImpl : DimensionalContext
	{
		private Pelvitia.XML.XBRL.XWand.Instance.Context context;
		private ContextSubElementList segmentElements;
		private ContextSubElementList scenarioElements;

		public DimensionalContextImpl(Pelvitia.XML.XBRL.XWand.Instance.Context context, ContextSubElementList segmentElements, ContextSubElementList scenarioElements)
		{
			this.context = context;
			this.segmentElements = segmentElements;
			this.scenarioElements = scenarioElements;
		}

		public virtual Pelvitia.XML.XBRL.XWand.Instance.Context Context
		{
			get { return context; }
		}

		public virtual ContextSubElementList SegmentElements
		{
			get { return segmentElements; }
		}

		public virtual ContextSubElementList ScenarioElements
		{
			get { return scenarioElements; }
		}

		public virtual bool containsDimensionItemDecl(ElementDecl dimItemDecl)
		{
			return findMember(segmentElements, dimItemDecl) != null || findMember(scenarioElements, dimItemDecl) != null;
		}

		public virtual bool containsDomainMemberDecl(ElementDecl dimItemDecl, ElementDecl memberDecl)
		{
			// Only the first element naming the dimension is checked in each list. If the segment
			// holds a typed member for that dimension, the cast gives null and the search moves on
			// to the scenario. Example: segment has a typed member of D and scenario has D = M;
			// asking (D, M) returns true.
			ExplicitMemberElement m = findMember(segmentElements, dimItemDecl) as ExplicitMemberElement;
			if (m == null)
			{
				m = findMember(scenarioElements, dimItemDecl) as ExplicitMemberElement;
			}
			return m != null && m.DomainMemberDecl == memberDecl;
		}

		/// <summary>
		/// The element of the list that gives a member of the dimension, or null.
		/// </summary>
		public static DomainMemberElement findMember(ContextSubElementList elements, ElementDecl dimItemDecl)
		{
			// n is read once. The first match is returned, so a repeated dimension yields its
			// earliest element.
			for (int i = 0, n = elements.size(); i < n; i++)
			{
				DomainMemberElement m = elements.get(i) as DomainMemberElement;
				if (m != null && m.DimensionItemDecl == dimItemDecl)
				{
					return m;
				}
			}
			return null;
		}
	}
}
