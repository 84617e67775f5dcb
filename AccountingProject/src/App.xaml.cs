using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace AccountingProject
{
    /// <summary>
    /// The application: it holds the open company's lists that the windows bind to, and the
    /// caches behind the description auto-complete boxes. One instance runs at a time; the
    /// updater waits on the same named mutex until this instance exits.
    /// </summary>
    public partial class App : Application
    {
        Mutex singleInstance;

        public ObservableCollection<Account> accountListObserv = new ObservableCollection<Account>();
        public ObservableCollection<Cards> cardListObserv = new ObservableCollection<Cards>();
        public ObservableCollection<ItemClass> itemlistObserv = new ObservableCollection<ItemClass>();
        public ObservableCollection<Term> termlistObserv = new ObservableCollection<Term>();
        public ObservableCollection<PayMethod> paymethodslistObserv = new ObservableCollection<PayMethod>();
        public ObservableCollection<LeaveType> LeaveTypesList = new ObservableCollection<LeaveType>();
        public ObservableCollection<LeaveRecord> LeaveRecordList = new ObservableCollection<LeaveRecord>();
        public ObservableCollection<TaxCode> TaxCodesList = new ObservableCollection<TaxCode>();
        public List<PublicHoliday> PublicHolidaysList = new List<PublicHoliday>();

        public List<SaleItem> cacheSaleItems = new List<SaleItem>();
        public List<SaleItem> cachePurchaseItems = new List<SaleItem>();
        public List<RegisterItem> cacheRegisterItems = new List<RegisterItem>();

        /// <summary>Descriptions of earlier sale lines, for the description auto-complete.</summary>
        public List<string> cacheSaleItemsList { get { return cacheSaleItems.Select(i => i.desc).ToList(); } }
        public List<string> cachePurchaseItemsList { get { return cachePurchaseItems.Select(i => i.desc).ToList(); } }

        /// <summary>The cached register line with this note, or null.</summary>
        public RegisterItem getCachedRegisterItem(string note)
        {
            return cacheRegisterItems.FirstOrDefault(i => i.note == note);
        }

        /// <summary>The tax codes by code, for the tax code auto-complete.</summary>
        public List<string> TaxCodes { get { return TaxCodesList.Select(t => t.code).ToList(); } }

        /// <summary>The accounts that take transactions (not folders), as name and group.</summary>
        public List<StrTuple> Accounts
        {
            get { return accountListObserv.Where(a => a.type != "Container").Select(a => new StrTuple(a.name, a.group)).ToList(); }
        }

        public List<StrTuple> ItemList { get { return Items("Item", true); } }
        public List<StrTuple> ItemListPurchase { get { return Items("Item", false); } }
        public List<StrTuple> ServiceList { get { return Items("Service", true); } }
        public List<StrTuple> ServiceListPurchase { get { return Items("Service", false); } }

        /// <summary>Items of one type that are sold (or bought), as name and code.</summary>
        List<StrTuple> Items(string type, bool selling)
        {
            return itemlistObserv.Where(i => i.type == type && (selling ? i.selling : i.buying))
                .Select(i => new StrTuple(i.name, i.code)).ToList();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool createdNew;
            singleInstance = new Mutex(true, "NominalSingleInstanceActive", out createdNew);
            if (!createdNew)
            {
                singleInstance = null;
                Message.ShowInfo("Nominal Accounting is already running");
                Shutdown();
                return;
            }
            // MainWindow runs the start-up wizard (or opens the file named on the command line)
            // from its constructor; it shows itself only if a company file is open.
            MainWindow main = new MainWindow();
            if (globalvars.connection != null)
            {
                main.Show();
                main.splashScreen.Hide();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if (singleInstance != null)
            {
                singleInstance.ReleaseMutex();
                singleInstance.Dispose();
            }
        }
    }
}
