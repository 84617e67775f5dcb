/*
 * Shows the app's shared account list as a tree and, when an account is picked, the debit and
 * credit totals for it over the dates in the date range control. The loaded handler copies the
 * common date range, then takes the first account whose parent is -1 as the root and builds its
 * subtree by recursion. Either button stores the matching total text in result and closes with
 * DialogResult true, so the caller reads result after ShowDialog.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinMiniReport.xaml
    /// </summary>
    public partial class WinMiniReport : Window
    {
        /// <summary>
        /// Holds the chosen total as text; it stays empty unless the debit or credit button was
        /// clicked.
        /// </summary>
        public string result = "";

        public WinMiniReport()
        {
            InitializeComponent();
        }

        // -------------------------------------------- Functions --------------------------------------------
        private void loadAccountTree()
        {
            accountsTree.Items.Clear();
            int i = 0;
            int parentId = 0;
            // ---------------- add parent element of tree --------------------
            TreeViewItem parent = new TreeViewItem();
            Account acc;
            for (i = 0; i < ((App)Application.Current).accountListObserv.Count; i++)
            {
                try  // prevents a crash when account is removed 
                {
                    acc = ((App)Application.Current).accountListObserv.ElementAt(i);
                }
                catch (Exception )
                {
                    continue;
                }
                if (acc.parent == -1)  // This is the parent element
                {
                    
                    parent = new TreeViewItem();
                    parent.Header = acc.name;
                    parent.Tag = acc;
                    accountsTree.Items.Add(parent);
                    parentId = acc.id;
                    // Only the first root found is used; any later account with parent -1 is
                    // ignored.
                    break;
                }
            }
            // ------------------- add the tree children ---------------------
            addChildrensOf(parentId, parent);
        }

        // ---------------------------
        private void addChildrensOf(int parentId, Object parent)
        {
            for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; i++)
            {
                Account acc;
                try  // prevents a crash when account is removed 
                {
                    acc = ((App)Application.Current).accountListObserv.ElementAt(i);
                }
                catch (Exception)
                {
                    continue;
                }

                if (acc.parent == parentId)
                {
                    TreeViewItem child = new TreeViewItem();
                    child.Header = acc.name;
                    child.Tag = acc;
                    ((TreeViewItem)parent).Items.Add(child);
                    // Each child's own children are added under its item before the loop moves on,
                    // so recursion depth follows the account hierarchy.
                    addChildrensOf(acc.id, child);
                }
                
            }
        }
        //----------------------------------------------- Events ----------------------------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The debit/credit lookup later reads the control's from and to strings at selection
            // time, so it starts from this shared range.
            this.dateRangeReport.dateRange = globalvars.commonDateRange;
            loadAccountTree();
        }

        // ------------------------------
        private void accountsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // SelectedItem can be null, for example when nothing is selected or the tree was
            // cleared.
            if (this.accountsTree.SelectedItem == null) return;

            Account curAcc = (Account)((TreeViewItem)this.accountsTree.SelectedItem).Tag;
            Tuple<decimal, decimal> debitCredit =
                DbAccess.GetDebitCreditForAccount(this.dateRangeReport.dateFromStr, this.dateRangeReport.dateToStr, curAcc.id);
            // Item1 is shown as the debit and Item2 as the credit, formatted with the default
            // decimal ToString.
            this.textBoxDebit.Text = debitCredit.Item1.ToString();
            this.textBoxCredit.Text = debitCredit.Item2.ToString();
        }

        //-------------------------
        private void btnCredit_Click(object sender, RoutedEventArgs e)
        {
            this.result = this.textBoxCredit.Text;
            this.DialogResult = true;  // This close also the window
            this.Close();
        }

        // ---------------------------
        private void btnDebit_Click(object sender, RoutedEventArgs e)
        {
            this.result = this.textBoxDebit.Text;
            this.DialogResult = true;  // This close also the window
            this.Close();
        }

        
    }
}
