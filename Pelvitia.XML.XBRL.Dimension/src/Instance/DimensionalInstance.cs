using Pelvitia.XML.XBRL.Dimension.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Instance
{
	/// <summary>
	/// The dimensional view of an instance: its contexts with their dimension members.
	/// </summary>
	public interface DimensionalInstance
	{
		Pelvitia.XML.XBRL.XWand.Instance.Instance Instance { get; }

		DimensionalTaxonomy DimensionalTaxonomy { get; }

		/// <summary>The dimensional context of the instance context, or null if it cannot be built.</summary>
		DimensionalContext getDimensionalContext(Pelvitia.XML.XBRL.XWand.Instance.Context c);
	}

	/// <summary>
	/// An instance context with the elements of its segment and scenario.
	/// </summary>
	public interface DimensionalContext
	{
		Pelvitia.XML.XBRL.XWand.Instance.Context Context { get; }

		ContextSubElementList SegmentElements { get; }

		ContextSubElementList ScenarioElements { get; }

		/// <summary>True when the segment or scenario gives a member of the dimension.</summary>
		bool containsDimensionItemDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl dimItemDecl);

		/// <summary>True when the segment or scenario gives the member of the explicit dimension.</summary>
		bool containsDomainMemberDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl dimItemDecl, Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl memberDecl);
	}

	public interface DimensionalContextList
	{
		int size();
		DimensionalContext get(int index);
		bool contains(DimensionalContext dc);
		int indexOf(DimensionalContext dc);
	}

	public interface DimensionalContextFilter
	{
		bool accept(DimensionalContext dc);
	}
}
