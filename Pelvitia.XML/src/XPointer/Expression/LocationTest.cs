namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// The node test of a location step.
	/// </summary>
	internal interface LocationTest
	{
		const short LTEST_KIND_NODETYPE = 1;
		const short LTEST_KIND_NSPREFIX = 2;
		const short LTEST_KIND_EXPNAME = 3;
		const short LTEST_KIND_ASTERISK = 4;

		/// <summary>Whether the location passes the test.</summary>
		bool equals(Location.Location testLocation);
	}
}
