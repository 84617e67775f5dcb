namespace Pelvitia.XML.XPointer.Location.Helper
{
using System;
using Range = Pelvitia.XML.XPointer.Location.Range;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XPointer.Expression;

/// <summary>
/// Keeps locations sorted by compare() in descending order of that result's sign convention and
/// without duplicates; every insertion must go through addLocation to keep that order.
/// </summary>
public sealed class LocationSetImpl : LocationSet
{
	/// <summary>
	/// 空文字列
	/// </summary>
	private const String STR_EMPTY = "";
	
	/// <summary>
	/// NamespaceNode のノード種別
	/// </summary>
	internal const XmlNodeType NAMESPACE_NODE_TYPE = (XmlNodeType) 18;
	
	private ArrayList impl = null;
	
	//
	// 構築
	//
	
	/// <summary> デフォルトコンストラクタ
	/// インスタンスを生成します。
	/// </summary>
	public LocationSetImpl()
	{
		impl = new ArrayList();
	}
	
	/// <summary> オーバーロードコンストラクタ
	/// LocationSet in で指定したソートされたLocationSet
	/// のインスタンスを生成します。<br>
	/// 指定した LocationSet のLocation　数をCapacity
	/// に設定し、全てのLocationをソートして
	/// ArrayList に格納しています。
	/// if (in == null) ArgumentException がスローされます。
	/// </summary>
	/// <param name="in">LocationSetImpl</param>
	public LocationSetImpl(LocationSet in_Renamed)
	{
		// The source is copied in its own order without re-sorting or removing duplicates, so it
		// must already be ordered; a null source fails here with NullReferenceException.
		int count = in_Renamed.size();
		impl = new ArrayList(count);
		impl.Capacity = count;
		for (int i = 0; i < count; i++)
		{
			impl.Add(in_Renamed.getLocation(i));
		}
	}
	
	//
	// 追加/参照/サイズ取得/クリア
	//
	
	/// <summary> addLocation
	/// このLocationSetObjectに決められたLocation in を挿入する。
	/// ただし、ドキュメントの順序で挿入する。
	/// if (in == null) ArgumentException がスローされます。
	/// </summary>
	/// <param name="loc">Location</param>
	public void  addLocation(Location loc)
	{
		if (this.size() == 0)
		{
			// 空白の場合
			impl.Add(loc);
			return ;
		}
		
		int start = 0;
		int end = 0;
		// Binary search over [end, mid): compare returns 1 when the new location comes later, and
		// the range narrows toward the position where it belongs.
		int mid = this.size();
		int comp = 0;
		while (end < mid)
		{
			start = (end + mid) / 2;
			comp = compare(this.getLocation(start), loc);
			if (comp == 0)
			{
				// An equal location is already present, so the set stays free of duplicates.
				return ; // 重複を削除
			}
			if (comp < 0)
			{
				mid = start; // 下位を処理
			}
			else
			{
				end = start + 1; // 上位を処理
			}
		}
		// start is the last probed slot. For example, with three items and the new one after all
		// of them, probes end at slot 2 with comp 1, so it goes in at 3.
		if (comp > 0)
		{
			impl.Insert(start + 1, loc); // 後に挿入
		}
		else if (comp < 0)
		{
			impl.Insert(start, loc); // 前に挿入
		}
	}
	
	/// <summary> getLocation
	/// このLocationSetObjectから指定した子要素Locationを取得する。
	/// </summary>
	/// <param name="index">Index</param>
	/// <returns>Location</returns>
	public Location getLocation(int index)
	{
		return (Location) impl[index];
	}
	
	/// <summary> addLocationSet
	/// このLocationSetObjectに決められたLocationSet in を挿入する。<br>
	/// ただし、ドキュメントの順序で挿入する。<br>
	/// if (in == null) ArgumentException がスローされます。
	/// </summary>
	/// <param name="locset">LocationSet</param>
	public void  addLocationSet(LocationSet locset)
	{
		for (int i = 0, count = locset.size(); i < count; i++)
		{
			addLocation(locset.getLocation(i)); // ドキュメント順序でLocationを挿入
		}
	}
	
	/// <summary> size
	/// このLocationSetObjectに含まれる Locationの数を返す。
	/// ただし、Locationは重複しない。
	/// </summary>
	/// <returns>int</returns>
	public int size()
	{
		return impl.Count;
	}
	
	/// <summary> clear
	/// このLocationSetObjectからLocationを削除する。
	/// </summary>
	public void  clear()
	{
		impl.RemoveRange(0, impl.Count);
	}
	
	//
	// XPointer操作34用
	//
	
	/// <summary> removeNamespaceNode
	/// Child axis等で NamespaceNodeは属性として扱われないので、<br>
	/// 削除する処理。
	/// xmlns:test要素XPointer操作34用で呼ばれる<br>
	/// </summary>
	/// <prarm name="NONE"></prarm>
	public void  removeNamespaceNode()
	{
		int count = impl.Count;
		// The loop walks backward so that RemoveAt does not shift items that are still to be
		// visited.
		for (int i = count - 1; i >= 0; i--)
		{
			Location loc = (Location) impl[i];
			switch (loc.LocationType)
			{
				
				case XPointerConstants.LOC_TYPE_XPTR:  {
					if (NAMESPACE_NODE_TYPE == ((XPNode) loc).RawNode.NodeType)
					{
						impl.RemoveAt(i);
					}
					break;
				}
				
				case XPointerConstants.LOC_TYPE_POINT:  {
					if (NAMESPACE_NODE_TYPE == ((Point) loc).Container.NodeType)
					{
						impl.RemoveAt(i);
					}
					break;
				}
				
				
				case XPointerConstants.LOC_TYPE_RANGE:  {
					// A range is dropped if either of its end points sits in a namespace node.
					if ((NAMESPACE_NODE_TYPE == loc.StartingPoint.Container.NodeType) || (NAMESPACE_NODE_TYPE == loc.EndingPoint.Container.NodeType))
					{
						impl.RemoveAt(i);
					}
					break;
				}
				}
			}
	}
	
	//
	// private
	//
	
	/// <summary> comparePoint
	/// Point同士はLocationSetImpl.comparePoint()を使用します。<br>
	/// nodeがcontainerになるので使用しない。
	/// 結果、値が不正となる。<br>
	/// ポストオーダーだと、まずindexの最大を取得し、そのノード<br>
	/// をCompareNodeとし、比較する
	/// </summary>
	/// <param name="internalLoc">内部で生成したLocation</param>
	/// <param name="externalLoc">外部で指定したLocation</param>
	/// <returns>int 比較結果(0：同一位置、1：後ろ、-1：前</returns>
	internal static int comparePoint(Point internalLoc, Location externalLoc)
	{
		// 共通部分
		XmlNode node1 = getCompareNode(internalLoc);
		XmlNode node2 = null;
		int index1, index2, ret = 0;
		switch (externalLoc.LocationType)
		{
			
			case XPointerConstants.LOC_TYPE_RANGE:  {
				node2 = getCompareNode(((Range) externalLoc).StartingPoint);
				ret = compareNodePos(node1, node2);
				if (ret != 0)
				{
					return ret;
				}
				else
				{
					// 同一ノードなら位置を比較
					index1 = internalLoc.Index;
					index2 = ((Range) externalLoc).StartingPoint.Index;
					// A point and a range that start at the same spot are never reported as equal,
					// so both can be kept in one set.
					if (index1 > index2)
					{
						return (- 1);
					}
					return 1;
				}
			}
			
			
			case XPointerConstants.LOC_TYPE_POINT:  {
				node2 = getCompareNode((Point) externalLoc);
				ret = compareNodePos(node1, node2);
				if (ret != 0)
				{
					return ret;
				}
				else
				{
					// 同一ノードなら位置を比較
					index1 = internalLoc.Index;
					index2 = ((Point) externalLoc).Index;
					if (index1 > index2)
					{
						return (- 1);
					}
					else if (index1 < index2)
					{
						return 1;
					}
					return 0; // 一致
				}
			}
			
			
			
			case XPointerConstants.LOC_TYPE_XPTR:  {
				break;
			}
			}
		// XPNode and any other type fall through to here and are cast to XPNode.
		node2 = ((XPNode) externalLoc).RawNode;
		return compareNodePos(node1, node2);
	}
	
	/// <summary> getCompareNode
	/// 比較に使用するノードを返す。
	/// </summary>
	/// <param name="in">Point</param>
	/// <returns>XmlNode</returns>
	internal static XmlNode getCompareNode(Point in_Renamed)
	{

		// Maps a point to a node. Index 0 means the container itself; for an element or document,
		// index n means the nth child, so index 2 gives the second child. For other node types the
		// container is returned.
		XmlNode node = in_Renamed.Container;
		int index = in_Renamed.Index;
		if (index == 0)
		{
			return node;
		}
		switch (node.NodeType)
		{
					
			case XmlNodeType.Element:
			case XmlNodeType.Document:  {
				XmlNode child = XPathNodeUtility.getXPathFirstChild(node);
				for (; index > 1 && child != null; index--)
				{
					child = XPathNodeUtility.getXPathNextSibling(child);
				}
				
				// This is null when the index is past the last child.
				return child;
			}
			
		}
		return node;
	}
	
	
	/// <summary> compare 比較
	/// 指定CompareNodesの比較を行う。
	/// 呼び出しもとは、ソートをしているので多分、位置関係の同じものが
	/// 返されることは少ないと思われる。<br>
	/// Rangeにおいて、スタート位置が同じ場合、終了位置が異なる場合の<br>
	/// Rangeを登録できなくなるのを防ぐため個別にコーディングしました。
	/// </summary>
	/// <param name="internalLoc">比較されるLocation</param>
	/// <param name="externalLoc">比較する側のLocation</param>
	/// <returns>int 比較結果(0：同一位置、1：後ろ、-1：前</returns>
	private int compare(Location internalLoc, Location externalLoc)
	{
		int ret = 0;
		switch (internalLoc.LocationType)
		{
			// Any type that is not range or point is handled as an XPNode and cast to it.
			case XPointerConstants.LOC_TYPE_RANGE:
				ret = compareRange((Range) internalLoc, externalLoc);
				break;
			
			case XPointerConstants.LOC_TYPE_POINT:
				ret = comparePoint((Point) internalLoc, externalLoc);
				break;

			case XPointerConstants.LOC_TYPE_XPTR:
			default:
				ret = compareXPNode((XPNode) internalLoc, externalLoc);
				break;
		}
		return ret;
	}
	
	/// <summary> compareRange
	/// Pointは、Parent要素に決められた位置に存在するポイントである。
	/// 従ってRangeに含まれる他Pointの子要素としては、Location the
	/// end.Index + 1に対応するNodeを取得し、これに対して比較する。
	/// Rangeに含まれる子要素として Range または XPoint/Nodeを対応させたい時は<br>
	/// ２重のFor で対応させれば良い(今のところ、これは対応していない)
	/// </summary>
	/// <param name="internalLoc">比較されるLocation</param>
	/// <param name="externalLoc">比較する側のLocation</param>
	/// <returns>int 比較結果(0：同一位置、1：後ろ、-1：前</returns>
	private int compareRange(Range internalLoc, Location externalLoc)
	{
		XmlNode internalNode = getCompareNode(internalLoc.StartingPoint);
		XmlNode externalNode;
		int ret = 0;
		int intIndex;
		int extIndex;
		switch (externalLoc.LocationType)
		{
			
			case XPointerConstants.LOC_TYPE_RANGE:  {
				externalNode = getCompareNode(((Range) externalLoc).StartingPoint);
				ret = compareNodePos(internalNode, externalNode);
				if (ret != 0)
				{
					return ret;
				}
				// 同一ノードなら位置を比較
				intIndex = internalLoc.StartingPoint.Index;
				extIndex = ((Range) externalLoc).StartingPoint.Index;
				if (intIndex > extIndex)
				{
					return (- 1);
				}
				else if (intIndex < extIndex)
				{
					return 1;
				}
				// When the start points are the same, the end points decide the order, so ranges
				// that share a start but end differently are not dropped as duplicates.
				internalNode = getCompareNode(internalLoc.EndingPoint);
				externalNode = getCompareNode(((Range) externalLoc).EndingPoint);
				ret = compareNodePos(internalNode, externalNode);
				if (ret != 0)
				{
					return ret;
				}
				// 同一ノードなら位置を比較
				intIndex = internalLoc.EndingPoint.Index;
				extIndex = ((Range) externalLoc).EndingPoint.Index;
				if (intIndex > extIndex)
				{
					return (- 1);
				}
				else if (intIndex < extIndex)
				{
					return 1;
				}
				return 0;
			}
			
			
			case XPointerConstants.LOC_TYPE_POINT:  {
				externalNode = getCompareNode((Point) externalLoc);
				ret = compareNodePos(internalNode, externalNode);
				if (ret != 0)
				{
					return ret;
				}
				// 同一ノードなら位置を比較
				intIndex = internalLoc.StartingPoint.Index;
				extIndex = ((Point) externalLoc).Index;
				// Equal indexes still return -1, so a range is never equal to a point.
				if (intIndex < extIndex)
				{
					return 1;
				}
				return (- 1);
			}
			
			
			
			case XPointerConstants.LOC_TYPE_XPTR:  {
				break;
			}
		}
		externalNode = ((XPNode) externalLoc).RawNode;
		return compareNodePos(internalNode, externalNode);
	}
	
	/// <summary> compareXPNodeコストが1つなのでコードを分けた
	/// XPointerNodeは要素モードで生成されている事が前提のため
	/// Point は属性ノードの中の属性値Text(値)をSomeNodeにしているため
	/// 共通compareNodePosでは比較できない。
	/// よって属性値(要求)と属性値(知識)の位置関係を比較すると、
	/// いつも0を返却する。他位置情報の比較は問題無し。
	/// </summary>
	/// <param name="internalLoc">比較されるLocation</param>
	/// <param name="externalLoc">比較する側のLocation</param>
	/// <returns>int 比較結果(0：同一位置、1：後ろ、-1：前</returns>
	private int compareXPNode(XPNode internalLoc, Location externalLoc)
	{
		// 共通部分
		XmlNode internalNode = internalLoc.RawNode;
		XmlNode externalNode = null;
		switch (externalLoc.LocationType)
		{
			
			case XPointerConstants.LOC_TYPE_RANGE:
				externalNode = getCompareNode(((Range) externalLoc).StartingPoint);
				break;
			
			
			case XPointerConstants.LOC_TYPE_POINT:
				externalNode = getCompareNode((Point) externalLoc);
				break;
			
			
			case XPointerConstants.LOC_TYPE_XPTR:
			default:
				externalNode = ((XPNode) externalLoc).RawNode;
				break;
		}

		return compareNodePos(internalNode, externalNode);
	}
	
	
	/// <summary> compareNodePos
	/// アルゴリズムは次の様になっている。
	/// まず、Location オブジェクトから、Node が属性か属性値かの<br>
	/// 判定し、属性か属性値なら、属性値は親が属性、属性は所有する<br>
	/// 親から ノードを取得する。
	/// 取得したノードに対して、 inIn =－１の処理をし、ルートに<br>
	/// たどり着くまでに、かならず、一つ、-1のものが発生し、ルート<br>
	/// にたどり着く前に、兄弟に連なっているはずなので、兄弟比較<br>
	/// させる処理である。（同一ノードでなければ）<br>
	/// 以下に、兄弟比較処理を行う時に、もし、属性関係であった場合
	/// のパターン処理をしている。
	/// </summary>
	/// <param name="in">XmlNode</param>
	/// <returns>int</returns>
	private static int compareNodePos(XmlNode inIn, XmlNode inEx)
	{
		// Attribute and namespace nodes are compared through their owner element, and any tie
		// between them is then broken by name.
		XmlNode inNodeIn, inNodeEx;
		bool namespaceIn = false, namespaceEx = false;
		String nameIn = STR_EMPTY, nameEx = STR_EMPTY;
		bool attributeIn = false, attributeEx = false;
		String attrIn = STR_EMPTY, attrEx = STR_EMPTY;
		
		// 同一ノードの場合は NamespaceNode を意識しないですむ。
		if (inIn == inEx)
		{
			// Reference equality; the same node always compares as 0.
			return 0;
		}
		
		switch (inIn.NodeType)
		{
			case NAMESPACE_NODE_TYPE: // NamespaceNode の場合
				namespaceIn = true;
				inNodeIn = ((NamespaceNode) inIn).OwnerElement;
				nameIn = inIn.Name; // Name はNamespaceNodeの場合 Prefixを返す
				break;
			
			case XmlNodeType.Attribute: // 属性ノードの場合
				attributeIn = true;
				inNodeIn = ((System.Xml.XmlAttribute) inIn).OwnerElement;
				attrIn = inIn.Name;
				break;
			
			
			default: // NamespaceNode、属性ではない場合
				inNodeIn = inIn;
				break;
		}
		
		switch (inEx.NodeType)
		{
			
			case NAMESPACE_NODE_TYPE: // NamespaceNode の場合
				namespaceEx = true;
				inNodeEx = ((NamespaceNode) inEx).OwnerElement;
				nameEx = inEx.Name; // Name はNamespaceNodeの場合 Prefixを返す
				break;
			
			
			case XmlNodeType.Attribute: // 属性ノードの場合
				attributeEx = true;
				inNodeEx = ((System.Xml.XmlAttribute) inEx).OwnerElement;
				attrEx = inEx.Name;
				break;
			
			
			default: // NamespaceNode、属性ではない場合、すなわち、親に取得すべき値のあるノードだった時
				inNodeEx = inEx;
				break;
		}
		
		if (inNodeIn == inNodeEx)
		{
			// 兄弟ノード同士が同じものの場合
			
			// ※NamespaceNode、属性ノードではないもの同士の比較は、既に <br>
			// 行われている、よって以下は、
			// NamespaceNode、属性ノードが含まれる場合の処理を行う。
			
			// 親が同じ場合の親に対して、注目ノードに属性が実現されていた場合<br>
			// に比較するための Index の設定を行っているに過ぎない
			
			// ※この判定は事前処理で行われている。でなければ、ObjectCast の<br>
			// 例外が発生するから。
			
			// NamespaceNode 同士の比較
			if (namespaceIn && namespaceEx)
			{
				// prefix同士の取得が出来るので、ドキュメント順序を比較。
				int ret = nameIn.CompareTo(nameEx);
				// Prefixes are compared by ordinal string order rather than by where they appear
				// in the document; the sign is inverted so that 1 still means the external node
				// comes later.
				if (ret > 0)
				{
					return (- 1);
				}
				else if (ret < 0)
				{
					return 1;
				}
				return 0; // 一致
			}
			
			// NamespaceNode と 属性ノード(属性と属性値どちらか)の比較
			if (namespaceIn && attributeEx)
			{
				// 親が同じなら、属性値には親が実現されるので、 1超過の判定
				// 同一なら、位置比較する必要があるのだから、1が正しい。
				return 1;
			}
			
			
			// 属性Node と NamespaceNode の比較
			if (attributeIn && namespaceEx)
			{
				// 親が同じなら、属性には親が実現されるので、 -1前の判定
				// 同一なら、位置比較する必要があるのだから、-1が正しい。
				return (- 1);
			}
			
			
			// 属性Node 同士の比較
			if (attributeIn && attributeEx)
			{
				// 属性名の比較は、ドキュメント順序比較と同一であるべきなので
				// それを返す。
				int ret = attrIn.CompareTo(attrEx);
				if (ret > 0)
				{
					return (- 1);
				}
				else if (ret < 0)
				{
					return 1;
				}
				return 0; // 一致
			}
			
			
			// This covers an element against its own attribute or namespace node; the element
			// comes first in document order.
			if (namespaceIn || attributeIn)
			{
				return (- 1);
			}
			return 1; // namespaceIn!=namespaceEx かつ，attrIn != attrEx
		}
		else
		{
			// 親からDocumentNodeに至る兄弟順序を求める。
			int[] indexIn = createNodePos(inNodeIn);
			int[] indexEx = createNodePos(inNodeEx);
			
			
			// 比較する。前か後を上位の兄弟から比較する。
			// 配列の配置は ROOTから順に並んでいるはず（ｎ対ｎ対象は既に<br>
			// 比較済みなので、片方の配列のサイズ分だけを比較する）
			for (int i = 0; i < indexIn.Length && i < indexEx.Length; i++)
			{
				int iIn = indexIn[i];
				int iEx = indexEx[i];
				// Sibling positions are compared from the root down, and the first difference
				// decides the order.
				if (iIn - iEx < 0)
				{
					return 1;
				}
				else if (iIn - iEx > 0)
				{
					return (- 1);
				}
			}
			
			// When one path is a prefix of the other, the shorter path belongs to an ancestor,
			// which comes first; the ancestor as the external node gives -1.
			if (indexIn.Length > indexEx.Length)
			{
				// 配列のサイズが小さいほうが上位を示している。
				// コールの時点で、 inA が inEx なので、inB が後なら(-1)
				return (- 1);
			}
			else
			{
				// 配列のサイズが小さいほうが上位を示している。
				// コールの時点で、 inA が inEx なので、inB が前なら(+1)
				return 1;
			}
		}
	}
	
	/// <summary> XMLノードから兄弟連番を順位取得して配列化
	/// createNodePos
	/// </summary>
	/// <param name="in">XmlNode</param>
	/// <returns>int[]</returns>
	private static int[] createNodePos(XmlNode in_Renamed)
	{
		// RootNode を求めに行く。兄弟関係を求める処理は一度だけで良い。
		XmlNode node = in_Renamed;
		// The count starts at 1 so that the Document node, which stops the loop, gets its own
		// slot. For example, the path document > root element > child gives 3.
		int cnt = 1;
		while (node != null && node.NodeType != XmlNodeType.Document)
		{
			cnt++; // ルートには自分を含めるので初期値を１にしておく。
			node = XPathNodeUtility.getXPathParentNode(node); // 子供から親に遡る。
		}
		//
		// 小ないほうが上位（ルートに近い）になるので Index 逆に取得
		// する（配置し直す）。
		//
		int[] index = new int[cnt];
		node = in_Renamed;
		for (int i = 0; i < cnt; i++)
		{
			// Entries are filled from the end, so index[0] ends up being the topmost ancestor.
			index[cnt - i - 1] = countPreviousSibling(node);
			node = XPathNodeUtility.getXPathParentNode(node);
		}
		
		return index;
	}
	
	/// <summary> countPreviousSibling
	/// </summary>
	/// <param name="in"></param>
	/// <returns></returns>
	private static int countPreviousSibling(XmlNode in_Renamed)
	{
		int index = 0;
		for (XmlNode node = XPathNodeUtility.getXPathPreviousSibling(in_Renamed); node != null; node = XPathNodeUtility.getXPathPreviousSibling(node))
		{
			index++;
		}
		return index;
	}
}
}
