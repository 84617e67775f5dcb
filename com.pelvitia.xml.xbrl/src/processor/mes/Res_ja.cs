/*
 * Japanese bundle with the same six keys, each mapped to Japanese text through the Contents
 * override.
 */
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.mes
{
	public class Res_ja : ResourceBundle
	{
		internal static string[,] contents = {{"presentation","プレゼンテーション"},{"calculation","計算"},{"definition","定義"},{"label","ラベル"},{"reference","リファレンス"},{"footnote","脚注"}};
		protected internal override string[,] Contents
		{
			get
			{
				return contents;
			}
		}
	}
}
