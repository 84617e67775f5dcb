using System.Xml;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRValidationの実装クラスです。
	/// </summary>
	public class LRRValidationImpl : LRRDocumentationTypeDataImpl, LRRValidation, LRRDocumentationTypeData
	{
		/// <summary>
		/// 検証情報と言語から初期化します。
		/// </summary>
		/// <param name="data">検証情報を表す XML 文書の断片。</param>
		/// <param name="lang">言語を表現する値。</param>
		public LRRValidationImpl(XmlDocumentFragment data, string lang) : base(data, lang)
		{
		}
	}
}
