using System;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;
using Pelvitia.XML.XPointer.Util;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// id(object): the elements whose IDs are among the white-space separated tokens of the
	/// argument (of each location's string-value, for a location-set).
	/// </summary>
	internal class FuncId : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		private XLinkProperties properties;
		private IdIndexHash idMap;
		public override short ResultType
		{
			get{return Expression.TYPE_NODE_SET;}
		}

		//Constructors
		//############
		internal FuncId(Expression arg, XLinkProperties properties, IdIndexHash idMap)
		{
			this.arg=arg;
			this.properties=properties;
			this.idMap=idMap;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			string ids;
			if(Expression.TYPE_NODE_SET==ec1.ResultType)
			{
				System.Text.StringBuilder buf=new System.Text.StringBuilder();
				for(int i=0, n=ec1.ContextSize;i<n;i++)
					buf.Append(ec1.getResultLocation(i).StringValue).Append(' ');
				ids=buf.ToString();
			}
			else
				ids=ec1.ResultAsString;
			// The index given by the parser serves when it is of this document; otherwise one
			// is built with the id-mode of the properties.
			System.Xml.XmlDocument doc=(System.Xml.XmlDocument)((XPNode)ec.RootLocation).RawNode;
			IdIndexHash map=(idMap!=null && idMap.Document==doc)? idMap: new IdIndexHash(doc, IdIndexHash.isLooseMode(properties));
			LocationSet result=new LocationSetImpl();
			foreach(string id in ids.Split(new char[]{' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries))
			{
				System.Xml.XmlElement elem=map.getElement(id);
				if(elem!=null)
					result.addLocation(new XPNodeImpl(elem));
			}
			ec1.Result_LocationSet=result;
			return ec1;
		}
	}
}
