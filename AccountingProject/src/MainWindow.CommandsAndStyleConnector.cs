using AccountingProject.Hyperbolic.Model;
using AccountingProject.Hyperbolic.ViewModel;
using AccountingProject.Hyperbolic.Vectors;
using AccountingProject.Windows;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Controls.Ribbon;
using SeriousBit.Licensing;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO.Packaging;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Serialization;
using Trackerbird.Tracker;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;
using Xceed.Wpf.DataGrid.Views;

namespace AccountingProject
{
	public partial class MainWindow : RibbonWindow, IStyleConnector
	{
		public static System.Windows.Input.RoutedCommand NewInvoice = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewPayment = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewApplyCredit = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewPaySupplier = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewGeneralLedger = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewOrder = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewSpend = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewReceive = new RoutedCommand();
		public static System.Windows.Input.RoutedCommand NewBasWizard = new RoutedCommand();

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "Unnecessary for this private, special-purpose code.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The XamlParser is required to pass in the correct values for the arguments.")]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 249:
				((Button)target).Click += this.dataGridCards_AddressClick;
				return;
			case 250:
				((Button)target).Click += this.buttonEmployee_Click;
				return;
			case 251:
				((Button)target).Click += this.buttonSupplier_Click;
				return;
			default:
				return;
			}
		}
	}
}
