/*
 * Default bundle: each of the six keys maps to identical English text, exposed through the
 * Contents override.
 */
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.mes
{
	public class Res : ResourceBundle
	{
		/// <summary>
		/// Each row holds a key, then its text.
		/// </summary>
		private static string[,] contents = {{"presentation","presentation"},{"calculation","calculation"},{"definition","definition"},{"label","label"},{"reference","reference"},{"footnote","footnote"}};
		protected internal override string[,] Contents
		{
			get
			{
				return contents;
			}
		}
	}
}
