using System.Xml;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The evaluation context and result of an expression. A location-set result is also the
	/// context: ContextSize is its size and ContextLocation its location at ContextPosition
	/// (1-based). The root location and the here() and origin() nodes travel with every copy.
	/// </summary>
	internal class ExpressionContext
	{
		private Location rootLocation;
		private XmlNode hereNode;
		private XmlNode originNode;
		private ExpressionResult result;
		// true while the location-set of result is also held by the context copied from
		private bool sharedResult;
		private int contextPosition;

		/// <summary>
		/// The starting context: the document (root) location, at position 1.
		/// </summary>
		internal ExpressionContext(XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			rootLocation = new XPNodeImpl(doc);
			this.hereNode = hereNode;
			this.originNode = originNode;
			LocationSet set = new LocationSetImpl();
			set.addLocation(rootLocation);
			result = new ExpressionResult(set);
			contextPosition = 1;
		}

		internal ExpressionContext(ExpressionContext ec)
		{
			rootLocation = ec.rootLocation;
			hereNode = ec.hereNode;
			originNode = ec.originNode;
			result = ec.result;
			sharedResult = true;
			contextPosition = ec.contextPosition;
		}

		internal Location RootLocation
		{
			get { return rootLocation; }
		}

		internal XmlNode HereNode
		{
			get { return hereNode; }
		}

		internal XmlNode OriginNode
		{
			get { return originNode; }
		}

		internal short ResultType
		{
			get { return result.ResultType; }
		}

		internal bool Result_bool
		{
			set { result = new ExpressionResult(value); sharedResult = false; }
		}

		internal double Result_double
		{
			set { result = new ExpressionResult(value); sharedResult = false; }
		}

		internal string Result_String
		{
			set { result = new ExpressionResult(value); sharedResult = false; }
		}

		/// <summary>
		/// The set is copied, so the caller may go on changing its own; the position goes back
		/// to 1.
		/// </summary>
		internal LocationSet Result_LocationSet
		{
			set
			{
				result = new ExpressionResult(new LocationSetImpl(value));
				sharedResult = false;
				contextPosition = 1;
			}
		}

		internal bool ResultAsBoolean
		{
			get { return result.ResultAsBoolean; }
		}

		internal double ResultAsNumber
		{
			get { return result.ResultAsNumber; }
		}

		internal string ResultAsString
		{
			get { return result.ResultAsString; }
		}

		/// <summary>
		/// The set of this context, which the caller may change.
		/// </summary>
		internal LocationSet ResultAsLocationSet
		{
			get
			{
				if (sharedResult)
				{
					result = new ExpressionResult(new LocationSetImpl(result.ResultAsLocationSet));
					sharedResult = false;
				}
				return result.ResultAsLocationSet;
			}
		}

		internal int ContextSize
		{
			get { return (Expression.TYPE_NODE_SET == result.ResultType) ? result.ResultAsLocationSet.size() : 0; }
		}

		internal int ContextPosition
		{
			get { return contextPosition; }
		}

		internal int ContextPosition_set
		{
			set { contextPosition = value; }
		}

		internal Location ContextLocation
		{
			get { return result.ResultAsLocationSet.getLocation(contextPosition - 1); }
		}

		internal Location getResultLocation(int index)
		{
			return result.ResultAsLocationSet.getLocation(index);
		}
	}
}
