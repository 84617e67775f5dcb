/*
 * Builds and opens the program's grid reports. Each public static method creates one
 * ReportSimpleSQLX, or a WinMasterDetail for payroll, and sets its repKey and Title. Most methods
 * also set the SQL text and the date-range switch, then display the window. The scheduled flag
 * goes to the constructor and also picks the display call: ShowDialog when it is true, Show
 * otherwise. Queries keep the tokens #STARTDT#, #ENDDT# and, in the tag reports, ##..._TAGS## in
 * their text; nothing in this class substitutes them. The methods share no state, and sqlText is
 * the one helper, used to escape names placed inside SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AccountingProject.Reports;

namespace AccountingProject
{
    /// <summary>
    /// Static and without fields, so every call builds a fresh report window and the methods can be
    /// called in any order or repeatedly.
    /// </summary>
    public static class ReportsClass
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal: O'Brien
        /// becomes O''Brien and still reads as one literal. A null input returns null, and C#
        /// string concatenation treats null as empty, so the literal it is pasted into becomes ''.
        /// </summary>
        private static string sqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region Analysis
        /// <summary>
        /// Monthly bank totals taken from AS_REGISTER within the chosen range, one row per month
        /// that has at least one register entry.
        /// </summary>
        public static void repCashflow(bool scheduled = false)
        {

            // The same scheduled flag is handed to the constructor and also decides between
            // ShowDialog and Show at the end of the method.
            ReportSimpleSQLX reportCashflow = new ReportSimpleSQLX(scheduled);
            // Every method sets a distinct repKey string, and in each one it equals the method's
            // own name.
            reportCashflow.repKey = "repCashflow";
            reportCashflow.Title = "Cash flow";
            // The query below holds the #STARTDT# and #ENDDT# tokens, so the date-range switch is
            // turned on here.
            reportCashflow.useDateRange = true;
            // The month column is built from the text '1.' plus the month and year of RG_DATE,
            // then cast to a date, so every day of a month falls on one grouping key. For example,
            // a row on 17 March 2024 gives the text '1.3.2024'. "group by 1 order by 1" refers to
            // that first column, so it must stay first. coalesce turns a missing sum into 0, so
            // Difference is never null.
            reportCashflow.SQLquery = @" select
                    ( cast( '1.'||extract(month from RG_DATE) ||'.'|| extract(year from RG_DATE) as Date)   )  as ""Month"",
                    cast( coalesce (sum(RG_DEPOSIT),0) as decimal(17, 2))     ""Banking Deposits"",
                    cast( coalesce (sum(RG_WITHDRAWAL),0) as decimal(17, 2))     ""Banking Withdrawals"",
                    cast( coalesce (sum(RG_DEPOSIT),0)-coalesce(sum(RG_WITHDRAWAL),0) as decimal(17, 2))  ""Difference""
                    from AS_REGISTER r
                        where RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'
                    group by 1 order by 1 ";

            // ShowDialog blocks the caller until the window closes, so a scheduled run waits for
            // this report before moving on; Show returns at once and leaves the window open next
            // to any others.
            if (scheduled)
            {
                reportCashflow.ShowDialog();

            }
            else
            {
                reportCashflow.Show();
            }
        }
        #endregion


        #region Accounts list
        /// <summary>
        /// Lists every account except the row whose AC_ID is 1, with no date filter; useDateRange
        /// is not set in this method.
        /// </summary>
        public static void repAccountsList(bool scheduled = false)
        {
            ReportSimpleSQLX repAccounts = new ReportSimpleSQLX(scheduled);
            repAccounts.repKey = "repAccountsList";
            repAccounts.Title = "Account List";
            // The query is joined from several verbatim pieces, and each piece ends with a space
            // so that the column list and the from clause do not run together.
            repAccounts.SQLquery = @" select AC_ID as ""Account Id"", " +
               @" AC_NAME as ""Account Name"", " +
               @" AC_TYPE as ""Account Type"", " +
               @" AC_GROUP as ""Account Group"", " +
               @" AC_BALANCE as ""Account Balance"" " +
               " from as_Accounts where AC_ID!=1 ";
            // Same display choice as every method here: block on a modal window when scheduled,
            // otherwise open a modeless one.
            if (scheduled)
            {
                repAccounts.ShowDialog();

            }
            else
            {
                repAccounts.Show();
            }
        }
        #endregion


        #region Staff and returns report
    /// <summary>
    /// One row per employee, matched to the card with the same id through EM_ID = CA_ID.
    /// </summary>
    public static void repStaffReport(bool scheduled = false)
	    {
            // No useDateRange is set and the query has no date tokens, so the list is the same
            // whatever range is chosen.
            ReportSimpleSQLX repStaff = new ReportSimpleSQLX(scheduled);
            repStaff.repKey = "repStaffReport";
            repStaff.Title = "Staff List";

            // Coded integer columns are turned into text by CASE expressions that have no ELSE
            // branch, so a code outside the listed values, such as EM_GENDER 3, shows as null.
            // Manager is a scalar subquery on AS_CARDS, giving null when EM_MANAGERID matches no
            // card. The left outer join keeps employees with no location, whose location columns
            // come back null. An employee with two locations appears on two rows.
            repStaff.SQLquery = @"SELECT CA_NAME as ""Name"",
LO_NAME as ""Location"",
LO_ADDRESS as ""Address"",
  LO_CITY as ""City"",
LO_STATE as ""State"",
LO_POSTCODE as ""Postcode"",
LO_COUNTRY as ""Country"",
  
  EM_ID  as ""Id"",
  case when EM_MARTIALSTATUS=0 then 'None' 
        when EM_MARTIALSTATUS=1 then 'Married'
        when EM_MARTIALSTATUS=2 then 'Single' 
        when EM_MARTIALSTATUS=3 then 'Divorced' end as ""Martial Status"",
  
  EM_DOB  as ""Date of birth"",
    case when EM_GENDER=0 then 'N/A' 
        when EM_GENDER=1 then 'Male'
        when EM_GENDER=2 then 'Female'  end as ""Gender"",
  
  EM_HIREDATE  as ""Hire Date"",
  EM_FIREDATE  as ""Leave Date"",
    case when EM_EMPLOYMENT=0 then 'None' 
        when EM_EMPLOYMENT=1 then 'Full Time'
        when EM_EMPLOYMENT=2 then 'Part Time' 
        when EM_EMPLOYMENT=3 then 'Casual'
         when EM_EMPLOYMENT=4 then 'Temporary' end  as ""Employment"",
  
  EM_TITLE  as ""Title"",
EM_DEPARTMENT as ""Department"",
(select CA_NAME from AS_CARDS where CA_ID=E.EM_MANAGERID)  as ""Manager"",
    case when EM_WAGETYPE=0 then 'None' 
        when EM_WAGETYPE=1 then 'Yearly'
        when EM_WAGETYPE=2 then 'Weekly' 
        when EM_WAGETYPE=3 then 'Daily'
        when EM_WAGETYPE=4 then 'Hourly' end  as ""Wage Type"",
  EM_WAGEFIGURE  as ""Wage"",
  EM_PAYFREQUENCY  as ""Frequency"",                         
  EM_BANKNAME  as ""Bank"",
  EM_ACCOUNTNAME  as ""Account Name"",
  EM_ACCOUNTNUM  as ""Account Number"",
  EM_BSBNUM  as ""BSB"",
  EM_WAGESACCOUNTID  as ""Account Id"", 
    case when EM_TAXSCALE=0 then 'None' 
        when EM_TAXSCALE=1 then 'No TFT'
        when EM_TAXSCALE=2 then 'TFT With Loading' 
        when EM_TAXSCALE=3 then 'Foriegn'
        when EM_TAXSCALE=4 then 'No TFN'
        when EM_TAXSCALE=5 then 'Full Medicare'
        when EM_TAXSCALE=6 then 'Half Medicare'
        when EM_TAXSCALE=7 then 'TFT NoLoading'
        when  EM_TAXSCALE=8 then 'No TFN None Resident' 
  end as ""Tax Scale"",   
  EM_TAXHELP  as ""HELP"",
  EM_TAXSFSS  as ""SFSS"",
  EM_TAXCDEP  as ""CDEP"",
  EM_TFN  as ""TFN"",
  EM_SUPERRATE  as ""Super Rate"",
  EM_FUNDNAME  as ""Fund Name"",
  EM_FUNDNUMBER  as ""Fund Number""
  


FROM AS_EMPLOYEE E 
INNER JOIN AS_CARDS C ON (E.EM_ID = C.CA_ID)
LEFT OUTER JOIN AS_LOCATIONS L ON (L.CA_ID=C.CA_ID)
";

            if (scheduled)
            {
                repStaff.ShowDialog();

            }
            else
            {
                repStaff.Show();
            }
               
        }
        #endregion

        
        #region advanced filters

        /// <summary>
        /// Opens the account transactions report with a range and account chosen by the caller. No
        /// SQL text is assigned here. Arguments left at their defaults (empty daterng, null from
        /// and to) leave those report settings as the constructor set them.
        /// </summary>
        public static void repAccountTrnasactions(bool scheduled = false , int AccountId=0,DateTime? from=null,DateTime? to=null, string daterng="")
        {
            ReportSimpleSQLX repAccountTran = new ReportSimpleSQLX(scheduled);
            repAccountTran.repKey = "repAccountTrnasactions";
            repAccountTran.useDateRange = true;
            // The named range is written before the explicit dates, so when a caller passes both,
            // dateFrom and dateTo are assigned after dateRange.
            if (daterng != "")
                repAccountTran.dateRangeReport.dateRange = daterng;
            // Each null check keeps a missing bound from being written; the cast only unwraps the
            // nullable value once it is known to be present.
            if (from != null) repAccountTran.dateRangeReport.dateFrom = (DateTime)from;
            if (to != null) repAccountTran.dateRangeReport.dateTo = (DateTime)to;

            // AccountId is added even at its default of 0, so each call puts exactly one entry
            // into accountId.
            repAccountTran.accountId.Add(AccountId); 
            repAccountTran.Title = "Account Transactions Report";


            // Blocking when scheduled lets a caller that passes preset dates wait for this one
            // report to close before it continues.
            if (scheduled)
            {
                repAccountTran.ShowDialog();

            }
            else
            {
                repAccountTran.Show();
            }

        }
        #endregion

        #region GL Reports
        /// <summary>
        /// Sets only the key, title and date switch; no SQLquery is assigned in this method.
        /// </summary>
        public static void repGLsummary(bool scheduled = false)
        {

            ReportSimpleSQLX reportGLsummary = new ReportSimpleSQLX(scheduled);
            reportGLsummary.repKey = "repGLsummary";
            reportGLsummary.useDateRange = true;

            reportGLsummary.Title = "General Ledger Summary";
       

            if (scheduled)
            {
                reportGLsummary.ShowDialog();
            }
            else
            {
                reportGLsummary.Show();
            }
        }

        /// <summary>
        /// Takes the same parameters as repAccountTrnasactions and handles them the same way. Here
        /// the range and account are set first, and the key, date switch and title after them.
        /// </summary>
        public static void repGLdetail(bool scheduled = false , int AccountId=0,DateTime? from = null,DateTime? to=null,string daterng="")
        {
            ReportSimpleSQLX reportGLdetail = new ReportSimpleSQLX(scheduled);

            // As in repAccountTrnasactions, an empty daterng skips the named range, and the
            // explicit dates follow it.
            if (daterng != "")
                reportGLdetail.dateRangeReport.dateRange = daterng;
            if (from != null) reportGLdetail.dateRangeReport.dateFrom = (DateTime)from;
            if (to != null) reportGLdetail.dateRangeReport.dateTo = (DateTime)to;

            // The default AccountId of 0 is still added, so accountId always gains one entry.
            reportGLdetail.accountId.Add(AccountId); 
            reportGLdetail.repKey = "repGLdetail";
            reportGLdetail.useDateRange = true;
            reportGLdetail.Title = "General Ledger Detail Report";

            if (scheduled)
            {
                reportGLdetail.ShowDialog();
            }
            else
            {
                reportGLdetail.Show();
            }
        }
        #endregion

        #region Balance Sheet report

        /// <summary>
        /// Per-account debit and credit totals for the chosen range. Year-to-date totals alongside
        /// run from the most recent 1 July up to the range end.
        /// </summary>
        public static void repTrialBalance(bool scheduled = false)
        {

            ReportSimpleSQLX reportTrialBalance = new ReportSimpleSQLX(scheduled);

            //year to date from the last 1st July
            reportTrialBalance.repKey = "repTrialBalance";
            reportTrialBalance.Title = "Trial Balance";
            // The range subqueries and the outer filter use the #STARTDT#/#ENDDT# tokens; only the
            // YTD start is fixed in C# below.
            reportTrialBalance.useDateRange = true;
            DateTime ytdStart;
            // Picks the 1 July that opens the current year-to-date. In August the month is 8,
            // which is at least 7, so ytdStart is 1 July of this year. In March the month is 3, so
            // ytdStart is 1 July of the previous year.
            if (DateTime.Today.Month>= 7)
                ytdStart = new DateTime(DateTime.Now.Year, 7, 1);
            else
                ytdStart = new DateTime(DateTime.Now.Year-1, 7, 1);
            
            // The YTD subqueries embed ytdStart as day-first dotted text (dd.MM.yyyy, where '.' is
            // a literal character in .NET custom formats); the range columns use the tokens. The
            // outer join to as_ledger, filtered by the range, means only accounts with at least
            // one ledger row in the range appear. Grouping by id and name folds those rows into
            // one per account. A sum over no rows is null, so an empty column shows blank, not 0.
            reportTrialBalance.SQLquery = @"select a.ac_id as ""Account_Id"", 
 ac_name as ""Account_Name"", 
 (select sum(tx_debit) from as_ledger 
 where a.ac_id=ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#')  as ""Debit"", 
 (select sum(tx_credit) from as_ledger    
 where a.ac_id=ac_id and tx_date>='#STARTDT#'  and tx_date<='#ENDDT#') as ""Credit"", 
 (select sum(tx_debit) from as_ledger 
 where a.ac_id=ac_id and tx_date>='" + ytdStart.ToString("dd.MM.yyyy")+"' and tx_date<='#ENDDT#')  as \"YTD Debit\", "+
 @" (select sum(tx_credit) from as_ledger     
 where a.ac_id=ac_id and tx_date>='" + ytdStart.ToString("dd.MM.yyyy")+"'  and tx_date<='#ENDDT#') as \"YTD Credit\" " +
 @" from AS_accounts a, as_ledger l 
 where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#'  group by a.ac_id,ac_name ";

            if (scheduled)
            {
                reportTrialBalance.ShowDialog();

            }
            else
            {
                reportTrialBalance.Show();
            }

        }
        /// <summary>
        /// The only method here that sets useDateRange to false explicitly; no SQL text is
        /// assigned.
        /// </summary>
        public static void repBalanceSheet(bool scheduled = false)
        {

            ReportSimpleSQLX reportBalanceSheet = new ReportSimpleSQLX(scheduled);
            reportBalanceSheet.repKey = "repBalanceSheet"; 
            reportBalanceSheet.useDateRange = false;
            reportBalanceSheet.Title = "Balance Sheet";
           
            if (scheduled)
            {
                reportBalanceSheet.ShowDialog();

            }
            else
            {
                reportBalanceSheet.Show();
            }

        }
        /// <summary>
        /// Key, title and date switch only; the query text is not set in this method.
        /// </summary>
        public static void repProfitLoss(bool scheduled = false)
        {

            ReportSimpleSQLX reportPL = new ReportSimpleSQLX(scheduled);
            reportPL.repKey = "repProfitLoss";
            reportPL.Title = "Profit and Loss";
            reportPL.useDateRange = true;

            if (scheduled)
            {
                reportPL.ShowDialog();

            }
            else
            {
                reportPL.Show();
            }

        }
        #endregion


        #region Bank reports

        /// <summary>
        /// Ledger rows whose TX_SOURCE is 'GL', each paired with its account name, limited to the
        /// chosen range.
        /// </summary>
        public static void repTransactionJournal(bool scheduled = false) {
            ReportSimpleSQLX reportTrJournal = new ReportSimpleSQLX(scheduled);
            reportTrJournal.repKey = "repTransactionJournal";
            reportTrJournal.Title = "General Ledger Journal";
            reportTrJournal.useDateRange = true;
            // The ledger and accounts tables are joined in the where clause through a.ac_id =
            // l.ac_id, so a ledger row whose account id has no match is dropped.
            reportTrJournal.SQLquery = @"select TX_ID as ""Id"", 
 TX_SOURCE as ""Source"",
TX_DATE      ""Date"",
AC_NAME        ""Account"" ,
TX_DETAILS    ""Memo"",
TX_DEBIT      ""Debit"",
TX_CREDIT     ""Credit""
from as_ledger l, as_accounts a where TX_SOURCE='GL' and a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#'";

            if (scheduled)
            {
                reportTrJournal.ShowDialog();

            }
            else
            {
                reportTrJournal.Show();
            }


        }


        /// <summary>
        /// One row per register entry, joined to its account through rg_accountid and limited to
        /// the range.
        /// </summary>
        public static void repBankRegister(bool scheduled=false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repBankRegister";
           // The date switch is on because the query filters RG_DATE by the two tokens.
           report.useDateRange = true;
            report.Title = "Bank Register";
            
            report.SQLquery = @"select RG_ID as ""Id"", 
RG_DATE        ""Date"",
AC_NAME        ""Account"" ,
RG_PAYEEPAYOR  ""Payee/Payer"",
RG_DEPOSIT     ""Deposit"",
RG_WITHDRAWAL  ""Withdrawal""
from AS_REGISTER r, as_accounts a where a.ac_id=r.rg_accountid and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
        /// <summary>
        /// Sets key, title and date switch only; no query is assigned here.
        /// </summary>
        public static void repBankBalance(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repBankBalance";
            report.Title = "Bank Balance";
            report.useDateRange = true;
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }

        /// <summary>
        /// Joins each register entry to its items, so an entry with three items repeats its date,
        /// account and deposit on three rows, each with that item's note, amount and tax code. Only
        /// entries whose RG_DEPOSIT is not null appear.
        /// </summary>
        public static void repBankDeposit(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repBankDeposit";
            report.useDateRange = true;
             
            report.Title = "Bank Deposit";
            report.SQLquery = @"select R.RG_ID as ""Id"", 
RG_DATE        ""Date"",
AC_NAME        ""Account"" ,
RG_PAYEEPAYOR  ""Payee/Payer"",
RG_DEPOSIT     ""Deposit"",
RG_NOTE as ""Note"" ,
RG_AMOUNT     as ""Amount"" ,
RG_TAXCODE    as ""Tax Code""
from AS_REGISTER r,as_registeritems i, as_accounts a
where a.ac_id=r.rg_accountid and r.rg_id=i.rg_id and rg_deposit is not null and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
        /// <summary>
        /// Mirror of repBankDeposit for withdrawals: only entries with a non-null RG_WITHDRAWAL,
        /// one row per register item.
        /// </summary>
        public static void repBankWithdrawal(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repBankWithdrawal";
            report.useDateRange = true;
            report.Title = "Bank Withdrawal";
            report.SQLquery = @"select R.RG_ID as ""Id"", 
RG_DATE        ""Date"",
AC_NAME        ""Account"" ,
RG_PAYEEPAYOR  ""Payee/Payer"",
RG_WITHDRAWAL     ""Withdrawal"",
RG_NOTE as ""Note"" ,
RG_AMOUNT     as ""Amount"" ,
RG_TAXCODE    as ""Tax Code""
from AS_REGISTER r,as_registeritems i, as_accounts a
where a.ac_id=r.rg_accountid and r.rg_id=i.rg_id and rg_withdrawal is not null and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }

        /// <summary>
        /// Ledger rows with a positive debit in the range. TX_DEBIT &gt; 0 excludes both zero and
        /// null debits, since a comparison with null is not true.
        /// </summary>
        public static void repJournalDisbursment(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repJournalDisbursment";
            report.useDateRange = true;
            report.Title = "Journal Disbursement";
            report.SQLquery = @"SELECT TX_SOURCE as ""Source"",  
TX_ID as ""Id"",
TX_DATE as ""Date"",  
AC_NAME as ""Account"",
TX_DEBIT as ""Debit"",  
TX_TAGS as ""Tags""
FROM AS_LEDGER L,AS_ACCOUNTS A  
where L.AC_ID=A.AC_ID and TX_DEBIT >0 and tx_date>='#STARTDT#' and tx_date<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
            /// <summary>
            /// Counterpart of repJournalDisbursement for ledger rows with a positive credit.
            /// </summary>
            public static void repJournalReceipt(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repJournalReceipt";
            report.Title = "Journal Receipt";
            report.useDateRange = true;
            report.SQLquery = @"SELECT TX_SOURCE as ""Source"",  
TX_ID as ""Id"",
TX_DATE as ""Date"",  
AC_NAME as ""Account"",
TX_CREDIT as ""Credit"",  
TX_TAGS as ""Tags""
FROM AS_LEDGER L,AS_ACCOUNTS A  
where L.AC_ID=A.AC_ID and TX_CREDIT >0 and tx_date>='#STARTDT#' and tx_date<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
        #endregion


        #region Sales and Receivables reports
        /// <summary>
        /// Sums quantity and amount of sale lines per customer and item over sales dated in the
        /// range. Sale lines reach their sale through SI_INVOICEID = SA_INVOICEID, the customer
        /// through SA_CARDID and the item through SI_ITEMID.
        /// </summary>
        public static void repItemSales(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repItemSales";
            report.Title = "Item Sales";
            report.useDateRange = true;
            // Every non-aggregated column in the select list appears in the group by, which the
            // SUM columns require.
            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SI_ITEMID as ""Item Id"",
IT_NAME as ""Item Name"",
IT_CODE as ""Item Code"",
SUM(SI_QTY) ""Quantity"",SUM(SI_AMOUNT) ""Amount""

FROM AS_SALEITEMS SI,AS_SALES S,AS_CARDS C , AS_ITEMS I

where SI_INVOICEID=SA_INVOICEID and CA_ID=SA_CARDID and SI_ITEMID=IT_ID
and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'
group by CA_NAME,SI_ITEMID,IT_NAME,IT_CODE ";


            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }
        /// <summary>
        /// Every sale row in the range, whatever its SA_TYPE. Remaining is SA_TOTALDUE minus
        /// SA_PAID, so 100 due with 40 paid gives 60.
        /// </summary>
        public static void repInvoicesAll(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repInvoicesAll";
            report.Title = "All Invoices";
            report.useDateRange = true;

            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SA_CUSTPO as ""Customer PO"",
SA_INVOICEID as ""Invoice"",
SA_DATE as ""Sale Date"",
SA_TOTALDUE as ""Sale Price"",
SA_PAID as ""Paid"",
SA_TOTALDUE-SA_PAID as ""Remaining"",
SA_DUEDATE as ""Due Date"" 
FROM AS_SALES S,AS_CARDS C
where CA_ID=SA_CARDID and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }

        /// <summary>
        /// Only INVOICE rows where SA_TOTALDUE equals SA_PAID, so Remaining is 0 on each row. A row
        /// with a null total or paid amount fails the equality and is left out.
        /// </summary>
        public static void repInvoicesClosed(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repInvoicesClosed";
            report.Title = "Closed Invoices";
            report.useDateRange = true;

            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SA_CUSTPO as ""Customer PO"",
SA_INVOICEID as ""Invoice"",
SA_DATE as ""Sale Date"",
SA_TOTALDUE as ""Sale Price"",
SA_PAID as ""Paid"",
SA_TOTALDUE-SA_PAID as ""Remaining"",
SA_DUEDATE as ""Due Date"" 
  
FROM AS_SALES S,AS_CARDS C
where CA_ID=SA_CARDID and SA_TYPE='INVOICE' and SA_TOTALDUE=SA_PAID and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }

   

        /// <summary>
        /// INVOICE rows where the total due exceeds the amount paid, so Remaining is always
        /// positive; 150 due with 100 paid gives 50.
        /// </summary>
        public static void repInvoicesOpen(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repInvoicesOpen";
            report.Title = "Open Invoices";
            report.useDateRange = true;

            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SA_CUSTPO as ""Customer PO"",
SA_INVOICEID as ""Invoice"",
SA_DATE as ""Sale Date"",
SA_TOTALDUE as ""Sale Price"",
SA_PAID as ""Paid"",
SA_TOTALDUE-SA_PAID as ""Remaining"",
SA_DUEDATE as ""Due Date"" 
 FROM AS_SALES S,AS_CARDS C
where CA_ID=SA_CARDID and SA_TYPE='INVOICE' and SA_TOTALDUE>SA_PAID and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }
        /// <summary>
        /// Sets the date switch, key and title only; no query is assigned here.
        /// </summary>
        public static void repReconcileReceivables(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            
            report.useDateRange = true;
            report.repKey = "repReconcileReceivables";
            report.Title = "Reconcile Receivables";
            report.useDateRange = true;
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }

        /// <summary>
        /// Same shape as repReconcileReceivables, with its own key and title and no query assigned.
        /// </summary>
        public static void repReconcilePayables(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            
            report.useDateRange = true;
            report.repKey = "repReconcilePayables";
            report.Title = "Reconcile Payables";
            report.useDateRange = true;
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }

       
        #endregion
      #region Quote Reports
        
        /// <summary>
        /// Sale rows typed 'QUOTE' in the range, with no filter on how much is paid.
        /// </summary>
        public static void repInvoicesQuote(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repInvoicesQuote";
            report.Title = "Quotes";
            report.useDateRange = true;
            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SA_CUSTPO as ""Customer PO"",
SA_INVOICEID as ""Invoice"",
SA_DATE as ""Sale Date"",
SA_TOTALDUE as ""Sale Price"",
SA_PAID as ""Paid"",
SA_TOTALDUE-SA_PAID as ""Remaining"",
SA_DUEDATE as ""Due Date"" 
  FROM AS_SALES S,AS_CARDS C
where CA_ID=SA_CARDID and SA_TYPE='QUOTE' and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'";

            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }

        /// <summary>
        /// INVOICE rows where more has been paid than is due, so Remaining is negative: 80 due with
        /// 100 paid gives -20.
        /// </summary>
        public static void repInvoicesCredit(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repInvoicesCredit";
            report.Title = "Credit Invoices";
            report.useDateRange = true;
            report.SQLquery = @"SELECT CA_NAME as ""Customer"",
SA_CUSTPO as ""Customer PO"",
SA_INVOICEID as ""Invoice"",
SA_DATE as ""Sale Date"",
SA_TOTALDUE as ""Sale Price"",
SA_PAID as ""Paid"",
SA_TOTALDUE-SA_PAID as ""Remaining"",
SA_DUEDATE as ""Due Date"" 
  FROM AS_SALES S,AS_CARDS C
where CA_ID=SA_CARDID and SA_TYPE='INVOICE' and SA_TOTALDUE<SA_PAID and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#'";

            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }

        }
      #endregion

        #region Card reports
        /// <summary>
        /// Every card with its contact details; no date switch and no date tokens.
        /// </summary>
        public static void repCardList(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repCardList";
            report.Title = "Card List";
            report.SQLquery = @"SELECT CA_NAME as ""Name"",CA_TYPE as ""Type"",CA_CONTACT ""Contact"",
  CA_PHONE as ""Phone"",CA_FAX as ""FAX"",
  CA_ALTCONTACT as ""Alt Contact"",CA_ALTPHONE as ""Alt Phone"",
  CA_EMAIL as ""Email"",CA_WEBSITE as ""Website""
FROM AS_CARDS 
";

            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
              
        }

        /// <summary>
        /// Uses an inner join, so cards with no location are left out. In repStaffReport a left
        /// join keeps them; here a card with two locations gives two rows.
        /// </summary>
        public static void repCardLocations(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repCardLocations";
            report.Title = "Card Locations";
            report.SQLquery = @"SELECT CA_NAME as ""Name"",LO_NAME as ""Location"",LO_ADDRESS as ""Address"",
  LO_CITY as ""City"",LO_STATE as ""State"",LO_POSTCODE as ""Postcode"",LO_COUNTRY as ""Country""
  
  FROM AS_LOCATIONS L,AS_CARDS C where L.CA_ID=C.CA_ID";


            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }

        /// <summary>
        /// Merges purchases, sales, register deposits and register withdrawals for each card in the
        /// range into one list. Output column names come from the first branch only. The casts to
        /// varchar(512) and decimal(15,4) give all four branches matching column types. Union all
        /// keeps duplicates, so a register row with both a deposit and a withdrawal appears once in
        /// each of those branches.
        /// </summary>
        public static void repCardTransactions(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repCardTransactions";
            report.Title = "Card Transactions";
            report.useDateRange = true;
            report.SQLquery = @"select CA_NAME as ""Name"",cast('Purchse' as varchar(512)) as ""Type"",PO_ID as ""Id"",PO_DATE as ""Date"",  PO_GLMEMO as ""Memo"", PO_TOTALDUE as ""Total""  from AS_CARDS, AS_PURCHASES where CA_ID=PO_CARDID and PO_DATE>='#STARTDT#' and PO_DATE<='#ENDDT#' 
union all
select CA_NAME ,cast('Sale' as varchar(512))  ,SA_INVOICEID ,SA_DATE ,  SA_GLMEMO , SA_TOTALDUE   from AS_CARDS, AS_SALES where CA_ID=SA_CARDID and SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#' 
union all
select CA_NAME ,cast('Deposit' as varchar(512))  ,RG_ID ,RG_DATE ,  cast(RG_MEMO as varchar(512)) , cast(RG_DEPOSIT  as decimal(15,4))   from AS_CARDS, AS_REGISTER where CA_ID=RG_CARDID and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'  and RG_DEPOSIT is not null
union all
select CA_NAME ,cast('Withdrawal' as varchar(512))  ,RG_ID ,RG_DATE ,  cast(RG_MEMO as varchar(512)) , cast(RG_WITHDRAWAL  as decimal(15,4))   from AS_CARDS, AS_REGISTER where CA_ID=RG_CARDID and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#'  and RG_WITHDRAWAL is not null

";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
        #endregion


        #region Item Reports

        /// <summary>
        /// Every item with its type and both prices; no date filter.
        /// </summary>
        public static void repPriceList(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repPriceList";
            report.Title = "Price List";
            report.SQLquery = @"SELECT IT_NAME as ""Name"" ,IT_CODE as ""Code"", IT_TYPE as ""Type"" ,IT_SELLPRICE as ""Sell Price"",IT_BUYPRICE as ""Buy Price "" FROM AS_ITEMS";

            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }


        }
        #endregion

        #region Tag reports


        /// <summary>
        /// Same four-branch union as repCardTransactions, with a Tags column added.
        /// </summary>
        public static void repTagTransactions(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repTagTransactions";
            report.Title = "Project/Job/Cost Transactions";
            report.useDateRange = true;
            // Each branch ends with a token right after its date test: ##PO_TAGS## for purchases,
            // ##SA_TAGS## for sales, and ##RG_TAGS## for both register branches. Whatever replaces
            // a token lands at the end of that branch's where clause. This method leaves the
            // tokens in the text as they are.
            report.SQLquery = @"select 
  ca_name as ""Name"",
  cast('Purchase' as varchar(512)) as ""Type"",
  po_id as ""Id"",
  po_date as ""Date"",
  cast(po_glmemo as varchar(512)) as ""Memo"",
  cast(po_totaldue as decimal(15,4)) as ""Total"",
  cast(po_tags as varchar(512)) as ""Tags"" 
from as_cards, as_purchases 
where
  ca_id=po_cardid and po_date>='#STARTDT#' and po_date<='#ENDDT#' ##PO_TAGS##
union all
select 
  ca_name ,
  cast('Sale' as varchar(512)) ,
  sa_invoiceid ,
  sa_date , 
  cast(sa_glmemo as varchar(512)),  
  cast(sa_totaldue as decimal(15,4)) ,
  cast(sa_tags as varchar(512))  
from as_cards, as_sales 
where
  ca_id=sa_cardid and sa_date>='#STARTDT#' and sa_date<='#ENDDT#' ##SA_TAGS##
union all
select 
  ca_name ,
  cast('Deposit' as varchar(512)) ,
  rg_id ,
  rg_date , 
  cast(rg_memo as varchar(512)) ,
  cast(rg_deposit as decimal(15,4)) ,
  cast(rg_tags as varchar(512)) 
from as_cards, as_register 
where
  ca_id=rg_cardid and rg_date>='#STARTDT#' and rg_date<='#ENDDT#'  ##RG_TAGS##
union all
select 
  ca_name ,
  cast('Withdrawal' as varchar(512)) ,
  rg_id ,
  rg_date , 
  cast(rg_memo as varchar(512)), 
  cast(rg_withdrawal as decimal(15,4)), 
  cast(rg_tags as varchar(512))  
from as_cards, as_register 
where
  ca_id=rg_cardid and rg_date>='#STARTDT#' and rg_date<='#ENDDT#' ##RG_TAGS##";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }


        /// <summary>
        /// Deposit side of repBankDeposit with the register tags added. One row per register item,
        /// and the ##RG_TAGS## token sits at the end of the where clause.
        /// </summary>
        public static void repTagRegisterIn(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repTagRegisterIn";
            report.useDateRange = true;
            report.Title = "Project/Job/Cost Deposit";

            report.SQLquery = @"select R.RG_ID as ""Id"", 
RG_DATE        ""Date"",
AC_NAME        ""Account"" ,
RG_PAYEEPAYOR  ""Payee/Payer"",
RG_DEPOSIT     ""Deposit"",
RG_NOTE as ""Note"" ,
RG_AMOUNT     as ""Amount"" ,
RG_TAXCODE    as ""Tax Code"" ,
RG_TAGS    as ""Tags""
from AS_REGISTER r,as_registeritems i, as_accounts a
where a.ac_id=r.rg_accountid and r.rg_id=i.rg_id and rg_deposit is not null and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#' ##RG_TAGS##";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }
        /// <summary>
        /// Withdrawal counterpart of repTagRegisterIn: non-null RG_WITHDRAWAL, one row per item,
        /// with the same trailing ##RG_TAGS## token.
        /// </summary>
        public static void repTagRegisterOut(bool scheduled = false)
        {
            ReportSimpleSQLX report = new ReportSimpleSQLX(scheduled);
            report.repKey = "repTagRegisterOut";
            report.useDateRange = true;
            report.Title = "Project/Job/Cost Withdrawal";
            report.SQLquery = @"select R.RG_ID as ""Id"", 
RG_DATE        ""Date"",
AC_NAME        ""Account"" ,
RG_PAYEEPAYOR  ""Payee/Payer"",
RG_WITHDRAWAL     ""Withdrawal"",
RG_NOTE as ""Note"" ,
RG_AMOUNT     as ""Amount"" ,
RG_TAXCODE    as ""Tax Code"" ,
RG_TAGS    as ""Tags""
from AS_REGISTER r,as_registeritems i, as_accounts a
where a.ac_id=r.rg_accountid and r.rg_id=i.rg_id and rg_withdrawal is not null and RG_DATE>='#STARTDT#' and RG_DATE<='#ENDDT#' ##RG_TAGS##";
            if (scheduled)
            {
                report.ShowDialog();

            }
            else
            {
                report.Show();
            }
        }

        #endregion


        #region Tax reports

        /// <summary>
        /// Ledger rows posted to the GST paid or GST collected account within the range. Each
        /// source code is shown by its lookup name.
        /// </summary>
        public static void repGSTDetailAccrual(bool scheduled = false)
        {

            ReportSimpleSQLX reportGST = new ReportSimpleSQLX(scheduled);
            reportGST.repKey = "repGSTDetailAccrual";
            reportGST.useDateRange = true;
            reportGST.Title = "GST Transactions - Accrual Method";
            // The two account names come from globalvars at call time and are matched by AC_NAME,
            // passed through sqlText so an apostrophe in a name stays inside its literal. The
            // inner join to AS_CODELOOKUP drops any ledger row whose TX_SOURCE has no matching
            // LU_CODE.
            reportGST.SQLquery = @"SELECT 
        AS_LEDGER.TX_ID as ""Id"", 
        AS_LEDGER.TX_DATE as ""Date"", 
        AS_LEDGER.TX_DETAILS as ""Details"", 
        AS_LEDGER.TX_REFERENCE as ""Reference"", 
        AS_LEDGER.TX_DEBIT as ""Debit"", 
        AS_LEDGER.TX_CREDIT as ""Credit"", 
        AS_ACCOUNTS.AC_NAME as ""Account"", 
        AS_CODELOOKUP.LU_NAME as ""Source""
 FROM 
        AS_LEDGER
  INNER JOIN AS_ACCOUNTS ON (AS_LEDGER.AC_ID = AS_ACCOUNTS.AC_ID)
  INNER JOIN AS_CODELOOKUP ON (AS_LEDGER.TX_SOURCE = AS_CODELOOKUP.LU_CODE)
WHERE 
        AS_ACCOUNTS.AC_NAME IN ('" + sqlText(globalvars.accountGSTPaid()) + "','" + sqlText(globalvars.accountGSTCollected()) + "') " +
                               " and TX_DATE>='#STARTDT#' and TX_DATE<='#ENDDT#'";
         
            if (scheduled)
            {
                reportGST.ShowDialog();

            }
            else
            {
                reportGST.Show();
            }

        }

        /// <summary>
        /// Sets key, title and date switch only; no query is assigned for the cash method here.
        /// </summary>
        public static void repGSTDetailCash(bool scheduled = false)
        {
            ReportSimpleSQLX reportGSTD = new ReportSimpleSQLX(scheduled);
            reportGSTD.repKey = "repGSTDetailCash";
            reportGSTD.useDateRange = true;
            reportGSTD.Title = "GST Transactions - Cash Method";
            if (scheduled)
            {
                reportGSTD.ShowDialog();

            }
            else
            {
                reportGSTD.Show();
            }

        }
        #endregion

        #region Payroll Reports

        /// <summary>
        /// Opens a master-detail window. The master query gives one row per employee card with fund
        /// details and summed payslip figures; the detail query lists each payslip.
        /// </summary>
        public static void repPayrollReport(bool scheduled = false)
        {
            
            WinMasterDetail repLookup = new WinMasterDetail(scheduled);
            repLookup.repKey = "repPayrollReport";
            repLookup.Title = "Payroll Report";
            // Both queries alias the payslip's card id as ID, which is the column that masterKey
            // and slaveKey name.
            repLookup.masterKey = "ID";
            repLookup.slaveKey = "ID";


            // A payslip counts only when its whole pay cycle lies inside the range: pc_fromdate on
            // or after the start and pc_todate on or before the end. A cycle that straddles either
            // bound is left out of both queries.
            repLookup.SQLqueryDetail = "select PS_CARDID as \"ID\", CA_NAME as \"Employee\", pc_fromdate as \"From Date\", pc_todate as \"To Date\", ps_gross as \"Gross\", ps_payg as \"PAYG\", ps_super as \"Super\", ps_addition as \"Pre addition\", ps_deduction \"Pre deduction\",ps_postaddition as \"Post addition\",ps_postdeduction as \"Post deduction\",ps_net \"Net paid\", ps_base \"Base\" from as_payslips p, AS_PAYCYCLES CY ,AS_CARDS CR  where CY.PC_ID=p.PS_CYCLEID and CR.CA_ID=p.PS_CARDID and pc_fromdate>='#STARTDT#' and pc_todate<='#ENDDT#' ";

            // The master also joins AS_EMPLOYEE on the card id, so a payslip whose card has no
            // employee row drops out of the master but stays in the detail. From and To are the
            // earliest cycle start and the latest cycle end among the counted payslips. Every
            // other column is a sum over them, grouped by card, name and both fund fields.
            repLookup.SQLquery = @"select PS_CARDID as ""ID"" ,CA_NAME as ""Name"",EM_FUNDNAME as ""Fund Name"",EM_FUNDNUMBER as ""Fund #"", min(CY.PC_FROMDATE) as ""From"",max(CY.PC_TODATE) as ""To"",sum(ps_gross) as ""Gross"", sum(ps_payg) as ""PAYG"",sum(ps_super) as ""Super"",sum(ps_addition) as ""Addition"",sum(ps_deduction) as ""Deduction"",sum(ps_postaddition) as ""Post addition"",sum(ps_postdeduction) as ""Post deduction"", sum(ps_net) as ""Net paid"",sum(ps_base) as ""Base"" from as_payslips p, AS_PAYCYCLES CY   ,AS_CARDS CR, AS_EMPLOYEE E where CY.PC_ID=p.PS_CYCLEID and CR.CA_ID=p.PS_CARDID and E.EM_ID=p.PS_CARDID and pc_fromdate>='#STARTDT#' and pc_todate<='#ENDDT#' group by ps_cardid,ca_name, EM_FUNDNAME,EM_FUNDNUMBER";


            if (scheduled)
            {
                repLookup.ShowDialog();

            }
            else
            {
                repLookup.Show();
            }
        }
        #endregion


    }
}
