using System;
using System.ComponentModel;
using System.Windows;

// TEMPORARY: stands in for the integration classes (issue 15) while Integrations.props is not
// imported (dotnet build -p:SkipIntegrations=true). Nominal.csproj leaves this file out as soon
// as Integrations.props brings the real files in.
namespace AccountingProject
{
    public class WinIBanking : PendingWindow { public WinIBanking(BankName bank) : base("Online banking") { } }
    public class WinImportQIF : PendingWindow { public WinImportQIF() : base("The QIF/OFX import") { } }
    public class WinPayPalSync : PendingWindow { public WinPayPalSync() : base("The PayPal import") { } }
    public class WinEBaySync : PendingWindow { public WinEBaySync() : base("The eBay import") { } }
    public class WinImportShoeboxed : PendingWindow { public WinImportShoeboxed() : base("The Shoeboxed import") { } }
    public class WinImportFreshbooks : PendingWindow { public WinImportFreshbooks() : base("The FreshBooks import") { } }
    public class WinImportHarvest : PendingWindow { public WinImportHarvest() : base("The Harvest import") { } }
    public class WinImportSalesForce : PendingWindow { public WinImportSalesForce() : base("The Salesforce import") { } }
    public class WinImportGoogleContacts : PendingWindow { public WinImportGoogleContacts() : base("The Google contacts import") { } }
    public class WinOutlook1 : PendingWindow { public WinOutlook1() : base("The Outlook contacts import") { } }
}

namespace AccountingProject.Windows
{
    // until issue 15 (online company file: AmazonwebService, Replicate)
    public class WinLoginRegister : AccountingProject.PendingWindow
    {
        public WinLoginRegister(OnlineOperation operation) : base("Nominal online") { }
        public string Filename;
    }
    public class WinLoginRegisterWeb : AccountingProject.PendingWindow { public WinLoginRegisterWeb() : base("Nominal online synchronisation") { } }
}

namespace AccountingProject.Helpers
{
    // until issue 15 (the scheduled Shoeboxed and bank downloads of TaskWorker)
    public static class BackgroundTasks
    {
        public static void MainTaskWorker(object sender, DoWorkEventArgs e) { }
        public static void RemoveNotification() { }
    }
}
