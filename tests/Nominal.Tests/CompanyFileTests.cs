using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using AccountingProject;
using Xunit;

namespace Nominal.Tests
{
    /// <summary>
    /// A new company file on embedded Firebird, as the start-up wizard makes it: the schema and
    /// seed rows, the default settings, and the chart of accounts shipped in staticAccounts.dat.
    /// Needs Debian's firebird3.0-server-core and libfbclient2, with libfbclient reachable as
    /// libfbembed.so (the library name embedded mode loads).
    /// </summary>
    public class CompanyFileTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "nominal-test-" + Guid.NewGuid().ToString("N") + ".cdf");

        public void Dispose()
        {
            if (globalvars.connection != null) DbAccess.CloseDatabase();
            globalvars.connection = null;
            if (File.Exists(file)) File.Delete(file);
        }

        static List<Account> staticAccounts()
        {
#pragma warning disable SYSLIB0011
            using (FileStream fs = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "staticAccounts.dat")))
                return (List<Account>)new BinaryFormatter().Deserialize(fs);
#pragma warning restore SYSLIB0011
        }

        [Fact]
        public void NewCompanyFileHasTheSchemaDefaultsAndChartOfAccounts()
        {
            Assert.True(DbAccess.CreateDabasefile(file));
            DbAccess.CreateTablesAndData();
            CommonFunctions.SetDefaultValues();
            foreach (Account a in staticAccounts())
                Assert.True(DbAccess.CreateAccount(a));
            globalvars.loadAccountsMap();

            // Every default account named by the settings exists in the shipped chart.
            foreach (string name in new[] { globalvars.tradeDebtors(), globalvars.tradeCreditors(), globalvars.accountGSTPaid(),
                                            globalvars.accountGSTCollected(), globalvars.accountSalaryExpense(), globalvars.accountSuperFund(),
                                            globalvars.accountSuperPayable(), globalvars.accountPAYGPayable(), globalvars.accountChequeAccount(),
                                            Util.setting["cbEFTBatch"], Util.setting["cbCostOfSales"], Util.setting["cbRetainedEarnings"],
                                            Util.setting["cbRetainedEarningsBF"] })
                Assert.NotEqual(-1, globalvars.convertAccountToId(name));

            Assert.Equal(new[] { "7 days", "30 days", "60 days" }, globalvars.getTerms());
            Assert.Contains("GST", globalvars.getTaxCodes());
            Assert.Contains("Cheque Account", globalvars.getAccountCheque());
            Assert.Equal(1, DbAccess.LoadAllAccounts().Count(a => a.parent == -1));

            // Opening a file of an older version upgrades it in place, and again does nothing.
            globalvars.mycompany.FileVersion = "0.9.0.0";
            Upgrades.validateVersionandUpgrade();
            Assert.Equal(typeof(Upgrades).Assembly.GetName().Version.ToString(), DbAccess.LoadKeyValue("FileVersion"));
            Upgrades.validateVersionandUpgrade();
        }

        [Fact]
        public void PaymentsGoToTheRegisterAndExportAsQif()
        {
            Assert.True(DbAccess.CreateDabasefile(file));
            DbAccess.CreateTablesAndData();
            CommonFunctions.SetDefaultValues();
            foreach (Account a in staticAccounts())
                DbAccess.CreateAccount(a);
            globalvars.loadAccountsMap();

            DateTime day = new DateTime(2024, 3, 5);
            Assert.True(Register.addRegisterRecord("Cheque Account", "Payment received", 110m, "Walk-in", globalvars.tradeDebtors(), day, "PAYMENT", "IV00007"));
            Assert.True(Register.addRegisterRecord("Cheque Account", "Payment made", -45.5m, "Supplier", globalvars.tradeCreditors(), day, "PAYMENT", "IV00008"));
            Assert.Equal(Register.firstRegisterId + 2, Register.getRegisterId());

            var entries = DbAccess.LoadRegister("01.01.2024", "31.12.2024", "Cheque Account");
            Assert.Equal(new[] { 110m, 0m }, entries.Select(e => e.deposit));
            Assert.Equal(new[] { 0m, 45.5m }, entries.Select(e => e.withdrawal));

            string qif = Register.toQIF(entries);
            Assert.Equal("!Type:Bank\r\nD03/05/2024\r\nT110.00\r\nNIV00007\r\nPWalk-in\r\nMPayment received\r\nLAccounts Receivable\r\n^\r\n" +
                         "D03/05/2024\r\nT-45.50\r\nNIV00008\r\nPSupplier\r\nMPayment made\r\nLAccounts Payable\r\n^\r\n", qif);

            // Deleting by reference removes the entry and its lines.
            Register.deleteRegisterbyRef("IV00007");
            Assert.Single(DbAccess.LoadRegister("01.01.2024", "31.12.2024", "Cheque Account"));
        }

        [Fact]
        public void TransferRegisterRowsGoWithTheirLedgerEntry()
        {
            Assert.True(DbAccess.CreateDabasefile(file));
            DbAccess.CreateTablesAndData();
            CommonFunctions.SetDefaultValues();
            foreach (Account a in staticAccounts())
                DbAccess.CreateAccount(a);
            globalvars.loadAccountsMap();

            // WinTransfer books its register rows under "TR:" and the ledger id padded to five
            // places; deleting the transfer from the ledger view looks them up by the plain id.
            int id = GLedger.getTransactionId();
            Assert.True(Register.addRegisterRecord("Cheque Account", "Transfer", -20m, "self", "Cheque Account", new DateTime(2024, 3, 5), "PAYMENT", "TR:" + id.ToString().PadLeft(5, '0')));
            Register.deleteRegisterbyRef("TR:" + id);
            Assert.Empty(DbAccess.LoadRegister("01.01.2024", "31.12.2024", "Cheque Account"));
        }

        [Fact]
        public void EmployeeSaveAndAppliedCreditAreUndoneByARollback()
        {
            Assert.True(DbAccess.CreateDabasefile(file));
            DbAccess.CreateTablesAndData();
            new FirebirdSql.Data.FirebirdClient.FbCommand("insert into as_employee (em_id, em_title) values (5, 'Clerk')", globalvars.connection).ExecuteNonQuery();
            new FirebirdSql.Data.FirebirdClient.FbCommand("insert into as_sales (sa_invoiceid, sa_paid) values (7, 0)", globalvars.connection).ExecuteNonQuery();

            // Saving an employee deletes and recreates its row in one transaction, so when the
            // recreation fails the rollback brings the old row back.
            DbAccess.BeginTransaction();
            DbAccess.DeleteEmployee(5);
            // Applying a credit marks invoices paid inside its transaction too.
            Assert.True(DbAccess.UpdateInvoiceSetPaid(50m, "7"));
            DbAccess.RollbackTransaction();
            Assert.Equal("Clerk", new FirebirdSql.Data.FirebirdClient.FbCommand("select em_title from as_employee where em_id=5", globalvars.connection).ExecuteScalar());
            Assert.Equal(0m, new FirebirdSql.Data.FirebirdClient.FbCommand("select sa_paid from as_sales where sa_invoiceid=7", globalvars.connection).ExecuteScalar());
        }
    }
}
