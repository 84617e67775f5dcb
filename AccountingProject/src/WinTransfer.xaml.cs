/*
 * A dialog that records a transfer between two cheque accounts as two register entries and one
 * balanced general-ledger transaction. InitWin prepares a new transfer with a fresh transaction id
 * and default accounts. UpdateWin loads an existing pair of ledger records and sets isUpdate. The
 * account combo boxes are only filled by those two methods, so one of them must run before the
 * dialog is used. Saving validates the input, removes the old entries when updating, and writes
 * the new ones under the key "TR:" plus the padded id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinTransfer.xaml
    /// </summary>
    public partial class WinTransfer
    {
        /// <summary>
        /// Set only by UpdateWin; it makes saving delete the old ledger transaction and register
        /// entries before writing the replacements.
        /// </summary>
        private bool isUpdate;
        private readonly ObservableCollection<Payments> records = new ObservableCollection<Payments>();
        public WinTransfer()
        {
            InitializeComponent();
            
            globalvars.panelAnimation(this, "Funds Transfer", "Transfer funds between your accounts. From account is credited \nand To account is debited", "", "", "", true);
        }

        /// <summary>
        /// Expects exactly the two ledger records of one transfer. Example: recs[0] has credit 100
        /// on A and recs[1] has debit 100 on B, so recs[0].debit is 0 and the else branch makes A
        /// the From account, B the To account and 100 the amount.
        /// </summary>
        public void UpdateWin(List<GLrecord> recs)
        {
            if (recs.Count != 2)
            {
                Message.ShowInfo("Updating transfer records must involve two records");
                return;
            }
            isUpdate = true;
            globalvars.loadAccountsMap();

            // The padded text, e.g. 42 as "00042", is reused as the id for deleting and
            // re-inserting, so an edit keeps its transaction id; Convert.ToInt32 reads it back as
            // 42.
            textPaymentId.Text = recs[0].id.ToString().PadLeft(5, '0');

            datePayment.SelectedDate = recs[0].date    ;
            textMemo.Text = recs[0].details;
            textBoxRefe.Text = recs[0].reference;
            string credit;
            string debit;
            if (recs[0].debit > 0)
            {
                debit = recs[0].account;
                credit = recs[1].account;
                textAmount.Text = recs[0].debit.ToString();
            }
            else
            {
                debit = recs[1].account;
                credit = recs[0].account;
                textAmount.Text = recs[0].credit.ToString();
            }
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque(); 
           // IndexOf gives -1 when the account name is not in the list, which leaves the combo
           // unselected and fails validation on save.
           comboBoxAccount.SelectedIndex =  comboBoxAccount.Items.IndexOf(credit);

           comboBoxAccountDeposit.ItemsSource = globalvars.getAccountCheque();
            comboBoxAccountDeposit.SelectedIndex = comboBoxAccountDeposit.Items.IndexOf(debit);
            
        }
        public void InitWin()
        {
            globalvars.loadAccountsMap();
            var tId = GLedger.getTransactionId();
            textPaymentId.Text = tId.ToString().PadLeft(5, '0');
            datePayment.Text = globalvars.lastDate;
            // A new transfer's reference is "TR" plus the padded id, for example "TR00042".
            textBoxRefe.Text = "TR" + tId.ToString().PadLeft(5, '0');
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
            // Both combos start on the default cheque account, so the user has to change one;
            // validation rejects a transfer to the same account.
            comboBoxAccount.SelectedIndex = comboBoxAccount.Items.IndexOf(Util.setting["DefaultCheque"]);
            comboBoxAccountDeposit.ItemsSource = globalvars.getAccountCheque();
            comboBoxAccountDeposit.SelectedIndex = comboBoxAccountDeposit.Items.IndexOf(Util.setting["DefaultCheque"]);

        }
        /// <summary>
        /// Checks run in order, and the first failure shows a popup on the offending control and
        /// returns false.
        /// </summary>
        private bool validateTransferRecord()
        {
            if (!datePayment.SelectedDate.HasValue)
            {
                Message.Popup("Please select a valid date", datePayment);
                return false;
            }

            if (comboBoxAccount.Text == comboBoxAccountDeposit.Text)
            {
                Message.Popup("Cant transfer funds to the same account", comboBoxAccountDeposit);
                return false;
            }
            if (!globalvars.isValidAmount(textAmount.Text))
            {
                Message.Popup("Please enter a valid amount", textAmount);
                textAmount.SelectAll();
                return false;
            }
            // Amounts above Int32.MaxValue are rejected.
            if (Convert.ToDecimal(textAmount.Text) > Int32.MaxValue)
            {
                Message.Popup("Please enter a valid (smaller) amount", textAmount);
                textAmount.SelectAll();
                return false;
            }
           

            if (comboBoxAccount.SelectedIndex == -1)
            {
                Message.Popup("Please select a valid account", comboBoxAccount);
                return false;
            }
            // Zero and negative amounts are rejected.
            if ((textAmount.Text.Length == 0) || Convert.ToSingle(textAmount.Text) <= 0)
            {
                Message.Popup("Please enter a valid (positive) amount to transfer", textAmount);
                return false;
            }

            // convertAccountToId returns -1 for a name that has no known account.
            var acctId = globalvars.convertAccountToId(comboBoxAccount.Text);
            if (acctId == -1)
            {
                Message.Popup("Please select a valid withdrawal account", comboBoxAccount);
                return false;
            }

            if (comboBoxAccountDeposit.SelectedIndex == -1)
            {
                Message.Popup("Please select a valid deposit account", comboBoxAccountDeposit);
                return false;
            }

            acctId = globalvars.convertAccountToId(comboBoxAccountDeposit.Text);
            if (acctId == -1)
            {
                Message.Popup("Please select a valid deposit account", comboBoxAccountDeposit);
                return false;
            }
           


            return true;
        }

        private void button1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!validateTransferRecord())
                return;

            try
            {

                if (isUpdate)
                {
                    // When updating, the old ledger transaction and its "TR:" register rows are
                    // removed first, so the save replaces the transfer instead of adding a second
                    // one.
                    GLedger.deleteGLedgerById(Convert.ToInt32(textPaymentId.Text));
                    Register.deleteRegisterbyRef("TR:" + textPaymentId.Text);
                }




                var amt = Convert.ToDecimal(textAmount.Text);

                // The withdrawal is written as a negative amount on the From account, with the To
                // account as its counterpart.
                Register.addRegisterRecord(comboBoxAccount.Text,
                                           textMemo.Text,
                                           -amt,
                                           "self", comboBoxAccountDeposit.Text,
                                           datePayment.SelectedDate.Value,
                                           "PAYMENT", "TR:" + textPaymentId.Text)
                    ;

                Register.addRegisterRecord(comboBoxAccountDeposit.Text,
                                    textMemo.Text,
                                    amt,
                                    "self", comboBoxAccount.Text,
                                    datePayment.SelectedDate.Value,
                                    "PAYMENT", "TR:" + textPaymentId.Text)
                    ;

                // The From account is credited and the To account debited by the same amount, so
                // the transaction balances.
                var recs = new List<GLrecord>
                               {
                                   new GLrecord
                                       {
                                           account = comboBoxAccount.Text,
                                           debit = 0,
                                           credit = amt
                                       },
                                    new GLrecord
                                       {
                                           account = comboBoxAccountDeposit.Text,
                                           debit =  amt ,
                                           credit = 0

                                       },
                               };
                // When the ledger insert returns false, the dialog stays open without setting
                // DialogResult.
                if (!GLedger.insertLedgerRecord("PAYMENT", recs, datePayment.SelectedDate.Value, textPaymentId.Text,
                                          textMemo.Text, textBoxRefe.Text, "TR"))
                    return;

            }
            catch (FbException exc)
            {

                Message.Show("Error while executing transfer\n", exc.Message);
                return;
            }
            // The date is remembered so the next InitWin starts with it.
            globalvars.lastDate = datePayment.Text;
            DialogResult = true;
            Close();
        }

        private void button2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes without setting DialogResult to true, so the caller does not treat the
            // transfer as saved.
            Close();
        }
    }
}
