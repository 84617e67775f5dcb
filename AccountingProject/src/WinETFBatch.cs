using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;

namespace AccountingProject
{
    /// <summary>
    /// Makes the ABA (direct entry) file for the bank from the payments waiting in the EFT batch
    /// account: each withdrawal there to a supplier or employee card with bank details becomes a
    /// credit to that card's account, paid from the company account set in the preferences.
    /// </summary>
    public class WinETFBatch : Window
    {
        /// <summary>
        /// One grid row. The grid generates its columns from these properties, so renaming a
        /// property changes its column header.
        /// </summary>
        public class EftPayment
        {
            public bool selected { get; set; }
            public DateTime date { get; set; }
            public string payee { get; set; }
            public string accountName { get; set; }
            public string bsb { get; set; }
            public string accountNumber { get; set; }
            public decimal amount { get; set; }
            public string reference { get; set; }
        }

        readonly ObservableCollection<EftPayment> payments = new ObservableCollection<EftPayment>();
        DataGrid grid;
        DatePicker processDate;

        public WinETFBatch()
        {
            Title = "EFT payment batch";
            Width = 760;
            Height = 460;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DockPanel dock = new DockPanel { Margin = new Thickness(8) };
            StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 6, 0, 0) };
            bar.Children.Add(new Label { Content = "Processing date" });
            processDate = new DatePicker { SelectedDate = DateTime.Today, Width = 130 };
            bar.Children.Add(processDate);
            Button create = new Button { Content = "Create ABA file", Margin = new Thickness(8, 0, 0, 0) };
            create.Click += buttonCreate_Click;
            bar.Children.Add(create);
            bar.Children.Add(new Button { Content = "Close", IsCancel = true, Width = 70, Margin = new Thickness(4, 0, 0, 0) });
            DockPanel.SetDock(bar, Dock.Bottom);
            dock.Children.Add(bar);
            grid = new DataGrid { AutoGenerateColumns = true, CanUserAddRows = false, ItemsSource = payments };
            dock.Children.Add(grid);
            Content = dock;
            globalvars.panelAnimation(this, "EFT Batch", "Create a bank payment file",
                "Payments recorded against the EFT batch account are sent to the bank in one ABA file",
                "None of your accounts are impacted by creating the file",
                "Set the bank, BSB, account and APCA number under Tools->Preferences", false);
        }

        public void InitWin()
        {
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            // The list is cleared first, so calling InitWin again reloads the batch instead of
            // appending to it.
            payments.Clear();
            string batchAccount = Util.setting["cbEFTBatch", Main.Default.cbEFTBatch];
            // Only withdrawals on the batch account are read. The inner join drops entries with no
            // card. Bank details come from the supplier row, or else the employee row; a card that
            // is neither gets empty bank fields and is refused at file creation.
            FbCommand cmd = new FbCommand(@"select r.rg_date, r.rg_withdrawal, r.rg_reference, c.ca_name,
                    coalesce(s.sp_accountname, e.em_accountname) as acname, coalesce(s.sp_bsbnum, e.em_bsbnum) as bsb,
                    coalesce(s.sp_accountnum, e.em_accountnum) as acnum
                from as_register r inner join as_accounts a on a.ac_id=r.rg_accountid
                inner join as_cards c on c.ca_id=r.rg_cardid
                left outer join as_supplier s on s.sp_id=c.ca_id left outer join as_employee e on e.em_id=c.ca_id
                where a.ac_name=@account and r.rg_withdrawal is not null order by r.rg_date", globalvars.connection);
            cmd.Parameters.AddWithValue("@account", batchAccount);
            using (FbDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // Every payment starts selected.
                    payments.Add(new EftPayment
                    {
                        selected = true,
                        date = Convert.ToDateTime(r["rg_date"]),
                        payee = r["ca_name"].ToString(),
                        accountName = r["acname"].ToString(),
                        bsb = r["bsb"].ToString(),
                        accountNumber = r["acnum"].ToString(),
                        amount = Convert.ToDecimal(r["rg_withdrawal"]),
                        reference = r["rg_reference"].ToString(),
                    });
                }
            }
            // An empty batch only shows a message; the window stays open with an empty grid.
            if (payments.Count == 0)
                Message.ShowInfo("There are no payments in the EFT batch account: " + batchAccount);
        }

        void buttonCreate_Click(object sender, RoutedEventArgs e)
        {
            var selected = payments.Where(p => p.selected).ToList();
            if (selected.Count == 0)
            {
                Message.Popup("Please select at least one payment", grid);
                return;
            }
            // The whole file is refused if any selected payment lacks a BSB or account number, and
            // the first such payee is named.
            EftPayment noBank = selected.FirstOrDefault(p => String.IsNullOrEmpty(p.bsb) || String.IsNullOrEmpty(p.accountNumber));
            if (noBank != null)
            {
                Message.Popup("No bank details for " + noBank.payee + ", enter them on the card first", grid);
                return;
            }
            int apca;
            // The APCA number must parse as an integer. The company BSB and account are also
            // required; the bank name is not checked.
            if (!Int32.TryParse(Main.Default.ETFAPCA, out apca) || String.IsNullOrEmpty(Main.Default.ETFBSB) || String.IsNullOrEmpty(Main.Default.ETFAccount))
            {
                Message.ShowInfo("Please set the bank, BSB, account and APCA number under Tools->Preferences");
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog { FileName = "payments", DefaultExt = ".aba", Filter = "ABA file (.aba)|*.aba" };
            if (dlg.ShowDialog() != true) return;

            string company = globalvars.mycompany.companyName ?? "";
            ABACreator aba = new ABACreator();
            // A cleared processing date falls back to today.
            aba.setHeader(Main.Default.ETFBank, company, apca, "PAYMENTS", processDate.SelectedDate ?? DateTime.Today);
            foreach (EftPayment p in selected)
                aba.addRecord(p.bsb, p.accountNumber, (int)Math.Round(p.amount * 100), p.accountName.Length > 0 ? p.accountName : p.payee,
                              p.reference, Main.Default.ETFBSB, Main.Default.ETFAccount, company);
            // An existing file with the chosen name is overwritten.
            File.WriteAllText(dlg.FileName, aba.generateABA());
            Message.ShowInfo("ABA file created: " + dlg.FileName);
        }
    }
}
