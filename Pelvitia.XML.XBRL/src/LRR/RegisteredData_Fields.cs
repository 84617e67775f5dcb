using System.Runtime.InteropServices;
using Impl = Pelvitia.XML.XBRL.LRR.Impl;

namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// 登録ロールと登録アークロールの状態値です。
	/// </summary>
	[GuidAttribute("7E701D6C-E705-4075-B218-CB0E9B0651E1")]
	public struct RegisteredData_Fields
	{
		/// <summary>
		/// ロール型 LRR_ROLE_TYPE_ROLE
		/// </summary>
		public static readonly short LRR_ROLE_TYPE_ROLE = 0;
		/// <summary>
		/// アーク役割型 LRR_ROLE_TYPE_ARCROLE
		/// </summary>
		public static readonly short LRR_ROLE_TYPE_ARCROLE = 1;

		/// <summary>
		/// 仕様案が承認された時点を表現するコード定数です。
		/// REC 状態は、新たなコンテンツの確定であり、勧告案に対し規定の賛意を得た状態で、仕様としてのステータスは確定です。
		/// </summary>
		public static readonly short LRR_STATUS_REC = 0;
		/// <summary>
		/// コンテンツの候補について最終の審査を行うために、仕様案が公開された時点を表現するコード定数です。
		/// CR状態は、提案された勧告の候補 (CR) であり、仕様としてのステータスは未確定です。
		/// </summary>
		public static readonly short LRR_STATUS_CR = 1;
		/// <summary>
		/// 新規コンテンツが仕様の最終確認のために提出された時点を表現するコード定数です。
		/// PWD状態は、作業草案であり、仕様としてのステータスは未確定です。
		/// </summary>
		public static readonly short LRR_STATUS_PWD = 2;
		// Dummy. (IWD状態は、XBRL2.1では未登録です。)
		public static readonly short LRR_STATUS_IWD = 3;
		/// <summary>
		/// 未登録であることを示すコード定数です。
		/// NIE状態は、XBRLが規定するステータスではありません。
		/// </summary>
		public static readonly short LRR_STATUS_NIE = 4;
	}
}
