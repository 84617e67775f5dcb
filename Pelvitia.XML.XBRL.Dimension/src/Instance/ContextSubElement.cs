using System.Xml;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Instance
{
	/// <summary>The kind of a child element of a segment or scenario.</summary>
	public enum ContextSubElementType
	{
		/// <summary>Content that is not a dimension member.</summary>
		OTHER,
		EXPLICIT_MEMBER,
		TYPED_MEMBER
	}

	/// <summary>
	/// A child element of a segment or scenario.
	/// </summary>
	public interface ContextSubElement
	{
		XmlElement Element { get; }

		ContextSubElementType Type { get; }
	}

	public interface ContextSubElementList
	{
		int size();
		ContextSubElement get(int index);
	}

	/// <summary>
	/// A segment or scenario element that gives a member of a dimension.
	/// </summary>
	public interface DomainMemberElement : ContextSubElement
	{
		ElementDecl DimensionItemDecl { get; }
	}

	/// <summary>An xbrldi:explicitMember element.</summary>
	public interface ExplicitMemberElement : DomainMemberElement
	{
		ElementDecl DomainMemberDecl { get; }
	}

	/// <summary>An xbrldi:typedMember element.</summary>
	public interface TypedMemberElement : DomainMemberElement
	{
	}
}
