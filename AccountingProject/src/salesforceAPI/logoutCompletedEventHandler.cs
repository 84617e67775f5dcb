using System.CodeDom.Compiler;
using System.ComponentModel;

namespace AccountingProject.salesforceAPI
{
	[GeneratedCode("System.Web.Services", "4.0.30319.1")]
	public delegate void logoutCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
