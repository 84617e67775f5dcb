using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The node comparisons "is", "&lt;&lt;" and "&gt;&gt;".
	/// </summary>
	internal abstract class NodeRelation
	{
		internal abstract bool relate(Node n1, Node n2);
	}

	/// <summary>"is": the same node.</summary>
	internal sealed class NodeRelationIdentity : NodeRelation
	{
		internal override bool relate(Node n1, Node n2)
		{
			return n1.isSameAs(n2);
		}
	}

	/// <summary>"&lt;&lt;": the first node comes before the second in document order.</summary>
	internal sealed class NodeRelationLessThan : NodeRelation
	{
		internal override bool relate(Node n1, Node n2)
		{
			return n1.compareTo(n2) < 0;
		}
	}

	/// <summary>"&gt;&gt;": the first node comes after the second in document order.</summary>
	internal sealed class NodeRelationGreaterThan : NodeRelation
	{
		internal override bool relate(Node n1, Node n2)
		{
			return n1.compareTo(n2) > 0;
		}
	}
}
