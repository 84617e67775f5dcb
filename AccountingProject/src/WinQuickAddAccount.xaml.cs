/*
 * Dialog for adding a detail account under a chosen container account. When the window loads, it
 * turns the application object's account list into a tree: the first account whose parent is -1
 * becomes the root, and lower levels are attached by recursive lookups on parent id. The button
 * handler checks the selected node, the name and the balance. It then saves the new account
 * through DbAccess and appends it to the shared observable list. After a true DialogResult, the
 * caller can read accountGroup.
 */
namespace AccountingProject
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for WinQuickAddAccount.xaml
    /// </summary>
    public partial class WinQuickAddAccount : Window
    {
        /// <summary>
        /// Set only when an account is added, to the group taken from the parent container; it
        /// stays null if the dialog is cancelled or a check fails.
        /// </summary>
        public string accountGroup;

        public WinQuickAddAccount()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The loop stops at the first account with parent -1, so
        /// only that one is shown as a root. If no account has parent -1, parentId stays 0 and the
        /// children go onto an item that is never added to the tree, so the tree stays empty.
        /// </summary>
        private void loadAccountTree()
        {
            this.accountsTree.Items.Clear();

            int w = 0;
            var parentId = 0;
            System.Windows.Controls.TreeViewItem treeViewItem = new TreeViewItem();
            Account accountTemp = new Account();
            for (w = 0; w < ((App)System.Windows.Application.Current).accountListObserv.Count; w++)
            {
                // An entry that throws when read is skipped, and the scan goes on with the next
                // one.
                try
                {
                    accountTemp = ((App)System.Windows.Application.Current).accountListObserv.ElementAt(w);
                }
                catch (Exception ex)
                {
                    continue;
                }

                if (accountTemp.parent == -1)
                {
                    treeViewItem = new TreeViewItem();
                    treeViewItem.Header = accountTemp.name;
                    treeViewItem.Tag = accountTemp;
                    this.accountsTree.Items.Add(treeViewItem);
                    parentId = accountTemp.id;
                    break;
                }
            }
            this.addChildrensOf(parentId, treeViewItem);
        }

        /// <summary>
        /// Depth-first: each call scans the whole list for accounts whose parent equals parentId.
        /// It adds each one as a child item holding the Account in Tag, then recurses on that
        /// account's id. Siblings appear in list order. Example: root 1 with account 5 (parent 1)
        /// and account 9 (parent 5) gives the tree 1 &gt; 5 &gt; 9.
        /// </summary>
        private void addChildrensOf(int parentId, Object parent)
        {
            Int32 w;
            for (w = 0; w < ((App)System.Windows.Application.Current).accountListObserv.Count; w++)
            {
                Account accountTemp;
                try
                {
                    accountTemp = ((App)System.Windows.Application.Current).accountListObserv.ElementAt(w);
                }
                catch (Exception ex)
                {
                    continue;
                }
                if (accountTemp.parent == parentId)
                {
                    System.Windows.Controls.TreeViewItem child = new TreeViewItem();
                    child.Header = accountTemp.name;
                    child.Tag = accountTemp;
                    ((System.Windows.Controls.TreeViewItem)parent).Items.Add(child);
                    this.addChildrensOf(accountTemp.id, child);
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.loadAccountTree();
        }

        /// <summary>
        /// The checks run in this order: selection, container type, name length, name uniqueness,
        /// balance. Each failure shows a popup next to the control at fault and returns without
        /// saving anything.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (this.accountsTree.SelectedItem == null)
            {
                Message.Popup("Please select a container account to create the new account in", this.accountsTree);
                return;
            }
            Account parentAccount = (Account)((TreeViewItem)this.accountsTree.SelectedItem).Tag;
            if (parentAccount.type != "Container" )
            {
                Message.Popup("Please select a container account to create the new account in", this.accountsTree);
                return;
            }
            if (this.textboxAccount.Text.Length == 0)
            {
                this.textboxAccount.Text = "";
                Message.Popup("Account name cannot be empty", this.textboxAccount);
                return;
            }
            // A 300-character name is cut to its first 250 characters and the click is rejected,
            // so the user must click again to accept the shortened name.
            if (this.textboxAccount.Text.Length > 250)
            {
                this.textboxAccount.Text = this.textboxAccount.Text.Substring(0, 250);
                Message.Popup("Account name too long", this.textboxAccount);
                return;
            }
            // Uniqueness is checked against the keys of globalvars.accounts; on a clash the name
            // is cleared and its box turned red.
            if (globalvars.accounts.ContainsKey(this.textboxAccount.Text))
            {
                Message.Popup("Account name already exists: " + this.textboxAccount.Text + " please select another name", this.textboxAccount);
                this.textboxAccount.Text = "";
                this.textboxAccount.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            decimal result = 0m;
            // TryParse uses the current culture. The parsed value is the stored balance.
            if (!decimal.TryParse(this.textboxBalance.Text, out result))
            {
                this.textboxBalance.Text = "";
                Message.Popup("Account balance is not valid", this.textboxBalance);
                return;
            }

            Account account = new Account();

            // The new account is always a Detail child of the selected container. It takes its id
            // from globalvars.getNewAccountId, called with the parent, and its group from the
            // parent.
            account.id = globalvars.getNewAccountId(parentAccount);
            account.parent = parentAccount.id;
            account.type = "Detail";
            account.balance = result;
            account.name = this.textboxAccount.Text;
            account.group = parentAccount.group;
            this.accountGroup = parentAccount.group;

            // The account is saved through DbAccess before it is added to the shared list. That
            // list is what loadAccountTree reads, so the next time this dialog loads, it shows the
            // new account.
            DbAccess.CreateAccount(account);
            ((App)System.Windows.Application.Current).accountListObserv.Add(account);
            // A true DialogResult tells the caller the account was added and accountGroup has been
            // set.
            this.DialogResult = true;
            this.Close();
        }

    }
}
