using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.mes
{
	/// <summary>
	/// リソースバンドル実装クラス。
	/// 
	/// Implementation class for the ResourceBundle.
	/// </summary>
	public class Res : ResourceBundle
	{
		/// <summary>
		/// コンテンツ
		/// 
		/// Contents
		/// </summary>
		internal static string[,] contents=new string[,]{
											{"presentation","presentation"},
											{"calculation","calculation"},
											{"definition","definition"},
											{"label","label"},
											{"reference","reference"},
											{"footnote","footnote"},
										};

		/// <summary>
		/// コンテンツを返します。
		/// 
		/// Return Contents.
		/// </summary>
		protected internal override string[,] Contents { get { return contents;} }
	}

	/// <summary>
	/// リソースバンドル実装クラス（日本語）。
	/// 
	/// Implementation class for the ResourceBundle(Japanese version).
	/// </summary>
	public class Res_ja : ResourceBundle
	{
		/// <summary>
		/// コンテンツ
		/// 
		/// Contents
		/// </summary>
		internal static string[,] contents=new string[,]{
											{"presentation","プレゼンテーション"},
											{"calculation","計算"},
											{"definition","定義"},
											{"label","ラベル"},
											{"reference","リファレンス"},
											{"footnote","脚注"},
										};

		/// <summary>
		/// コンテンツを返します。
		/// 
		/// Return Contents.
		/// </summary>
		protected internal override string[,] Contents { get { return contents;} }
	}
}
