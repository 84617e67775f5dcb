namespace Pelvitia.XML.XPointer.Location.Helper
{
using System;
using Range = Pelvitia.XML.XPointer.Location.Range;
using System.Xml;

/// <summary>
/// A position given as a container node plus an index: a child offset for element and document
/// containers, and a character offset for character containers.
/// </summary>
public sealed class PointImpl : AbstractLocation, Point
{
	private XmlNode container;
	private int index;
	private bool isCharPoint;
	
	//
	// プロパティ
	//
	public override Point StartingPoint
	{
		get
		{
			return this;
		}
		
	}
	public override Point EndingPoint
	{
		get
		{
			return this;
		}
		
	}
	public override Range CoverRange
	{
		get
		{
			return new RangeImpl(this, this);
		}
		
	}
	public override Range InsideRange
	{
		get
		{
			// The inside range spans from 0 to the child count for element and document
			// containers, and to the string length for others.
			Point sp = new PointImpl(container, 0);
			int index = 0;
			switch (container.NodeType)
			{
				
				case XmlNodeType.Element:
				case XmlNodeType.Document:  {
					XmlNode child = XPathNodeUtility.getXPathFirstChild(container);
					for (; (null != child); child = XPathNodeUtility.getXPathNextSibling(child))
					{
						index++;
					}
					break;
				}
				
				
				default:  {
					XPNodeImpl nodeIns = new XPNodeImpl(container);
					index = nodeIns.StringValue.Length;
					break;
				}
				
			}
			Point ep = new PointImpl(container, index);
			return new RangeImpl(sp, ep);
		}
		
	}
	public override String StringValue
	{
		get
		{
			// A point covers no content, so its string value is always empty.
			return STR_EMPTY;
		}
		
	}
	public override Location RootLocation
	{
		get
		{
			// XmlDocumentインスタンスを作る。
			return new XPNodeImpl(container.NodeType == XmlNodeType.Document ? container : container.OwnerDocument);
		}
		
	}
	public override Location ParentLocation
	{
		get
		{
			return new XPNodeImpl(container);
		}
		
	}
	
	/// <summary> container getter</summary>
	/// <returns>XmlNode</returns>
	public XmlNode Container
	{
		get
		{
			return container;
		}
		
	}
	
	/// <summary> index getter</summary>
	/// <returns>int</returns>
	public int Index
	{
		get
		{
			return index;
		}
		
	}
	
	//
	// 構築
	//
	
	/// <summary> パラメタ無しコンストラクタ
	/// </summary>
	/// <param name="NONE"></param>
	public PointImpl()
	{
		type = XPointerConstants.LOC_TYPE_POINT;
		container = null;
		index = 0;
		isCharPoint = false;
	}
	
	/// <summary> オーバーロードコンストラクタ
	/// 
	/// </summary>
	/// <param name="container">XmlNode swtContainer</param>
	/// <param name="index">int [0...]</param>
	public PointImpl(XmlNode container, int index)
	{
		type = XPointerConstants.LOC_TYPE_POINT;
		this.container = container;
		this.index = index;
		setCharPointFlag();
	}

	public bool equals(Point src)
	{
		if (src == null)
		{
			return false;
		}
		if (index == src.Index && container == src.Container)
		{
			return true;
		}
		return false;
	}
	
	/// <summary> 指定ノードが子ノードを有していないノードか判定する。<br>
	/// 子ノードを有していないノードなら true を返却<br>
	/// そうでないなら false を返却<br>
	/// NodeType が AttributeNode, TextNode, CDATANode, EntityRefNode, <br>
	///           EntityNode,ProcessingInstructionNode, CommentNode, <br>
	///           DocumentFragmentNode, NotationNode か</br>
	/// </summary>
	/// <returns>bool</returns>
	public bool isCharacterPoint()
	{
		return isCharPoint;
	}
	
	/// <summary> 指定ノードNodeTypeが子ノードを有していないノードか判定する。<br>
	/// 子ノードを有していないノードならフラグに true を格納〜処理終了<br>
	/// そうでないなら フラグに　false を格納〜処理終了<br>
	/// ※このメソッド set{Method}は独自に作ったものです。 下記 swtメソッド <br>
	/// private bool swtCharacterPoint() を戻り値 void で何もしない処理に<br>
	/// 変換し、プロパティのように使用しています。<br>
	/// 基本思想はどのノードのノードタイプがswtCharacterPoint()で対象となるかを<br>
	/// 記述しています。<br>
	/// </summary>
	private void  setCharPointFlag()
	{
		if (null == container)
		{
			isCharPoint = false;
		}
		else
		{
			switch (container.NodeType)
			{
				
				
				// 文字の範囲のものについて、判定する基本は以下のとおり
				// 子ノードを有していないノードか判定する
				case XmlNodeType.Attribute:
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.ProcessingInstruction:
				case XmlNodeType.Comment:
				case XmlNodeType.Whitespace:
				// Namespace nodes hold only text, so offsets inside them count characters.
				case LocationSetImpl.NAMESPACE_NODE_TYPE:  {
					isCharPoint = true;
					break;
				}
				
				case XmlNodeType.EntityReference:
				case XmlNodeType.Entity:
				default:  {
					isCharPoint = false;
					break;
				}
				}
		}
	}
}
}
