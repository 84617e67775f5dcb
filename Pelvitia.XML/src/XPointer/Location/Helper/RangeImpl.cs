/*
 * Represents an XPointer range as a start Point and an end Point, and derives its text from the
 * XML nodes between them. The constructor rejects null points, and points in attribute-like
 * containers that differ from each other. It also rejects an end that precedes the start, using
 * LocationSetImpl.getCompareNode and comparePoint. StringValue takes a substring of one character
 * container, or a slice of one element's children, or the text walked from the start container up
 * to the end container by getFollowingString. Navigation members defer to the starting point.
 */
namespace Pelvitia.XML.XPointer.Location.Helper
{
using System;
using Range = Pelvitia.XML.XPointer.Location.Range;
using System.Xml;
using Pelvitia.XML.XPointer.Processor;

public sealed class RangeImpl : AbstractLocation, Range
{
	/// <summary>
	/// Both points are fixed by the two-point constructor, which has already checked that they are
	/// in document order.
	/// </summary>
	private Point startingPoint;
	private Point endingPoint;
	
	//
	// プロパティ
	//
	public override Point StartingPoint
	{
		get
		{
			// For a PointImpl, StartingPoint and EndingPoint return the point itself, so this
			// yields the stored point.
			return startingPoint.StartingPoint;
		}
		
	}
	public override Point EndingPoint
	{
		get
		{
			return endingPoint.EndingPoint;
		}
		
	}
	public override Range CoverRange
	{
		get
		{
			return this;
		}
		
	}
	public override Range InsideRange
	{
		get
		{
			return this;
		}
		
	}
	
	/// <summary> StringValueを返却する。
	/// </summary>
	/// <param name="NONE"></param>
	/// <remarks>
	///    (1)送られたレンジが折りたたまれたレンジでなければ<br>
	///       
	///       (a)送られたレンジのStartポイントが指すノードとEndポイントが指すノードが<br>
	///          等しい場合、そのノードが文字ポイントを含んでいれば、ノードのStringValueにおける
	///          StartのindexからEndのindex、そうでなければ。<br>
	///          ノードのdescendantのStringValueを(document順に)並べた文字列のStartのindexからEndのindex<br>
	///          
	///       (b)送られたレンジのStartポイントが指すノードとEndポイントが指すノードが<br>
	///          等しくない場合、
	///          (i)Startノードが文字ポイントであれば、<br>
	///             StartポイントのindexからStartノードのStringValueの最後まで<br>
	///          (ii)StartノードからEndノードの前までのそれぞれのノードのStringValueの列<br>
	///          (iii)Endノードが文字ポイントであれば、<br>
	///               EndノードのStringValueの先頭からEndのindexまで<br>
	///   に含まれる各Textノードのdata列の連結したもの<br>
	///   ただしXPointerフレームワークのレンジに含まれる属性ノード、<br>
	///   注釈、文書型宣言及び処理命令のデータは含まない。<br>
	///   実体はdocumentが直接又は間接に参照するもの、DTDが直接又は間接に参照する<br>
	///   もので完全に取り込まれるものが含まれる。<br>
	///       </p>
	///   (2)送られたレンジが折りたたまれたレンジであれば空の文字列。<br></remarks>
	public override String StringValue
	{
		get
		{
			// (2)送られたレンジが折りたたまれたレンジであれば空の文字列
			String retStr = STR_EMPTY;
			// A collapsed range has the same container and index at both ends and always yields an
			// empty string.
			if (isCollaspedRange())
			{
				return retStr;
			}
			
			// (1)送られたレンジの文字列を返す
			int startIndex = startingPoint.Index;
			int endingIndex = endingPoint.Index;
			
			// 文字列を返す
			System.Text.StringBuilder tmpBuf = new System.Text.StringBuilder(1024);
			if (startingPoint.Container == endingPoint.Container)
			{
				// 文字ポイント
				if (startingPoint.isCharacterPoint())
				{
					XPathNodeUtility.getXPathStringValue(startingPoint.Container, tmpBuf);
					// The indexes are character offsets here. A Text container "hello" with start
					// 1 and end 4 gives Substring(1, 3) = "ell".
					retStr = tmpBuf.ToString().Substring(startIndex, (endingIndex) - (startIndex));
				}
					// 要素ポイント
				else
				{
					// For an element or document container the indexes count children. The first
					// loop skips startIndex children, and the second collects children startIndex
					// through endingIndex-1. Start 1 and end 3 take the second and third children.
					System.Text.StringBuilder tmpStr = new System.Text.StringBuilder(1024);
					XmlNode child = XPathNodeUtility.getXPathFirstChild(startingPoint.Container);
					int count = 0;
					while ((child != null) && (count < startIndex))
					{
						child = XPathNodeUtility.getXPathNextSibling(child);
						count++;
					}
					while ((child != null) && (count < endingIndex))
					{
						XPathNodeUtility.getXPathStringValue(child, tmpBuf);
						tmpStr.Append(tmpBuf.ToString());
						child = XPathNodeUtility.getXPathNextSibling(child);
						count++;
					}
					retStr = tmpStr.ToString();
				}
			}
			else
			{
				System.Text.StringBuilder tmpStr = new System.Text.StringBuilder(1024);
				XmlNode startNode = startingPoint.Container;
				XmlNode endNode = endingPoint.Container;
				
				// 開始ノードから終了ノードの前までに含まれる文字ポイント
				if (startingPoint.isCharacterPoint())
				{
					XPathNodeUtility.getXPathStringValue(startNode, tmpBuf);
					// The start node contributes only its text from startIndex to the end, and
					// only when it is a character point.
					tmpStr.Append(tmpBuf.ToString().Substring(startIndex));
				}
				// Adds the text lying after the start node and before the end node.
				getFollowingString(startNode, endNode, tmpStr);
				
				// 終了ノード
				if (endingPoint.isCharacterPoint())
				{
					XPathNodeUtility.getXPathStringValue(endNode, tmpBuf);
					// The end node contributes its text from offset 0 up to endingIndex.
					tmpStr.Append(tmpBuf.ToString().Substring(0, (endingIndex) - (0)));
				}
				retStr = tmpStr.ToString();
			}
			
			return retStr;
		}
		
	}
	public override Location RootLocation
	{
		get
		{
			return startingPoint.RootLocation;
		}
		
	}
	public override Location ParentLocation
	{
		get
		{
			return startingPoint.ParentLocation;
		}
		
	}
	public override LocationSet AttributeLocations
	{
		get
		{
			return startingPoint.AttributeLocations;
		}
		
	}
	public override LocationSet ChildLocations
	{
		get
		{
			return startingPoint.ChildLocations;
		}
		
	}
	public override Location PreviousSiblingLocation
	{
		get
		{
			return startingPoint.PreviousSiblingLocation;
		}
		
	}
	public override Location NextSiblingLocation
	{
		get
		{
			return startingPoint.NextSiblingLocation;
		}
		
	}
	
