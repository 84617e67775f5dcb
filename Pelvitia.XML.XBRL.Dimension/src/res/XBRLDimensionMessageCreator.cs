using Pelvitia.XML.XBRL.Dimension.Mes;

namespace Pelvitia.XML.XBRL.Dimension.res
{
	/// <summary>
	/// The texts of XBRLDimensionDataException, by error name.
	/// </summary>
	internal class XBRLDimensionMessageCreator
	{
		private static readonly XBRLDimensionMsg MSG = new XBRLDimensionMsg();

		public static string createMessage(string name)
		{
			return MSG.getMessage(name);
		}
	}
}
