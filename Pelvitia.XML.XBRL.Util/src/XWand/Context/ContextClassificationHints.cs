using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	/// <summary>
	/// Tells which criteria tell the contexts of an instance apart: a criterion differs when
	/// its creator divides the instance's contexts into more than one set.
	/// </summary>
	public class ContextClassificationHints
	{
		private ContextSet all;

		public ContextClassificationHints(Instance instance)
		{
			all = ContextUtils.createContextSetList(instance).get(0);
		}

		private bool differ(ContextSetListCreator creator)
		{
			return creator.createContextSetList(all).size() > 1;
		}

		public bool hasDifferentIdentifiers()
		{
			return differ(new IdentifierContextSetListCreator());
		}

		public bool hasDifferentSchemes()
		{
			return differ(new SchemeContextSetListCreator());
		}

		public bool hasDifferentSegments()
		{
			return differ(new SegmentContextSetListCreator());
		}

		public bool hasDifferentScenarios()
		{
			return differ(new ScenarioContextSetListCreator());
		}
	}
}