	//
	// 構築
	//
	
	/// <summary> パラメタ無しコンストラクタ
	/// </summary>
	public RangeImpl()
	{
		// Sets the range type only and leaves both points null.
		type = XPointerConstants.LOC_TYPE_RANGE;
		startingPoint = null;
		endingPoint = null;
	}
	
	/// <summary> オーバーロードコンストラクタ
	/// 
	/// </summary>
	/// <param name="startPoint">Point</param>
	/// <param name="endPoint">Point</param>
	public RangeImpl(Point sp, Point ep)
	{
		// Null points are rejected before their containers are read, each with its own error code.
		if (null == sp)
		{
			throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8228);
		}
		if (null == ep)
		{
			throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8226);
		}
		// ポイントが属していてコンテナから必然的に移動して配置
		// する場所はすべて親コンテナとなるものであるために
		// 「ポイントが指し示すノードの種類」はコンテナからの移動先はＯＫ
		// さらに、コンテナのノードにおいて文字ポイントの有無
		// を指定することはできないのである。
		//
		//start node
		//
		//document要素ノード
		//テキストノード
		//CDATAノード
		//文書エンティティノード
		//空白文字
		//

		// これらノードはノード自体値であるため新しい親に属しても
		// 集合全体として、もれなくすべてを含むことはありえない。
		// なぜならば、値であるがために、文字ポイントのペアとしては
		// ならないためにありえない。
		XmlNode sNode = sp.Container;
		XmlNode eNode = ep.Container;
		bool swtCharacterPointExist = false;
		
