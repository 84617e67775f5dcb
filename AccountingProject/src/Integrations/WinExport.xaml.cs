/*
 * A WPF window that exports accounting data to a file in one of three formats chosen from a combo
 * box, limited to the range set in its date-range control. Clicking export opens a save dialog
 * whose extension and filter depend on the chosen format. Data is loaded and written only after
 * the user confirms the dialog. The range starts at the current financial year when the window is
 * built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.IO;

namespace AccountingProject.Integrations
{
	/// <summary>
	/// Interaction logic for WinExport.xaml
	/// </summary>
	public partial class WinExport : Window
	{
		public WinExport()
		{
			this.InitializeComponent();
			// Sets the starting range that the export handler later reads back as dates and as
			// strings.
			this.dateRangeExport.dateRange = "This Fin. Year";
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // If no format is chosen, the click does nothing.
            if (cbExportFormat.SelectedIndex == -1)
                return;

            SaveFileDialog fileDialog = new SaveFileDialog();
            switch (cbExportFormat.SelectedIndex)
            {
                case 0:
                    fileDialog.DefaultExt = "MYE";
                    fileDialog.Filter = "Accountant Office (.mye)|*.mye";

                    if (fileDialog.ShowDialog() == true)
                    {
						MYEHandler m = new MYEHandler();
						// Accounts are copied from the application-wide observable list, and
						// transactions for the selected range are loaded across all ledger types.
						m.Accounts = ((App)Application.Current).accountListObserv.ToList();
						m.Company = globalvars.mycompany;
						m.Transactions = DbAccess.LoadGeneralLedger(this.dateRangeExport.dateFromStr, this.dateRangeExport.dateToStr, LedgerType.All);
						// SaveSettings receives the range as dates, while the ledger above was
						// loaded with the string forms.
						m.SaveSettings(fileDialog.FileName, this.dateRangeExport.dateFrom, this.dateRangeExport.dateTo);
                    }
                    break;
                case 1:
                    fileDialog.DefaultExt = "TXT";
                    fileDialog.Filter = "XPA file (.txt)|*.txt";

                    if (fileDialog.ShowDialog() == true)
                    {
                        QBHandler QBexport = new QBHandler();
                        // Two files are written in the chosen folder, named by prefixing the
                        // chosen file name; for example C:\x\out.txt gives C:\x\accounts.out.txt
                        // and C:\x\journal.out.txt.
                        QBexport.GenerateAccountsFile(System.IO.Path.GetDirectoryName(fileDialog.FileName) + "\\accounts." + System.IO.Path.GetFileName(fileDialog.FileName));
                        QBexport.GenerateJournalFile(System.IO.Path.GetDirectoryName(fileDialog.FileName) + "\\journal." + System.IO.Path.GetFileName(fileDialog.FileName), this.dateRangeExport.dateFrom, this.dateRangeExport.dateTo);
                    }
                    break;
                case 2:
                    fileDialog.DefaultExt = "CSV";
                    fileDialog.Filter = "comma seperated (.csv)|*.csv";
                    if (fileDialog.ShowDialog() == true)
                    {
                        List<GLrecord> csvList = DbAccess.LoadGeneralLedger(this.dateRangeExport.dateFromStr, this.dateRangeExport.dateToStr, LedgerType.All);
                        using (StreamWriter writer = new StreamWriter(fileDialog.FileName))
                        {
                            foreach (GLrecord r in csvList)
                            {
                                // Writes one line per ledger record with the fields in this fixed
                                // order, with no header row and no quoting.
                                writer.WriteLine(r.id + "," + r.account + "," + r.date.ToShortDateString() + "," + r.details + "," + r.credit + "," + r.debit + "," + r.reference + "," + r.source);
                            }
                        }
                    }
                    break;
                default:
                    return;
            }
        }

	}
}
