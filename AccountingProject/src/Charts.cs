/*
 * Opens chart windows from UI click handlers. All but the organisation chart build a new WinChart,
 * set flags such as chartName, useDateRange, allowSwitch, use3cols, dateGroupField and
 * useAccountSelector, then pass InitChart a SQL template and a title before showing the window
 * modally. The templates return label and value pairs, or date and value rows for trend charts,
 * summed from ledger, register, sales or purchase tables. Handlers share no state, and each one
 * catches any exception from building or showing its window and reports it through Message.Show.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using QifApi.Transactions;
using System.Windows.Controls;
using Forms = System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Net.Mail;


namespace AccountingProject
{
    /// <summary>
    /// Click handlers that open WinChart with a query template. WinChart is expected to replace the
    /// #STARTDT#, #ENDDT#, #DATEGROUP# and #ACCOUNT# placeholders before it runs the SQL.
    /// </summary>
    public static class Charts
    {
        /// <summary>
        /// Groups every account by ac_group and adds the stored ac_balance values, signs included.
        /// Example: two accounts in one group at 500 and -200 chart as 300.
        /// </summary>
        public static void buttonChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new window on every click means flags set by an earlier chart can never carry
                // over to this one.
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.useDateRange = false;
                win.chartName = "categorySummary";
                // This total over current account balances has no date placeholders, so
                // useDateRange is false.
                win.InitChart("select ac_group as \"Category\", sum(ac_balance) as \"Balance\" from as_accounts group by ac_group", "Balance Summary by Account Category");
                // ShowDialog blocks until the user closes the chart, so the handler returns only
                // after that.
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                // Only the exception's message text reaches the user; the stack trace is dropped.
                Message.Show("Error in chart", ex1.Message);
            }

        }



        /// <summary>
        /// Joins ledger rows to accounts through ac_id and nets each EXPENSE account over the
        /// range. Accounts with no ledger rows in the range produce no result row, so they are left
        /// off the chart rather than shown as zero.
        /// </summary>
        public static void buttonChart_ExpByAcc(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "ExpByAcc";
                win.useDateRange = true;
                win.allowSwitch = true;
                // Expense accounts carry a debit balance, so debit minus credit gives a positive
                // expense. Example: debits of 150 and credits of 30 chart as 120.
                string str1 = "select ac_name as \"Account\",  sum(tx_debit)-sum(tx_credit) as \"Total Expense\" from as_ledger l, as_accounts a " +
                " where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " and ac_group='EXPENSE' group by ac_name ";
                win.InitChart(str1, "Expenses by Account - In Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Sums register withdrawals per payee from the register's own rg_date, not the ledger's
        /// tx_date. order by 2 desc puts the largest payee first: totals of 300, 120 and 80 plot in
        /// that order.
        /// </summary>
        public static void buttonChart_WithdrawByPayer(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "WithdrawByPayer";
                win.useDateRange = true;
                win.allowSwitch = true;
                // COALESCE puts withdrawals with no payee under 'Others'. The rg_withdrawal>0
                // filter keeps deposits out of the sums.
                string str1 = "SELECT COALESCE (RG_PAYEEPAYOR,'Others') as \"Payee\",  COALESCE (sum(RG_WITHDRAWAL),0) as \"Withdraw\" " +
                " FROM AS_REGISTER where rg_withdrawal>0 and rg_date>='#STARTDT#' and rg_date<='#ENDDT#' group by RG_PAYEEPAYOR " +
                " order by 2 desc ";
                win.InitChart(str1, "Withdrawal by Payee - In Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// allowSwitch is left at its default here, as it also is in IncExpTrend, CashFlowTrend and
        /// AssetLiabilityTrend. Example: liability credits of 1,000 and debits of 400 in the range
        /// chart as 600, and a period spent mostly paying the liability down gives a negative
        /// value.
        /// </summary>
        public static void buttonChart_LiabilityAccounts(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "LiabilityAccounts";
                win.useDateRange = true;
                // Liabilities grow on the credit side, so credit minus debit is positive when the
                // liability increases over the range.
                string str1 = "select ac_name as \"Account\",  sum(tx_credit)-sum(tx_debit) as \"Liability\" from as_ledger l, as_accounts a " +
                " where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " and ac_group='LIABILITY' group by ac_name ";
                win.InitChart(str1, "Liability change by Account - Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }


        /// <summary>
        /// Sums SA_TOTALDUE from each sale header per customer name. The inner join leaves out any
        /// sale whose SA_CARDID has no matching card.
        /// </summary>
        public static void buttonChart_saleCustomer(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "saleCustomer";
                win.useDateRange = true;
                // order by 2 sorts by the summed total ascending, so the largest customers come
                // last.
                string str1 = "SELECT AS_CARDS.CA_NAME \"Customer\", SUM(AS_SALES.SA_TOTALDUE) AS \"Total Sales\" " +
                " FROM AS_SALES INNER JOIN AS_CARDS ON (AS_SALES.SA_CARDID = AS_CARDS.CA_ID) " +
                " where SA_DATE>='#STARTDT#' and SA_DATE<='#ENDDT#' GROUP BY AS_CARDS.CA_NAME order by 2";
                win.InitChart(str1, "Sales by Customer - Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Opens a different window type, Reports.WinOrgChart, with no query, title or flags passed
        /// to it. Errors are caught and reported the same way as for the other charts.
        /// </summary>
        public static void buttonChart_orgChart(object sender, RoutedEventArgs e)
        {
            try
            {
                Reports.WinOrgChart win = new Reports.WinOrgChart();
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }
        }

        /// <summary>
        /// Mirrors saleCustomer over purchase headers and PO_TOTALDUE, with the same ascending sort
        /// that puts the largest supplier last.
        /// </summary>
        public static void buttonChart_purchaseSupplier(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "purchaseSupplier";
                win.useDateRange = true;
                string str1 = "SELECT AS_CARDS.CA_NAME \"Supplier\", SUM(AS_PURCHASES.PO_TOTALDUE) AS \"Total Purchases\" " +
                " FROM AS_PURCHASES INNER JOIN AS_CARDS ON (AS_PURCHASES.PO_CARDID = AS_CARDS.CA_ID) " +
                " where PO_DATE>='#STARTDT#' and PO_DATE<='#ENDDT#' GROUP BY AS_CARDS.CA_NAME order by 2";
                win.InitChart(str1, "Purchase by Supplier - Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }


        /// <summary>
        /// Example: asset debits of 2,000 and credits of 500 in the range chart as a growth of
        /// 1,500, and a net outflow charts as negative.
        /// </summary>
        public static void buttonChart_AssetsAccounts(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "AssetsAccounts";
                win.useDateRange = true;
                // Assets use the debit-normal sign, the same as expenses.
                string str1 = "select ac_name as \"Account\",  sum(tx_debit)-sum(tx_credit) as \"Asset\" from as_ledger l, as_accounts a " +
                " where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " and ac_group='ASSET' group by ac_name ";
                win.InitChart(str1, "Assets change by Account - Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Example: income credits of 900 and debits of 100 in the range chart as 800 for that
        /// account.
        /// </summary>
        public static void buttonChart_IncByAcc(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "IncByAcc";
                win.useDateRange = true;
                // Income is credit-normal, so credit minus debit is positive for earnings.
                string str1 = "select ac_name as \"Account\",  sum(tx_credit)-sum(tx_debit) as \"Income\" from as_ledger l, as_accounts a " +
                " where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " and ac_group='INCOME' group by ac_name ";
                win.InitChart(str1, "Income by Account - In Date Range");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Unlike ExpByAcc, which gives one row per account, this merges all EXPENSE accounts into
        /// one total for each date group, so the chart shows a single series over time.
        /// </summary>
        public static void buttonChart_ExpTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "ExpTrend";
                win.useDateRange = true;
                // dateGroupField names the column that WinChart builds into the #DATEGROUP#
                // expression; group by 1 then groups by that first select column.
                win.dateGroupField = "tx_date";
                string str1 = "select #DATEGROUP# as \"Date\", sum(tx_debit)-sum(tx_credit) as \"Total Expense\" " +
                "from as_ledger l, as_accounts a  where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                "  and ac_group='EXPENSE' group by 1 ";
                win.InitChart(str1, "Expenses Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Charts one account chosen by exact ac_name rather than a whole group. Example: in one
        /// period, an INCOME account with credits of 300 and debits of 50 plots 250, and an EXPENSE
        /// account with debits of 300 and credits of 50 also plots 250.
        /// </summary>
        public static void buttonChart_Account(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "accountTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                // INCOME, EQUITY and LIABILITY accounts are credit-normal, and every other group
                // is debit-normal, so amounts come out positive in the usual direction. AC_GROUP
                // has to be in the GROUP BY for this CASE to be valid. #ACCOUNT# is inserted
                // inside quotes, and WinChart doubles any quote in the name first.
                string str1 = "select #DATEGROUP# as \"Date\", case when AC_GROUP in ('INCOME','EQUITY','LIABILITY') then sum(tx_credit-tx_debit) else sum(tx_debit-tx_credit) end as \"Amount\" "+
                  "  from as_ledger l, as_accounts a  where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                  "  and ac_name='#ACCOUNT#' group by 1,AC_GROUP ";
                win.InitChart(str1, "Account Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// The income counterpart of ExpTrend: the same date grouping, with credit minus debit over
        /// INCOME accounts.
        /// </summary>
        public static void buttonChart_IncTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "IncTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                string str1 = "select #DATEGROUP# as \"Date\", sum(tx_credit)-sum(tx_debit) as \"Total Income\" " +
                "from as_ledger l, as_accounts a  where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                "  and ac_group='INCOME' group by 1 ";
                win.InitChart(str1, "Income Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// The WHERE clause has no ac_group filter, so every ledger row in the range is read and
        /// the CASE expressions sort each row into a column. Example: a period with income credits
        /// of 1,000 and expense debits of 400 gives Income 1,000 and Expense 400 on the same row.
        /// </summary>
        public static void buttonChart_IncExpTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "IncExpTrend";
                win.useDateRange = true;
                // use3cols tells WinChart to draw two series from columns two and three against
                // the date.
                win.use3cols = true;
                win.dateGroupField = "tx_date";
                // Grouping by the period alone gives one row per period, with income and expense
                // summed side by side; other groups add zero to both.
                string str1 = "select #DATEGROUP# as \"Date\", " +
                " sum(CASE WHEN AC_GROUP='INCOME' then tx_credit-tx_debit else 0 end) as \"Income\", " +
                " sum(CASE WHEN AC_GROUP='EXPENSE' then tx_debit-tx_credit else 0 end) as \"Expense\" " +
                " from as_ledger l, as_accounts a   where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " group by 1  ";
                win.InitChart(str1, "Income vs Expenses");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Inflow and outflow are raw sums, not netted, and all Cheque accounts are pooled
        /// together. Example: deposits of 800 and payments of 300 in a period show as Inflow 800
        /// and Outflow 300, while the net 500 is not charted.
        /// </summary>
        public static void buttonChart_CashFlowTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "CashFlowTrend";
                win.useDateRange = true;
                win.use3cols = true;
                win.dateGroupField = "tx_date";
                // On ac_type 'Cheque' accounts a debit is money coming into the bank and a credit
                // is money going out.
                string str1 = "select #DATEGROUP# as \"Date\", " +
                " sum(tx_debit) as \"Inflow\", " +
                " sum(tx_credit) as \"Outflow\" " +
                " from as_ledger l, as_accounts a   where a.ac_id=l.ac_id and tx_date>='#STARTDT#' and tx_date<='#ENDDT#' " +
                " and ac_type='Cheque' group by 1  ";
                win.InitChart(str1, "Bank Inflow vs Outflow");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Sets dateGroupField just as the SQL-based trend handlers do, even though it passes no
        /// template. The chartName value is the only thing here that tells this chart apart from
        /// the other empty-query charts.
        /// </summary>
        public static void buttonChart_AssetTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "AssetTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                // These trend charts pass an empty query, so WinChart must build the SQL itself
                // based on chartName.
                win.InitChart("", "Asset Balance Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Follows the same empty-query pattern as AssetTrend, with only chartName and the title
        /// changed.
        /// </summary>
        public static void buttonChart_LiabilityTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "LiabilityTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                win.InitChart("", "Liability Balance Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// The only handler that turns on the account selector. Apart from that it follows the
        /// empty-query pattern of the other balance trends.
        /// </summary>
        public static void buttonChart_BankAccountTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                // useAccountSelector lets the user choose which bank account the trend shows.
                win.useAccountSelector = true;
                win.chartName = "BankAccountTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                win.InitChart("", "Bank Account Balance - Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }

        /// <summary>
        /// Another empty-query trend. It sets neither allowSwitch nor use3cols, so both stay at
        /// whatever defaults WinChart has.
        /// </summary>
        public static void buttonChart_AssetLiabilityTrend(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "AssetLiabilityTrend";
                win.useDateRange = true;
                win.dateGroupField = "tx_date";
                win.InitChart("", "Asset vs Liability - Balance Trend");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }



        /// <summary>
        /// Joins sale lines to their invoice header only so it can filter on sa_date; the amounts
        /// come from line-level SI_AMOUNT. Example: type 1 lines totalling 400 and type 2 lines
        /// totalling 150 chart as Item 400 and Service 150. There is no ORDER BY, so row order is
        /// whatever the database returns.
        /// </summary>
        public static void buttonChart_saleTypes(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "saleTypes";
                win.useDateRange = true;
                win.allowSwitch = true;
                // An SI_ITEMTYPE outside 1 to 3 gets a null label in the result.
                string str1 = "SELECT " +
                " CASE WHEN SI_ITEMTYPE=1 then 'Item' " +
                " WHEN SI_ITEMTYPE=2 then 'Service' " +
                " WHEN SI_ITEMTYPE=3 then 'Other' " +
                "end as \"Sale Type\" , " +
                "SUM(AS_SALEITEMS.SI_AMOUNT) AS Amount " +
                 "FROM  AS_SALEITEMS INNER JOIN AS_SALES ON (AS_SALEITEMS.SI_INVOICEID = AS_SALES.SA_INVOICEID) " +
                "where sa_date>='#STARTDT#' and sa_date<='#ENDDT#' GROUP BY AS_SALEITEMS.SI_ITEMTYPE ";
                win.InitChart(str1, "Sales by Type");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }


        /// <summary>
        /// Sums sale-line amounts per item name, filtered on the invoice date, and sorts ascending
        /// by total. Example: items totalling 90, 40 and 250 plot as 40, 90, 250.
        /// </summary>
        public static void buttonChart_itemSales(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.allowSwitch = true;
                win.chartName = "itemSales";
                win.useDateRange = true;
                // The LEFT JOIN keeps sale lines with no matching item; they are labelled 'Other'
                // and grouped under a null IT_NAME.
                string str1 = "SELECT " +
                " case when AS_ITEMS.IT_NAME is null then 'Other' else AS_ITEMS.IT_NAME end as \"Item Name\"," +
                "SUM(AS_SALEITEMS.SI_AMOUNT) AS \"Sale Amount\" " +
                "FROM  AS_SALEITEMS INNER JOIN AS_SALES ON (AS_SALEITEMS.SI_INVOICEID = AS_SALES.SA_INVOICEID) " +
                "LEFT OUTER JOIN AS_ITEMS ON (AS_SALEITEMS.SI_ITEMID = AS_ITEMS.IT_ID) " +
                " where sa_date>='#STARTDT#' and sa_date<='#ENDDT#' " +
                " GROUP BY " +
                " AS_ITEMS.IT_NAME order by 2 ";
                win.InitChart(str1, "Item Sales");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }
        /// <summary>
        /// Keys purchase lines to items through PO_ITEMID and filters on the purchase header's
        /// po_date. It sorts ascending by amount, the same as itemSales.
        /// </summary>
        public static void buttonChart_itemPurchases(object sender, RoutedEventArgs e)
        {
            try
            {
                WinChart win = new WinChart();
                win.chartName = "itemPurchases";
                win.allowSwitch = true;
                win.useDateRange = true;
                // Same item-name fallback as itemSales, with purchase lines joined to their header
                // through PO_ID.
                string str1 = "SELECT " +
                " case when AS_ITEMS.IT_NAME is null then 'Other' else AS_ITEMS.IT_NAME end as \"Item Name\", " +
                " SUM(AS_PURCHASEITEMS.PO_AMOUNT) AS \"Purchase Amount\" " +
                " FROM  AS_PURCHASEITEMS INNER JOIN AS_PURCHASES ON (AS_PURCHASEITEMS.PO_ID=AS_PURCHASES.PO_ID) " +
                "LEFT OUTER JOIN AS_ITEMS ON (AS_PURCHASEITEMS.PO_ITEMID = AS_ITEMS.IT_ID) " +
                " where po_date>='#STARTDT#' and po_date<='#ENDDT#' " +
                " GROUP BY " +
                " AS_ITEMS.IT_NAME order by 2 ";
                win.InitChart(str1, "Item Purchases");
                win.ShowDialog();
            }
            catch (Exception ex1)
            {
                Message.Show("Error in chart", ex1.Message);
            }

        }
    }

}
