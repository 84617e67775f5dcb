using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;

namespace AccountingProject
{
    /// <summary>
    /// The bank register (as_register and its lines in as_registeritems): register ids, the
    /// entries that payments and transfers add, deleting entries with their ledger postings,
    /// and the QIF export of a bank account.
    /// </summary>
    public static class Register
    {
        /// <summary>Register ids run from 40000.</summary>
        public const int firstRegisterId = 40000;

        static FbCommand command(string sql)
        {
            FbCommand cmd = new FbCommand(sql, globalvars.connection);
            if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
            return cmd;
        }

        public static int getRegisterId()
        {
            if (globalvars.connection == null) return firstRegisterId;
            return DbAccess.GetMaxRegisterId(firstRegisterId - 1) + 1;
        }

        /// <summary>Deletes an entry and its lines (not its ledger postings).</summary>
        public static void deleteRegisterbyId(string id)
        {
            FbCommand cmd = command("delete from as_registeritems where rg_id=@id");
            cmd.Parameters.AddWithValue("@id", Convert.ToInt32(id));
            cmd.ExecuteNonQuery();
            cmd.CommandText = "delete from as_register where rg_id=@id";
            cmd.ExecuteNonQuery();
        }

        /// <summary>Deletes the entries with this reference and their lines.</summary>
        public static void deleteRegisterbyRef(string reference)
        {
            List<int> ids = new List<int>();
            FbCommand cmd = command("select rg_id from as_register where rg_reference=@ref");
            cmd.Parameters.AddWithValue("@ref", reference ?? "");
            using (FbDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    ids.Add(Convert.ToInt32(r[0]));
            foreach (int id in ids)
                deleteRegisterbyId(id.ToString());
        }

        /// <summary>
        /// Adds a register entry for money moved through a bank account: a positive amount is a
        /// deposit, a negative one a withdrawal. Its one line names the other account (for example
        /// trade debtors for a customer payment). The ledger posting is left to the caller.
        /// </summary>
        public static bool addRegisterRecord(string bankAccount, string memo, decimal amount, string card,
                                             string otherAccount, DateTime date, string type, string reference)
        {
            int accountId = globalvars.convertAccountToId(bankAccount);
            if (accountId == -1)
            {
                Message.ShowInfo("Bank account not found: " + bankAccount);
                return false;
            }
            int cardId = globalvars.convertCardToId(card);
            int id = getRegisterId();
            string payee = cardId == -1 ? card : "";
            if (!DbAccess.CreateRegisterTx(id, date.ToString("dd.MM.yyyy"), cardId, accountId, payee, memo, reference,
                    amount >= 0 ? amount.ToString(CultureInfo.InvariantCulture) : "NULL",
                    amount < 0 ? (-amount).ToString(CultureInfo.InvariantCulture) : "NULL", type))
                return false;
            RegisterItem line = new RegisterItem();
            line.note = memo;
            line.account = new StrTuple(otherAccount, null);
            line.amount = Math.Abs(amount);
            line.taxCode = "";
            return DbAccess.CreateRegisterItem(id, line);
        }

        /// <summary>
        /// Deletes a register entry with its ledger postings. A spend or receive entry removes the
        /// "SM"/"RM" posting; a transfer ("TR:" reference) removes both of its entries and its
        /// ledger transaction. Entries made by invoice or purchase payments are removed through
        /// those records instead.
        /// </summary>
        public static bool deleteSelectedRegister(RegisterTx rec)
        {
            string reference = rec.reference ?? "";
            if (reference.StartsWith("IV") || reference.StartsWith("PR:"))
            {
                Message.ShowInfo("This entry belongs to a payment, please delete or change the payment instead");
                return false;
            }
            DbAccess.BeginTransaction();
            try
            {
                if (reference.StartsWith("TR:"))
                {
                    int txId;
                    if (Int32.TryParse(reference.Substring(3), out txId))
                        GLedger.deleteGLedgerById(txId);
                    deleteRegisterbyRef(reference);
                }
                else
                {
                    if (rec.type == RegisterType.Spend)
                        GLedger.deleteGLedgerbyRef("SM" + rec.id);
                    else
                        GLedger.deleteGLedgerbyRef("RM" + rec.id);
                    deleteRegisterbyId(rec.id.ToString());
                }
                DbAccess.EndTransaction();
                CommonFunctions.AddSyncRecord("register", "delete", rec.id, "");
                return true;
            }
            catch (FbException ex)
            {
                DbAccess.RollbackTransaction();
                Message.Show("Error while deleting bank record\n", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the register entries of a bank account to a QIF file (!Type:Bank): date, amount
        /// (negative for withdrawals), reference, payee, memo and the account of each line.
        /// </summary>
        public static void exportQIF()
        {
            List<string> banks = globalvars.getAccountCheque();
            if (banks.Count == 0)
            {
                Message.ShowInfo("There is no bank account to export");
                return;
            }
            WinTextDialog pick = new WinTextDialog(true);
            pick.Title = "Export QIF";
            pick.AnswerText = "File name (without extension)";
            pick.ResponseText = "register";
            pick.comboBoxList.ItemsSource = banks;
            pick.comboBoxList.SelectedIndex = 0;
            if (pick.ShowDialog() != true) return;

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = pick.ResponseText;
            dlg.DefaultExt = ".qif";
            dlg.Filter = "Quicken Interchange Format (.qif)|*.qif";
            if (dlg.ShowDialog() != true) return;

            File.WriteAllText(dlg.FileName, toQIF(DbAccess.LoadRegister("01.01.1900", "31.12.2999", pick.ListText)));
            Message.ShowInfo("Exported to " + dlg.FileName);
        }

        public static string toQIF(IEnumerable<RegisterTx> entries)
        {
            StringBuilder qif = new StringBuilder("!Type:Bank\r\n");
            foreach (RegisterTx tx in entries)
            {
                decimal amount = tx.type == RegisterType.Spend ? -tx.withdrawal : tx.deposit;
                qif.Append("D").Append(tx.dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)).Append("\r\n");
                qif.Append("T").Append(amount.ToString("0.00", CultureInfo.InvariantCulture)).Append("\r\n");
                if (!String.IsNullOrEmpty(tx.reference)) qif.Append("N").Append(tx.reference).Append("\r\n");
                string payee = String.IsNullOrEmpty(tx.card) ? tx.payeeor : tx.card;
                if (!String.IsNullOrEmpty(payee)) qif.Append("P").Append(payee).Append("\r\n");
                if (!String.IsNullOrEmpty(tx.details)) qif.Append("M").Append(tx.details).Append("\r\n");
                List<RegisterItem> lines = DbAccess.LoadRegisterItems(tx.id.ToString());
                if (lines.Count == 1 && lines[0].account != null)
                    qif.Append("L").Append(lines[0].account.str1).Append("\r\n");
                qif.Append("^\r\n");
            }
            return qif.ToString();
        }
    }
}
