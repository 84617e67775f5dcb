using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	public class ContextUtils
	{
		private ContextUtils()
		{}

		/// <summary>
		/// XWand instance create ContextSetList. This method return to
		/// ContextSetList.<br>
		/// ContextSetList consist only of collection creation for complete all
		/// Context that contained in XWand instance.<br>
		/// Application is possible to modify this ContextSetList.<br>
		/// Modfication methods are described in ContextSetList.<br>
		/// </summary>
		/// <param name="xbrlDoc">XWand instance</param>
		/// <returns>Include ContextSet</returns>
		/// <remarks>Interface to Application</remarks>
		public static ContextSetList createContextSetList(Instance xbrlDoc)
		{
			ContextSetList contextSetList = new ContextSetList();
			// A single set labelled "All" holds every context in document order; an instance
			// without contexts still yields one empty set.
			ContextSet all = new ContextSet();
			all.setLabel("All");
			contextSetList.add(all);
			ContextList contextList = xbrlDoc.Contexts;
			for(int i = 0, n = contextList.size(); i < n; ++i){
				all.add(contextList.get(i));
			}
			return contextSetList;
		}

		/// <summary>
		/// XWand instance create ContextSetList. This method return to
		/// ContextSetList.<br>
		/// ContextSetList include all Context grouped by xbrli:Period and,
		/// where the contexts differ in them, by identifier, identifier scheme,
		/// segment and scenario.<br>
		/// Application is possible to modify this ContextSetList.<br>
		/// Modfication methods are described in ContextSetList.<br>
		/// </summary>
		/// <param name="instance">XWand instance</param>
		/// <returns>Include ContextSet</returns>
		/// <remarks>Interface to Application</remarks>
		public static ContextSetList createContextSetListAutomatically(Instance instance)
		{
			ContextClassificationHints classificationHints =
			    new ContextClassificationHints(instance);

			// Period grouping is always the first level; each further criterion is chained after
			// it only where the contexts differ in it.
			ContextSetListCreator creator = null;

			PeriodContextSetListCreator creatorByPeriod = new PeriodContextSetListCreator();

			// With a null first creator this simply yields the period creator itself, not a
			// composite.
			creator = createCompositeCreator(
				null,
				creatorByPeriod);

			// The order of these checks fixes the nesting: identifier, then scheme, then segment,
			// then scenario.
			if (classificationHints.hasDifferentIdentifiers())
			{
				creator = createCompositeCreator(
					creator,new IdentifierContextSetListCreator());
			}

			if (classificationHints.hasDifferentSchemes())
			{
				creator = createCompositeCreator(
					creator,new SchemeContextSetListCreator());
			}
      
			if (classificationHints.hasDifferentSegments())
			{
				creator = createCompositeCreator(
					creator,new SegmentContextSetListCreator());
			}

			if (classificationHints.hasDifferentScenarios())
			{
				creator = createCompositeCreator(
					creator,new ScenarioContextSetListCreator());
			}

			InstanceContextSetListCreator instanceCreator =
				new InstanceContextSetListCreator(instance,creator);
			return instanceCreator.createContextSetList();
		}

		/// <summary>
		/// Null on either side returns the other creator unchanged, so chaining can start from null
		/// without an empty composite.
		/// </summary>
		private static ContextSetListCreator createCompositeCreator (
			ContextSetListCreator creator,
			ContextSetListCreator creator2)
		{
			if (creator == null) 
			{
				return creator2;
			}

			if (creator2 == null) 
			{
				return creator;
			}

			return new CompositeContextSetListCreator(creator, creator2);
		}
	}
}
