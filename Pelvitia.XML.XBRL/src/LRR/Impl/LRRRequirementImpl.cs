using System.Xml;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRRequirementの実装クラスです。
	/// </summary>
	public class LRRRequirementImpl : LRRDocumentationTypeDataImpl, LRRRequirement, LRRDocumentationTypeData
	{
		/// <summary>
		/// 要件情報と言語から初期化します。
		/// </summary>
		/// <param name="data">要件情報を表す XML 文書の断片。</param>
		/// <param name="lang">言語を表現する値。</param>
		public LRRRequirementImpl(XmlDocumentFragment data, string lang) : base(data, lang)
		{
		}
	}
}
