using System.CodeDom.Compiler;

namespace AccountingProject.salesforceAPI
{
	[GeneratedCode("System.Web.Services", "4.0.30319.1")]
	public delegate void describeSObjectsCompletedEventHandler(object sender, describeSObjectsCompletedEventArgs e);
}
