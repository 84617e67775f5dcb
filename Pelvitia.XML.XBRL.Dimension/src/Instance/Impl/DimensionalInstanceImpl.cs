/*
 * Binds a dimensional taxonomy to an instance. Context lookups go to a
 * DimensionalContextManagerImpl built once in the constructor from the same pair, so every
 * getDimensionalContext call on this object shares that manager.
 */
using Pelvitia.XML.XBRL.Dimension.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Instance.Impl
{
	public class DimensionalInstanceImpl : DimensionalInstance
	{
		private DimensionalTaxonomy dimensionalTaxonomy;
		private Pelvitia.XML.XBRL.XWand.Instance.Instance instance;
		private DimensionalContextManagerImpl contextManager;

		public DimensionalInstanceImpl(DimensionalTaxonomy dimensionalTaxonomy, Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			this.dimensionalTaxonomy = dimensionalTaxonomy;
			this.instance = instance;
			// Built after both fields are set. Each DimensionalInstanceImpl owns its own manager.
			this.contextManager = new DimensionalContextManagerImpl(dimensionalTaxonomy, instance);
		}

		public virtual Pelvitia.XML.XBRL.XWand.Instance.Instance Instance
		{
			get { return instance; }
		}

		public virtual DimensionalTaxonomy DimensionalTaxonomy
		{
			get { return dimensionalTaxonomy; }
		}

		public virtual DimensionalContext getDimensionalContext(Pelvitia.XML.XBRL.XWand.Instance.Context c)
		{
			return contextManager.getDimensionalContext(c);
		}
	}
}
