using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// The scenario of a context.
	/// </summary>
	public interface Scenario
	{
		XmlDocumentFragment ScenarioElements {get;set;}
		bool s_equals(Scenario scenario);
	}
}