		//
		// まず、ノードタイプ判定
		// Attribute のような属性は、含まれるだけの可能性とし、
		// 属性のペアとしてありえない。この場合ノードが異なれば
		// よい。boolean の判定にはNodeProperty の sw が対象になる
		// 場合はvalidであることを示す
		//
		switch (sNode.NodeType)
		{
			
			// These container kinds may pair with a different container. Any other kind, such as
			// an attribute, comment or processing instruction, sets the flag checked below.
			case XmlNodeType.Element:
			case XmlNodeType.Text:
			case XmlNodeType.CDATA:
			case XmlNodeType.Document:
			case XmlNodeType.Whitespace:  {
				break;
			}
			default:  {
				swtCharacterPointExist = true;
				break;
			}
		}
		switch (eNode.NodeType)
		{
			
			case XmlNodeType.Element:
			case XmlNodeType.Text:
			case XmlNodeType.CDATA:
			case XmlNodeType.Document:
			case XmlNodeType.Whitespace:  {
				break;
			}
			default:  {
				swtCharacterPointExist = true;
				break;
			}
		}
		// If either end lies in such a container, both points must share that same container.
		if (swtCharacterPointExist && (sNode != eNode))
		{
			throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8257);
		}
		
		//
		// 確認すべきはドキュメントの順序を示す配置があるかどうか。
		// 範囲がないかどうかではない。呼び出し元が属性の中の不正なレンジ
		// 処理メソッドを呼んで、これに対して属性配置だと不正なものが作ら
		// れるのを防ぐ。（SAXだと会うのを避けて実装できない）
		//
		if (!checkDocumentOrder(sp, ep))
		{
			// Reached when the points belong to different documents or the end comes before the
			// start.
			throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8230);
		}
		type = XPointerConstants.LOC_TYPE_RANGE;
		startingPoint = sp;
		endingPoint = ep;
	}
	
	public bool equals(Range src)
	{
		if (null == src)
		{
			return false;
		}
		if (src.StartingPoint.equals(startingPoint) && src.EndingPoint.equals(endingPoint))
		{
			return true;
		}
		return false;
	}
	
	/// <summary> 折りたたまれているレンジかどうかを判定する。<br>
	/// もし、 start と end が同じ Point オブジェクトならば、 true<br>
	/// でそれ以外は、 false</br>
	/// </summary>
	/// <param name="NONE"></param>
	/// <returns>boolean</returns>
	public bool isCollaspedRange()
	{
		// Point.equals compares container identity and index, so two distinct Point objects at the
		// same position also count as collapsed.
		return startingPoint.equals(endingPoint);
	}
	
	/// <summary> 始まりとなる Point と終りとなる Point
	/// がドキュメント順序になっているか確認する。
	/// </summary>
	/// <param name="startPoint">Point</param>
	/// <param name="endPoint">Point</param>
	/// <returns>bool</returns>
	private bool checkDocumentOrder(Point startPoint, Point endPoint)
	{
		if ((null == startPoint) || (null == endPoint))
		{
			return false;
		}
		
		// 比較するため簡易検索しておく
		XmlNode start = LocationSetImpl.getCompareNode(startPoint);
		XmlNode end = LocationSetImpl.getCompareNode(endPoint);
		
		// ドキュメント配下にあるか確認
		XmlDocument startDoc = (XmlNodeType.Document == start.NodeType) ? (XmlDocument) start : start.OwnerDocument;
		XmlDocument endDoc = (XmlNodeType.Document == end.NodeType) ? (XmlDocument) end : end.OwnerDocument;
		// A range cannot span two documents. A Document node is its own owner, so it is used
		// directly.
		if (startDoc != endDoc)
		{
				return false;
		}

		// ドキュメント順序に整列出来ているか確認
		if (LocationSetImpl.comparePoint(startPoint, endPoint) >= 0)
		{
			// comparePoint returns 0 when the end is at the same position as the start and 1 when
			// it is after, so either result is accepted.
			return true; // 問題なし
		}

		return false; // おかしい
	}
	
	/// <summary> startNode から endNode の前までに含まれるテキストを
	/// バッファに追加する。
	/// </summary>
	/// <param name="startNode">XmlNode</param>
	/// <param name="endNode">XmlNode</param>
	/// <param name="buffer">StringBuilder</param>
	private void  getFollowingString(XmlNode startNode, XmlNode endNode, System.Text.StringBuilder buffer)
	{
		XmlNode curNode = startNode;
		
		// Climbs from the start node through its ancestors. At each level it scans the following
		// siblings, and it stops at the document node or when the climb reaches the end node.
		while (XmlNodeType.Document != curNode.NodeType && curNode != endNode)
		{
			XmlNode followingNode = XPathNodeUtility.getXPathNextSibling(curNode);
			while (followingNode != null)
			{
				// getDescendantTextValues adds text to the buffer. A true result ends the whole
				// walk.
				if (XPathNodeUtility.getDescendantTextValues(followingNode, endNode, buffer))
				{
					return ;
				}
				followingNode = XPathNodeUtility.getXPathNextSibling(followingNode);
			}
			// When the siblings at this level run out, the walk continues with the parent's
			// following siblings.
			curNode = XPathNodeUtility.getXPathParentNode(curNode);
		}
	}
}
}
