using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	/// <summary>
	/// Divides all the contexts of an instance with the given creator.
	/// </summary>
	public class InstanceContextSetListCreator
	{
		private Instance instance;
		private ContextSetListCreator creator;

		public InstanceContextSetListCreator(Instance instance, ContextSetListCreator creator)
		{
			this.instance = instance;
			this.creator = creator;
		}

		public ContextSetList createContextSetList()
		{
			return creator.createContextSetList(
				ContextUtils.createContextSetList(instance).get(0));
		}
	}
}
