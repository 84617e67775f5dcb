namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using Pelvitia.XML.XBRL.XPath2.Util;

	/// <summary> This compares nodes by their document order.</summary>
	internal class DocumentOrderComparator : Comparator
	{
		public virtual int compare(object obj1, object obj2)
		{
			// Both arguments must be Node, or the casts throw.
			return ((Node) obj1).compareTo((Node) obj2);
		}
	}
}
