/*
 * Finds every occurrence of a search string inside the text of each location produced by arg1 and
 * turns each match, shifted by a 1-based start offset from arg3 and cut to a length from arg4,
 * into a range over text nodes. For each location the text is first flattened into stringBuffer,
 * with textDataNodes and textDataLengths recording, entry by entry, which text node contributed
 * how many characters. The parameterless resolveStringRange then scans that buffer, and
 * createRange maps each buffer offset back to a node and an offset inside it. The flattening must
 * finish before the scan, since both share these fields.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
	using Range = Pelvitia.XML.XPointer.Location.Range;

	internal class FuncStringRange:ExprFunctionCall
	{
		//Attributes
		//##########
		private const int BUFFER_INIT_SIZE=1024;
		private Expression arg1;
		private Expression arg2;
		private Expression arg3;
		private Expression arg4;
		private StringBuilder stringBuffer = new StringBuilder(BUFFER_INIT_SIZE);
		/// <summary>
		/// Copied in by the four-argument resolveStringRange so the parameterless overload can read
		/// the search string, 0-based offset and length.
		/// </summary>
		private string compareString;
		private int startOffset;
		private int strLength;
		private LocationSet result = new LocationSetImpl();
		/// <summary>
		/// Parallel to textDataLengths: entry i is the node whose text fills the next
		/// textDataLengths[i] characters of stringBuffer.
		/// </summary>
		private ArrayList textDataNodes = new ArrayList();
		private int[] textDataLengths;
		/// <summary>
		/// Set only when the source range starts or ends at a character point; the text of the
		/// first or last entry is then trimmed at that point's Index.
		/// </summary>
		private Point prefixPoint;
		private Point suffixPoint;
		/// <summary>
		/// Scratch buffer passed to XPathNodeUtility.getXPathStringValue; its contents are read
		/// back after each call.
		/// </summary>
		private StringBuilder workBuffer = new StringBuilder(BUFFER_INIT_SIZE);
		public override short ResultType
		{
			get{return TYPE_NODE_SET;}
		}
		//Constructors
		//############
		public FuncStringRange()
		{
		}
		internal FuncStringRange(Expression arg1, Expression arg2, Expression arg3, Expression arg4)
		{
			this.arg1 = arg1;
			this.arg2 = arg2;
			this.arg3 = arg3;
			this.arg4 = arg4;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg1.evaluate(ec);
			string str=arg2.evaluate(ec).ResultAsString;
			// With no third argument the start is 1, the first character of each match.
			int start=arg3!=null? (int)FuncRound.round(arg3.evaluate(ec).ResultAsNumber): 1;
			// With no fourth argument the length runs to the end of the search string, e.g. str
			// "abc" and start 2 give length 2.
			int length=arg4!=null? (int)FuncRound.round(arg4.evaluate(ec).ResultAsNumber): str.Length-start+1;
			// Only a negative length is rejected; zero is allowed and yields collapsed ranges.
			if(length<0)
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8222);
			int contextSize=ec1.ContextSize;
			for(int i=0;i<contextSize;i++)
			{
				Location.Location srcLocation=ec1.getResultLocation(i);
				// start-1 turns the 1-based position into an offset added to each match index.
				resolveStringRange(srcLocation, str, start-1, length);
			}
			ec1.Result_LocationSet=result;
			return ec1;
		}
		private void resolveStringRange(Location.Location srcLocation, string compareString, int startOffset, int strLength)
		{
			// Clears the state left by the previous location so its nodes and text cannot leak
			// into this one.
			prefixPoint=null;
			suffixPoint=null;
			textDataNodes.RemoveRange(0, textDataNodes.Count);
			stringBuffer.Length=0;
			switch(srcLocation.LocationType)
			{
				case Location.Location.LOCATION_TYPE_NODE:
					extractString((XPNode)srcLocation);
					break;
				case Location.Location.LOCATION_TYPE_RANGE:
					extractString((Range)srcLocation);
					break;
				// Location types other than nodes and ranges contribute no text and produce no
				// ranges.
				default:
					return;
			}
			this.compareString=compareString;
			this.startOffset=startOffset;
			this.strLength=strLength;
			resolveStringRange();
		}
		private void extractString(XPNode xpNode)
		{
			XmlNode node=xpNode.RawNode;
			switch(node.NodeType)
			{
				case XmlNodeType.Element:
				case XmlNodeType.Document:
					// Elements and the document contribute their descendant text nodes in document
					// order, as separate entries.
					appendDescendantTextData(node);
					break;
				case XmlNodeType.Attribute:
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.ProcessingInstruction:
				case XmlNodeType.Comment:
				case XmlNodeType.Whitespace:
				case (XmlNodeType)NamespaceNode.NamespaceNode_Fields.NAMESPACE_NODE:
					// These node types contribute their own string value as a single entry.
					textDataNodes.Add(node);
					break;
				default:
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8202);
			}
			// Fills stringBuffer and textDataLengths together so that offsets in the buffer can be
			// mapped back to nodes.
			int textDataCount=textDataNodes.Count;
			textDataLengths=new int [textDataCount];
			for(int i=0;i<textDataCount;i++)
			{
				XmlNode targetNode=(XmlNode)textDataNodes[i];
				XPathNodeUtility.getXPathStringValue(targetNode, workBuffer);
				textDataLengths[i]=workBuffer.Length;
				stringBuffer.Append(workBuffer.ToString());
			}
		}

		/// <summary>
		/// Recurses through children with XPathNodeUtility navigation; only text, CDATA and
		/// whitespace nodes are recorded, while processing instructions and comments are skipped.
		/// </summary>
		private void appendDescendantTextData(XmlNode node)
		{
			switch(node.NodeType)
			{
				case XmlNodeType.Element:
				case XmlNodeType.Document:
				for(XmlNode child=XPathNodeUtility.getXPathFirstChild(node);null!=child;child=XPathNodeUtility.getXPathNextSibling(child))
					{
						appendDescendantTextData(child);
					}
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.Whitespace:
					textDataNodes.Add(node);
					break;
				case XmlNodeType.ProcessingInstruction:
				case XmlNodeType.Comment:
					break;
				default:
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8202);
			}
		}

		private void extractString(Range srcRange)
		{
			// A collapsed range leaves the buffer empty, so the search adds nothing for it.
			if(srcRange.isCollaspedRange())
				return;
			Point startPoint=srcRange.StartingPoint;
			XmlNode startNode;
			// For a character point the container is itself the text-bearing node and Index is a
			// character offset within it.
			if(startPoint.isCharacterPoint())
			{
				prefixPoint=startPoint;
				startNode=startPoint.Container;
			}
			else
			{
				// For a node point the loop moves Index-1 siblings forward, so Index 1 or less
				// selects the first child and Index 3 the third; running out of children is an
				// error.
				startNode=XPathNodeUtility.getXPathFirstChild(startPoint.Container);
				int index=startPoint.Index;
				for(int i=1;startNode!=null && i<index;i++)
					startNode=XPathNodeUtility.getXPathNextSibling(startNode);
				if(null==startNode)
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 8225);
			}
			Point endPoint=srcRange.EndingPoint;
			XmlNode endNode;
			if(endPoint.isCharacterPoint())
			{
				suffixPoint=endPoint;
				endNode=endPoint.Container;
			}
			else
			{
				endNode=XPathNodeUtility.getXPathFirstChild(endPoint.Container);
				int index=endPoint.Index;
				for(int i=1;endNode!=null && i<index;i++)
					endNode=XPathNodeUtility.getXPathNextSibling(endNode);
				if(null==endNode)
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 8225);
			}
			// Walks forward from startNode through its following siblings, then through the
			// following siblings of each ancestor, recording text nodes until appendTextDataNode
			// reaches endNode.
			XmlNode node=startNode;
			bool appending=true;
			//Append children
			for(;appending && node!=null;node=XPathNodeUtility.getXPathParentNode(node))
				for(XmlNode child=node==startNode?node:XPathNodeUtility.getXPathNextSibling(node);child!=null ;child=XPathNodeUtility.getXPathNextSibling(child))
				{
					if(!appendTextDataNode(child, endNode))
					{
						appending=false;
						break;
					}
				}
			// The walk stops before endNode, so it is added here as the last entry.
			if(endNode!=startNode)
				textDataNodes.Add(endNode);
			int textDataCount=textDataNodes.Count;
			textDataLengths=new int[textDataCount];
			int pos=0;
			// The first entry keeps only the text from startPoint.Index on; if both points lie in
			// the same node it is also cut at endPoint.Index, e.g. "hello world" with indexes 2
			// and 7 gives "llo w".
			if(prefixPoint!=null)
			{
				//first
				XPathNodeUtility.getXPathStringValue(startNode, workBuffer);
				if(null!=suffixPoint)
				{
					string subString=startNode==endNode?workBuffer.ToString().Substring(startPoint.Index, endPoint.Index-startPoint.Index):workBuffer.ToString().Substring(startPoint.Index);
					textDataLengths[0]=subString.Length;
					stringBuffer.Append(subString);
				}
				else
				{
					string subString=workBuffer.ToString().Substring(startPoint.Index);
					textDataLengths[0]=subString.Length;
					stringBuffer.Append(subString);
				}
				pos=1;
			}
			// Middle entries contribute their full string value.
			for(;pos<textDataCount-1;pos++)
			{
				XmlNode targetNode=(XmlNode)textDataNodes[pos];
				XPathNodeUtility.getXPathStringValue(targetNode, workBuffer);
				textDataLengths[pos]=workBuffer.Length;
				stringBuffer.Append(workBuffer.ToString());
			}
			if(null!=suffixPoint)
			{
				// When start and end share a node, the first entry already holds the trimmed text.
				if(startNode!=endNode)
				{
					//last
					XmlNode targetNode=(XmlNode)textDataNodes[textDataCount-1];
					XPathNodeUtility.getXPathStringValue(targetNode, workBuffer);
					// The last entry keeps only the characters before endPoint.Index.
					string subString=workBuffer.ToString().Substring(0, endPoint.Index);
					textDataLengths[pos]=subString.Length;
					stringBuffer.Append(subString);
				}
				//last=first
			}
			else
			{
				//last
				XmlNode targetNode=(XmlNode)textDataNodes[textDataCount-1];
				XPathNodeUtility.getXPathStringValue(targetNode, workBuffer);
				textDataLengths[pos]=workBuffer.Length;
				stringBuffer.Append(workBuffer.ToString());
			}
		}
		/// <summary>
		/// Depth-first walk that returns false as soon as stopNode is met; the false propagates up
		/// through every recursive call so that collection stops there.
		/// </summary>
		private bool appendTextDataNode(XmlNode startNode, XmlNode stopNode)
		{
			if(startNode==stopNode)
				return false;
			switch(startNode.NodeType)
			{
				case XmlNodeType.Element:
				case XmlNodeType.Document:
					{
						for(XmlNode child=XPathNodeUtility.getXPathFirstChild(startNode);null!=child;child=XPathNodeUtility.getXPathNextSibling(child))
						{
							if(!appendTextDataNode(child, stopNode))
								return false;
						}
						break;
					}
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.Whitespace:
					textDataNodes.Add(startNode);
					break;
			}
			return true;
		}
		private void resolveStringRange()
		{
			int length=stringBuffer.Length;
			// An empty buffer yields no ranges, including none from the empty-string case below.
			if(0==length)
				return;
			string str=stringBuffer.ToString();
			int nextIndex=str.IndexOf(compareString);
			// Searching again from nextIndex+1 also finds overlapping matches, e.g. "aa" in "aaa"
			// at 0 and 1; an empty search string matches at every position.
			while(nextIndex>=0 && nextIndex<str.Length)
			{
				// A match at 4 with start 3 (offset 2) and length 2 gives buffer offsets 6 to 8.
				int strStart=nextIndex+startOffset;
				int strEnd=strStart+strLength;
				// Substring throws when the shifted window runs outside the buffer, and such
				// matches are dropped.
				try
				{
					string subString=str.Substring(strStart, strEnd-strStart);
					Range range=createRange(strStart, strLength);
					if(null!=range)
						result.addLocation(range);
				}
				catch(System.ArgumentOutOfRangeException )
				{
				}
				catch(System.IndexOutOfRangeException )
				{
				}
				nextIndex=str.IndexOf(compareString, nextIndex+1);
			}
			// An empty search with offset 0 and length 0 also adds a collapsed range at the end of
			// the last entry, or at suffixPoint.Index when the range ended at a character point.
			if(compareString.Length==0 && startOffset==0 && 0==strLength)
			{
				//#indeterminate string point
				XmlNode last=(XmlNode)textDataNodes[textDataNodes.Count-1];
				Point sPoint;
				Point ePoint;
				if(null==suffixPoint)
				{
					if(null==prefixPoint)
					{
						XPathNodeUtility.getXPathStringValue(last, workBuffer);
						sPoint=new PointImpl(last, workBuffer.Length);
						ePoint=new PointImpl(last, workBuffer.Length);
					}
					else
					{
						XPathNodeUtility.getXPathStringValue(last, workBuffer);
						sPoint=new PointImpl(last, workBuffer.Length);
						ePoint=new PointImpl(last, workBuffer.Length);
					}
				}
				else
				{
					sPoint=new PointImpl(last, suffixPoint.Index);
					ePoint=new PointImpl(last, suffixPoint.Index);
				}
				Range subRange=new RangeImpl(sPoint, ePoint);
				result.addLocation(subRange);
			}
		}
		private Range createRange(int startIndex, int length)
		{
			int count=textDataNodes.Count;
			int pos=0;
			int i;
			// Adds lengths until the running total reaches startIndex; i is then the entry holding
			// that offset.
			for(i=0;i<count;i++)
			{
				pos+=textDataLengths[i];
				if(pos>=startIndex)
					break;
			}
			Point startPoint;
			// An offset exactly on a boundary starts at offset 0 of the next node, e.g. lengths
			// [3,4] with startIndex 3 give node 1 offset 0.
			if(pos==startIndex && i+1<count)
			{
				startPoint=new PointImpl((XmlNode)textDataNodes[i+1], 0);
			}
			else
			{
				// With lengths [3,4] and startIndex 5, i is 1 and pos 7, so the offset is
				// 4-(7-5)=2.
				startPoint=new PointImpl((XmlNode)textDataNodes[i], textDataLengths[i]-(pos-startIndex));
			}
			int stopIndex=startIndex+length;
			// Rewinds pos to the start of entry i so the search for the end resumes from the same
			// entry.
			pos-=textDataLengths[i];
			for(;i<count;i++)
			{
				pos+=textDataLengths[i];
				if(pos>=stopIndex)
					break;
			}
			// pos-startIndex-length equals pos-stopIndex; with lengths [3,4], startIndex 5 and
			// length 1 the end is node 1 offset 3.
			Point stopPoint=new PointImpl((XmlNode)textDataNodes[i], textDataLengths[i]-(pos-startIndex-length));
			return new RangeImpl(startPoint, stopPoint);
		}
	}
}
