using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FirebirdSql.Data.FirebirdClient;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;

namespace AccountingProject
{
    /// <summary>
    /// State shared by the whole program for the open company file: the connection, the company,
    /// the name-to-id lookup maps of accounts, cards, items, terms, pay methods and tax codes, the
    /// default accounts, the new-id counters and the small UI helpers the windows share.
    /// </summary>
    public static class globalvars
    {
        public static FbConnection connection;
        public static CompanyInfo mycompany = new CompanyInfo();
        public static List<LockedPeriod> LockedPeriods;

        /// <summary>Name to id (as text) maps, filled by the load*Map methods.</summary>
        public static Dictionary<string, string> accounts = new Dictionary<string, string>();
        public static Dictionary<string, string> cards = new Dictionary<string, string>();
        public static Dictionary<string, string> paymethods = new Dictionary<string, string>();
        public static Dictionary<string, string> terms = new Dictionary<string, string>();
        public static Dictionary<string, ItemClass> items = new Dictionary<string, ItemClass>();
        public static Dictionary<string, float> taxCodesMap = new Dictionary<string, float>();
        public static List<string> tags = new List<string>();

        /// <summary>The insert statements of the chart of accounts chosen in the start-up wizard.</summary>
        public static List<string> insertAccounts = new List<string>();

        /// <summary>The .docx/.odt templates in the templates folder.</summary>
        public static List<string> templates = new List<string>();
        public static List<double> fontSizes = new List<double> { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36 };

        /// <summary>The date last entered in a record, offered as the default for the next one.</summary>
        public static string lastDate = DateTime.Today.ToShortDateString();
        /// <summary>The date range preset shared by the dated views.</summary>
        public static string commonDateRange = "";

        /// <summary>
        /// Ledger transaction ids start here, at five digits, so that an id reads the same padded
        /// to five places or not (a transfer's register rows carry "TR:" and the padded id).
        /// </summary>
        public static int minLedger = 10000;

        // The serial keys of the licence manager. They are not part of the sources.
        public static string developerName = "";
        public static string developerKey = "";
        public static string publicKey = "";
        public static string privateKey = "";

        /// <summary>Folder beside the company file that holds the attachments of its records, ending with a separator.</summary>
        public static string fileDepot
        {
            get
            {
                string file = mycompany == null ? null : mycompany.FileName;
                if (String.IsNullOrEmpty(file)) file = Main.Default.LastOpenedFile;
                // This needs a file name from either the open company or the last opened file. For
                // example, a company file "shop.fdb" gives the folder "shop.attachments" beside
                // it, ending with a separator.
                return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + ".attachments") + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>Doubles single quotes for use inside a quoted SQL literal.</summary>
        public static string quote(string text)
        {
            // For example, it's becomes it''s. A null gives an empty string.
            return text == null ? "" : text.Replace("'", "''");
        }

        static FbCommand command(string sql)
        {
            FbCommand cmd = new FbCommand(sql, connection);
            // Commands join the transaction DbAccess has open, so lookups made in the middle of a
            // save see the rows it has written but not yet committed.
            if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
            return cmd;
        }

        static object scalar(string sql, params object[] values)
        {
            FbCommand cmd = command(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            object o = cmd.ExecuteScalar();
            // ExecuteScalar gives null when no row comes back and DBNull when the value is null
            // (such as max() of an empty table), so both reach callers as null.
            return o == DBNull.Value ? null : o;
        }

        static bool exists(string sql, params object[] values)
        {
            // count(*) always returns a row; the ?? 0 covers a null from scalar all the same.
            return Convert.ToInt32(scalar(sql, values) ?? 0) > 0;
        }

        /// <summary>max(column)+1 of a table, or start when the table is empty.</summary>
        static int nextId(string table, string column, int start)
        {
            object o = scalar("select max(" + column + ") from " + table);
            // The result never falls below start. An empty table gives start, and a max of 0 with
            // start 1 gives 1. The id is only read here, so two callers reading before either
            // inserts get the same one.
            return o == null ? start : Math.Max(Convert.ToInt32(o) + 1, start);
        }

        //------------------------------------------------------------ lookup maps

        public static void loadAccountsMap()
        {
            if (connection == null) return;
            accounts.Clear();
            foreach (Account a in DbAccess.LoadAllAccounts())
                accounts[a.name] = a.id.ToString();
        }

        public static void loadCardsMap()
        {
            if (connection == null) return;
            cards.Clear();
            foreach (Cards c in DbAccess.LoadAllCards(CardType.All))
                cards[c.name] = c.id.ToString();
        }

        public static void loadItemsMap()
        {
            if (connection == null) return;
            items.Clear();
            foreach (ItemClass i in DbAccess.LoadItems())
                items[i.name] = i;
        }

        public static void loadPayMethodMap()
        {
            if (connection == null) return;
            paymethods.Clear();
            foreach (PayMethod p in DbAccess.LoadPayMethods())
                if (!paymethods.ContainsKey(p.desc)) paymethods[p.desc] = p.id.ToString();
        }

        public static void loadTermsMap()
        {
            if (connection == null) return;
            terms.Clear();
            foreach (Term t in DbAccess.LoadTerms())
                if (!terms.ContainsKey(t.desc)) terms[t.desc] = t.id.ToString();
        }

        public static void loadtaxCodesMap()
        {
            if (connection == null) return;
            taxCodesMap.Clear();
            foreach (TaxCode t in DbAccess.LoadTaxCodes())
                taxCodesMap[t.code] = Convert.ToSingle(t.rate);
        }

        /// <summary>Collects the distinct tags used on ledger, sales, purchases and register records.</summary>
        public static void loadTags()
        {
            if (connection == null) return;
            SortedSet<string> set = new SortedSet<string>();
            string[] queries = { "select distinct tx_tags from as_ledger", "select distinct sa_tags from as_sales",
                                 "select distinct po_tags from as_purchases", "select distinct rg_tags from as_register" };
            foreach (string q in queries)
            {
                using (FbDataReader r = command(q).ExecuteReader())
                    while (r.Read())
                        if (r[0] != DBNull.Value)
                            foreach (string t in r[0].ToString().Split(';', ','))
                                if (t.Trim().Length > 0) set.Add(t.Trim());
            }
            tags = set.ToList();
        }

        public static int convertAccountToId(string name)
        {
            string id;
            // The map is tried first. A name not in it is looked up in the database, and -1 means
            // a null name, no connection or no such account.
            if (name != null && accounts.TryGetValue(name, out id)) return Convert.ToInt32(id);
            if (name == null || connection == null) return -1;
            object o = scalar("select ac_id from as_accounts where ac_name=@p0", name);
            return o == null ? -1 : Convert.ToInt32(o);
        }

        public static string convertIdToAccount(int id)
        {
            // The ids are kept as text, so the id is compared in its text form. Nothing found
            // gives an empty string.
            foreach (KeyValuePair<string, string> pair in accounts)
                if (pair.Value == id.ToString()) return pair.Key;
            object o = connection == null ? null : scalar("select ac_name from as_accounts where ac_id=@p0", id);
            return o == null ? "" : o.ToString();
        }

        public static int convertCardToId(string name)
        {
            string id;
            // Same order as for accounts: the map first, then the database, and -1 when the card
            // is not found.
            if (name != null && cards.TryGetValue(name, out id)) return Convert.ToInt32(id);
            if (name == null || connection == null) return -1;
            object o = scalar("select ca_id from as_cards where ca_name=@p0", name);
            return o == null ? -1 : Convert.ToInt32(o);
        }

        public static string convertIdToCard(int id)
        {
            // The scan compares text ids; an unknown id gives an empty string.
            foreach (KeyValuePair<string, string> pair in cards)
                if (pair.Value == id.ToString()) return pair.Key;
            object o = connection == null ? null : scalar("select ca_name from as_cards where ca_id=@p0", id);
            return o == null ? "" : o.ToString();
        }

        /// <summary>The rate in percent of a tax code; 0 for an unknown code.</summary>
        public static float convertCodeToRate(string code)
        {
            float rate;
            if (code != null && taxCodesMap.TryGetValue(code, out rate)) return rate;
            return 0;
        }

        //------------------------------------------------------------ default accounts

        static readonly string[] defaultAccountKeys = { "cbSuperFund", "cbSalary", "cbReceivable", "cbPayable", "cbPAYGPayable",
            "cbSuperPayable", "cbGSTPaid", "cbGSTCollected", "cbEFTBatch", "cbCostOfSales", "cbRetainedEarnings", "cbRetainedEarningsBF" };

        /// <summary>
        /// Gives every default account setting that the company file lacks the name from the
        /// program settings.
        /// </summary>
        public static void initDefaultAccounts()
        {
            if (connection == null) return;
            // Only empty settings are filled; names the company file already holds are kept.
            foreach (string key in defaultAccountKeys)
                if (String.IsNullOrEmpty(Util.setting[key]))
                    Util.setting[key] = Convert.ToString(Main.Default[key]);
            if (String.IsNullOrEmpty(Util.setting["DefaultCheque"]))
                Util.setting["DefaultCheque"] = Main.Default.DefaultCheque;
        }

        public static string tradeDebtors() { return Util.setting["cbReceivable", Main.Default.cbReceivable]; }
        public static string tradeCreditors() { return Util.setting["cbPayable", Main.Default.cbPayable]; }
        public static string accountGSTPaid() { return Util.setting["cbGSTPaid", Main.Default.cbGSTPaid]; }
        public static string accountGSTCollected() { return Util.setting["cbGSTCollected", Main.Default.cbGSTCollected]; }
        public static string accountSalaryExpense() { return Util.setting["cbSalary", Main.Default.cbSalary]; }
        public static string accountSuperFund() { return Util.setting["cbSuperFund", Main.Default.cbSuperFund]; }
        public static string accountSuperPayable() { return Util.setting["cbSuperPayable", Main.Default.cbSuperPayable]; }
        public static string accountPAYGPayable() { return Util.setting["cbPAYGPayable", Main.Default.cbPAYGPayable]; }
        public static string accountChequeAccount() { return Util.setting["DefaultCheque", Main.Default.DefaultCheque]; }

        //------------------------------------------------------------ lists for pickers

        static List<string> names(string sql, params object[] values)
        {
            List<string> list = new List<string>();
            // Without a connection the list is empty. Values bind in order to @p0, @p1 and so on.
            if (connection == null) return list;
            FbCommand cmd = command(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            using (FbDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    list.Add(r[0].ToString());
            return list;
        }

        /// <summary>Every account that takes transactions (not a folder).</summary>
        public static List<string> getAccountDetails() { return names("select ac_name from as_accounts where ac_type<>'Container' order by ac_name"); }
        /// <summary>Bank (cheque) accounts.</summary>
        public static List<string> getAccountCheque() { return names("select ac_name from as_accounts where ac_type='Cheque' order by ac_name"); }
        public static List<string> getAccountIncome() { return names("select ac_name from as_accounts where ac_group='INCOME' and ac_type<>'Container' order by ac_name"); }
        public static List<string> getAccountExpenseContainers() { return names("select ac_name from as_accounts where ac_group='EXPENSE' and ac_type='Container' order by ac_name"); }
        public static List<string> getAccountIncomeContainers() { return names("select ac_name from as_accounts where ac_group='INCOME' and ac_type='Container' order by ac_name"); }

        public static List<string> getCards() { return names("select ca_name from as_cards order by ca_name"); }
        public static List<string> getCustomers() { return names("select ca_name from as_cards where ca_type='Customer' order by ca_name"); }
        public static List<string> getSupplier() { return names("select ca_name from as_cards where ca_type='Supplier' order by ca_name"); }
        public static List<string> getEmployees() { return names("select ca_name from as_cards where ca_type='Employee' order by ca_name"); }
        public static List<string> getPersonal() { return names("select ca_name from as_cards where ca_type='Personal' order by ca_name"); }
        /// <summary>Customers with an invoice not yet paid in full.</summary>
        public static List<string> getActiveCustomers() { return names("select distinct ca_name from as_cards, as_sales where ca_id=sa_cardid and sa_type='INVOICE' and sa_totaldue>sa_paid order by ca_name"); }
        /// <summary>Suppliers with a purchase not yet paid in full.</summary>
        public static List<string> getActiveSuppliers() { return names("select distinct ca_name from as_cards, as_purchases where ca_id=po_cardid and po_totaldue>po_paid order by ca_name"); }
        public static List<string> getTerms() { return names("select te_desc from as_terms order by te_id"); }
        public static List<string> getPayMethods() { return names("select pa_desc from as_paymethod order by pa_id"); }
        public static List<string> getTaxCodes() { return names("select ta_code from as_taxcodes order by ta_code"); }

        //------------------------------------------------------------ records by id

        public static Cards loadCardById(int id)
        {
            // Every call loads all cards and then picks one.
            return DbAccess.LoadAllCards(CardType.All).FirstOrDefault(c => c.id == id);
        }

        public static Cards getCardbyName(string name)
        {
            return DbAccess.LoadAllCards(CardType.All).FirstOrDefault(c => c.name == name);
        }

        public static bool doesCardExist(Cards card)
        {
            // The card's own id is excluded, so saving a card under its current name is not a
            // clash. A null name is compared as an empty string.
            return exists("select count(*) from as_cards where ca_name=@p0 and ca_id<>@p1", card.name ?? "", card.id);
        }

        public static ItemClass getItemByName(string name)
        {
            ItemClass item;
            // Items missing from the map are looked for again in the full item list from the
            // database.
            if (name != null && items.TryGetValue(name, out item)) return item;
            return DbAccess.LoadItems().FirstOrDefault(i => i.name == name);
        }

        /// <summary>The employee details of a card; a card without them gets an empty record.</summary>
        public static Employee getEmployeebyId(int id)
        {
            Employee emp = new Employee();
            emp.textEmpId = id;
            // -1 marks "no manager", both when there is no employee row and when the manager
            // column is null.
            emp.cbManager = -1;
            FbCommand cmd = command("select * from as_employee where em_id=@id");
            cmd.Parameters.AddWithValue("@id", id);
            using (FbDataReader r = cmd.ExecuteReader())
            {
                if (r.Read())
                {
                    emp.cbMartial = intOf(r["EM_MARTIALSTATUS"]);
                    emp.dateDOB = dateOf(r["EM_DOB"]);
                    emp.cbGender = intOf(r["EM_GENDER"]);
                    emp.dateHire = dateOf(r["EM_HIREDATE"]);
                    emp.dateLeaving = dateOf(r["EM_FIREDATE"]);
                    emp.cbEmployment = intOf(r["EM_EMPLOYMENT"]);
                    emp.textTitle = r["EM_TITLE"].ToString();
                    emp.textDepartment = r["EM_DEPARTMENT"].ToString();
                    emp.cbManager = r["EM_MANAGERID"] == DBNull.Value ? -1 : intOf(r["EM_MANAGERID"]);
                    emp.cbWageType = intOf(r["EM_WAGETYPE"]);
                    emp.textWagesFigure = decOf(r["EM_WAGEFIGURE"]);
                    emp.cbPayFrequency = intOf(r["EM_PAYFREQUENCY"]);
                    emp.textBank = r["EM_BANKNAME"].ToString();
                    emp.textAcName = r["EM_ACCOUNTNAME"].ToString();
                    emp.textAcNumber = r["EM_ACCOUNTNUM"].ToString();
                    emp.textAcBSB = r["EM_BSBNUM"].ToString();
                    // CreateEmployee stores the leave rate in the wages account column.
                    emp.textLeaveRate = decOf(r["EM_WAGESACCOUNTID"]);
                    emp.cbTaxScale = intOf(r["EM_TAXSCALE"]);
                    emp.isHELP = intOf(r["EM_TAXHELP"]);
                    emp.isSFSS = intOf(r["EM_TAXSFSS"]);
                    emp.textTFN = r["EM_TFN"].ToString();
                    emp.textSuperRate = decOf(r["EM_SUPERRATE"]);
                    emp.textSuperName = r["EM_FUNDNAME"].ToString();
                    emp.textSuperMember = r["EM_FUNDNUMBER"].ToString();
                }
            }
            // A wage figure means a salaried employee; none means paid from timesheets.
            emp.isSalaried = emp.textWagesFigure == 0 ? 0 : 1;
            return emp;
        }

        /// <summary>
        /// These turn null columns into 0, or DateTime.MinValue for dates, instead of throwing.
        /// </summary>
        static int intOf(object o) { return o == DBNull.Value ? 0 : Convert.ToInt32(o); }
        static decimal decOf(object o) { return o == DBNull.Value ? 0 : Convert.ToDecimal(o); }
        static DateTime dateOf(object o) { return o == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(o); }

        public static SaleRecord loadInvoiceById(int id)
        {
            // The two dates are wide enough to take in all records; the list is then searched in
            // memory by invoice id.
            return loadRecord(DbAccess.LoadInvoicesByType("01.01.1900", "31.12.2999"), id);
        }

        public static SaleRecord loadPurchaseById(int id)
        {
            return loadRecord(DbAccess.LoadPurchases("01.01.1900", "31.12.2999"), id);
        }

        static SaleRecord loadRecord(List<SaleRecord> list, int id)
        {
            return list.FirstOrDefault(r => r.invoiceid == id);
        }

        public static RegisterTx loadRegisterById(int id)
        {
            // This loads the register of all bank accounts over the widest range and picks the row
            // in memory.
            return DbAccess.LoadRegister("01.01.1900", "31.12.2999", "All Bank Accounts").FirstOrDefault(r => r.id == id);
        }

        /// <summary>The timesheet lines of an employee for the week starting on startDate.</summary>
        public static List<WeeklyTask> loadWeeklyTasks(string employee, DateTime startDate)
        {
            // With from and to both equal to startDate, only lines whose week starts on exactly
            // that day match.
            return loadWeeklyTasksByRange(employee, startDate, startDate);
        }

        /// <summary>The timesheet lines of an employee for the weeks that start between two dates.</summary>
        public static List<WeeklyTask> loadWeeklyTasksByRange(string employee, DateTime from, DateTime to)
        {
            List<WeeklyTask> list = new List<WeeklyTask>();
            // Outer joins keep lines whose customer, item or account is not set; those read back
            // as empty strings.
            FbCommand cmd = command("select t.*, c.ca_name as customer, i.it_name as item, a.ac_name as account from as_timesheet t " +
                "left outer join as_cards c on c.ca_id=t.ts_customerid left outer join as_items i on i.it_id=t.ts_itemid " +
                "left outer join as_accounts a on a.ac_id=t.ts_accountid where t.ts_employeeid=@emp and t.ts_startdate>=@from and t.ts_startdate<=@to order by t.ts_startdate");
            cmd.Parameters.AddWithValue("@emp", convertCardToId(employee));
            // .Date drops the time of day so that a start date carrying a time still matches the
            // stored dates.
            cmd.Parameters.AddWithValue("@from", from.Date);
            cmd.Parameters.AddWithValue("@to", to.Date);
            using (FbDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    WeeklyTask t = new WeeklyTask();
                    t.dateStart = Convert.ToDateTime(r["TS_STARTDATE"]);
                    t.employee = employee;
                    t.customer = r["customer"].ToString();
                    t.item = r["item"].ToString();
                    t.account = new StrTuple(r["account"].ToString(), null);
                    t.tags = r["TS_TAG"].ToString();
                    t.hoursMon = decOf(r["TS_HOURSMON"]);
                    t.hoursTue = decOf(r["TS_HOURSTUE"]);
                    t.hoursWed = decOf(r["TS_HOURSWED"]);
                    t.hoursThu = decOf(r["TS_HOURSTHU"]);
                    t.hoursFri = decOf(r["TS_HOURSFRI"]);
                    t.hoursSat = decOf(r["TS_HOURSSAT"]);
                    t.hoursSun = decOf(r["TS_HOURSSUN"]);
                    t.hoursTotal = decOf(r["TS_HOURSTOTAL"]);
                    t.status = (TaskState)intOf(r["TS_STATUS"]);
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>The employee's payslip totals from 1 July of the current financial year.</summary>
        public static YTDPaySlip getYTDPaySlipForEmployee(int cardId)
        {
            DateTime today = DateTime.Today;
            // The financial year starts on 1 July: a date from July to December uses the same
            // calendar year, and a date from January to June uses the year before.
            DateTime start = new DateTime(today.Month >= 7 ? today.Year : today.Year - 1, 7, 1);
            YTDPaySlip ytd = new YTDPaySlip();
            FbCommand cmd = command("select sum(ps_base),sum(ps_super),sum(ps_addition),sum(ps_deduction),sum(ps_gross),sum(ps_payg),sum(ps_postaddition),sum(ps_postdeduction),sum(ps_net) " +
                "from as_payslips, as_paycycles where ps_cycleid=pc_id and ps_cardid=@card and pc_fromdate>=@start");
            cmd.Parameters.AddWithValue("@card", cardId);
            cmd.Parameters.AddWithValue("@start", start);
            using (FbDataReader r = cmd.ExecuteReader())
            {
                // sum() over no payslips gives one row of nulls, which become 0.
                if (r.Read())
                {
                    ytd.YTDBase = decOf(r[0]);
                    ytd.YTDSuper = decOf(r[1]);
                    ytd.YTDBeforeAddition = decOf(r[2]);
                    ytd.YTDBeforeDeduction = decOf(r[3]);
                    ytd.YTDGross = decOf(r[4]);
                    ytd.YTDTax = decOf(r[5]);
                    ytd.YTDAfterAddition = decOf(r[6]);
                    ytd.YTDAfterDeduction = decOf(r[7]);
                    ytd.YTDNetPay = decOf(r[8]);
                }
            }
            return ytd;
        }

        //------------------------------------------------------------ new ids

        public static int getNewCardId() { return nextId("as_cards", "ca_id", 1); }
        public static int getNewItemId() { return nextId("as_items", "it_id", 1); }
        public static int getNewTermId() { return nextId("as_terms", "te_id", 1); }
        public static int getNewPayMethod() { return nextId("as_paymethod", "pa_id", 1); }
        public static int getNewLeaveTypeId() { return nextId("as_leavetypes", "lt_id", 1); }
        public static int getNewLeaveRecordId() { return nextId("as_leaverecord", "lr_id", 1); }
        public static int getCycleId() { return nextId("as_paycycles", "pc_id", 1); }
        /// <summary>Invoices and quotes share one sequence.</summary>
        public static int getInvoiceId() { return nextId("as_sales", "sa_invoiceid", 1); }
        public static int getPurchaseId() { return nextId("as_purchases", "po_id", 1); }

        /// <summary>The next free id below the parent: one past its last child, or ten times its own id.</summary>
        public static int getNewAccountId(Account parent)
        {
            // Children are found by ac_parent, not by number range, so the last child can be any
            // id. With no children, parent 12 gets 121; with 123 as its last child it gets 124.
            object o = scalar("select max(ac_id) from as_accounts where ac_parent=@p0", parent.id);
            int id = o == null ? parent.id * 10 + 1 : Convert.ToInt32(o) + 1;
            // An id may already belong to an account under another parent, so the candidate steps
            // up until it is free. For example, if 121 is taken elsewhere, 122 is tried.
            while (exists("select count(*) from as_accounts where ac_id=@p0", id))
                id++;
            return id;
        }

        //------------------------------------------------------------ in use checks

        public static bool isAccountInUse(string name, int id)
        {
            return exists("select count(*) from as_ledger where ac_id=@p0", id)
                || exists("select count(*) from as_register where rg_accountid=@p0", id)
                || exists("select count(*) from as_registeritems where rg_accountid=@p0", id)
                || exists("select count(*) from as_saleitems where si_accountid=@p0", id)
                || exists("select count(*) from as_purchaseitems where po_accountid=@p0", id)
                || exists("select count(*) from as_accounts where ac_parent=@p0", id);
        }

        public static bool isCardInUse(int id)
        {
            return exists("select count(*) from as_sales where sa_cardid=@p0", id)
                || exists("select count(*) from as_purchases where po_cardid=@p0", id)
                || exists("select count(*) from as_register where rg_cardid=@p0", id)
                || exists("select count(*) from as_payslips where ps_cardid=@p0", id)
                || exists("select count(*) from as_timesheet where ts_employeeid=@p0 or ts_customerid=@p0", id);
        }

        public static bool isItemInUse(int id)
        {
            return exists("select count(*) from as_saleitems where si_itemid=@p0", id)
                || exists("select count(*) from as_purchaseitems where po_itemid=@p0", id)
                || exists("select count(*) from as_timesheet where ts_itemid=@p0", id);
        }

        public static bool isTaxCodeInUse(string code)
        {
            return exists("select count(*) from as_saleitems where si_taxcode=@p0", code)
                || exists("select count(*) from as_purchaseitems where po_taxcode=@p0", code)
                || exists("select count(*) from as_registeritems where rg_taxcode=@p0", code)
                || exists("select count(*) from as_items where it_taxcode=@p0", code);
        }

        public static bool isTermsInUse(int id)
        {
            return exists("select count(*) from as_sales where sa_termid=@p0", id)
                || exists("select count(*) from as_purchases where po_termid=@p0", id);
        }

        public static bool isPayMethodInUse(int id)
        {
            return exists("select count(*) from as_sales where sa_paymethod=@p0", id)
                || exists("select count(*) from as_purchases where po_paymethod=@p0", id)
                || exists("select count(*) from as_register where rg_paymethod=@p0", id);
        }

        public static bool isLeaveTypeInUse(int id)
        {
            return exists("select count(*) from as_leaverecord where lt_id=@p0", id);
        }

        //------------------------------------------------------------ items

        /// <summary>Saves a new item and adds it to the item list and map.</summary>
        public static void createNewItem(ItemClass item)
        {
            FbCommand cmd = command("insert into as_items(it_id,it_name,it_type,it_sellprice,it_buyprice,it_selling,it_buying,it_tracking,it_stock,it_taxcode,it_code) " +
                "values(@id,@name,@type,@sell,@buy,@selling,@buying,@tracking,@stock,@tax,@code)");
            cmd.Parameters.AddWithValue("@id", item.id);
            cmd.Parameters.AddWithValue("@name", item.name ?? "");
            cmd.Parameters.AddWithValue("@type", item.type ?? "");
            cmd.Parameters.AddWithValue("@sell", item.sellprice);
            cmd.Parameters.AddWithValue("@buy", item.buyprice);
            // The flags are stored as 1 and 0, and null text fields are stored as empty strings.
            cmd.Parameters.AddWithValue("@selling", item.selling ? 1 : 0);
            cmd.Parameters.AddWithValue("@buying", item.buying ? 1 : 0);
            cmd.Parameters.AddWithValue("@tracking", item.tracking ? 1 : 0);
            cmd.Parameters.AddWithValue("@stock", item.stock);
            cmd.Parameters.AddWithValue("@tax", item.taxcode ?? "");
            cmd.Parameters.AddWithValue("@code", item.code ?? "");
            // The insert runs first, so if it throws, the item list and the map stay unchanged.
            cmd.ExecuteNonQuery();
            App app = Application.Current as App;
            if (app != null) app.itemlistObserv.Add(item);
            if (item.name != null) items[item.name] = item;
        }

        //------------------------------------------------------------ templates

        /// <summary>
        /// Points the templates folder at the "Templates" folder beside the program when the
        /// setting names no existing folder.
        /// </summary>
        public static void updateTemplateFolder()
        {
            // An existing folder is kept; otherwise the setting is replaced and saved straight
            // away.
            if (!String.IsNullOrEmpty(Main.Default.TemplatesFolder) && Directory.Exists(Main.Default.TemplatesFolder))
                return;
            Main.Default.TemplatesFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates");
            Main.Default.Save();
        }

        public static void loadTemplateFiles()
        {
            templates.Clear();
            string folder = Main.Default.TemplatesFolder;
            if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return;
            // Files are listed in path order.
            foreach (string f in Directory.GetFiles(folder).OrderBy(f => f))
            {
                // The extension check ignores case. Only file names are stored, so callers combine
                // them with the folder.
                string ext = Path.GetExtension(f).ToLower();
                if (ext == ".docx" || ext == ".odt")
                    templates.Add(Path.GetFileName(f));
            }
        }

        //------------------------------------------------------------ UI helpers

        /// <summary>
        /// Fills a combo box with the names and a last "Quick Add" button that runs quickAdd.
        /// </summary>
        public static void loadComboWithButton(List<string> list, RoutedEventHandler quickAdd, ComboBox combo)
        {
            // Items cannot be changed while ItemsSource is set, so ItemsSource is cleared first.
            combo.ItemsSource = null;
            combo.Items.Clear();
            foreach (string s in list)
                combo.Items.Add(s);
            Button b = new Button();
            b.Content = "Quick Add";
            b.Click += quickAdd;
            // The button must be the last item; addToCombo inserts new names just before it.
            combo.Items.Add(b);
        }

        /// <summary>
        /// The Quick Add button lives inside the combo's drop-down, so the combo is found by
        /// walking up the logical tree and, where that has no parent, the visual tree.
        /// </summary>
        static ComboBox parentCombo(object sender)
        {
            DependencyObject d = sender as DependencyObject;
            while (d != null && !(d is ComboBox))
                d = LogicalTreeHelper.GetParent(d) ?? VisualTreeHelper.GetParent(d);
            // If the walk finds no combo, the button's parent is tried as an item container, which
            // gives its owning ItemsControl when that is a ComboBox.
            if (d == null && sender is FrameworkElement)
                d = ItemsControl.ItemsControlFromItemContainer(((FrameworkElement)sender).Parent as DependencyObject) as ComboBox;
            return d as ComboBox;
        }

        /// <summary>Puts a newly added name before the Quick Add button and selects it.</summary>
        static void addToCombo(object sender, string name)
        {
            ComboBox combo = parentCombo(sender);
            if (combo == null) return;
            // The drop-down is closed before the selection changes so the button's popup does not
            // stay open over the new selection.
            combo.IsDropDownOpen = false;
            // The new name goes at Count - 1 so that the Quick Add button stays last; Max keeps
            // the index at 0 for an empty combo.
            combo.Items.Insert(Math.Max(combo.Items.Count - 1, 0), name);
            combo.SelectedItem = name;
        }

        /// <summary>Quick Add of a card: asks for the name and type and saves the card.</summary>
        public static void quickAddCard(object sender, RoutedEventArgs e)
        {
            WinTextDialog dlg = new WinTextDialog(true);
            dlg.Title = "New card";
            dlg.AnswerText = "Card name";
            dlg.comboBoxList.ItemsSource = new List<string> { "Customer", "Supplier", "Employee", "Personal" };
            dlg.comboBoxList.SelectedIndex = 0;
            if (dlg.ShowDialog() != true) return;
            string name = dlg.ResponseText.Trim();
            Cards card = new Cards();
            card.id = getNewCardId();
            card.name = name;
            card.cardType = dlg.ListText;
            // The id is taken before the name check. A clash returns before anything is saved, so
            // the id stays unused.
            if (doesCardExist(card))
            {
                Message.ShowInfo("Card name already in use: " + name);
                return;
            }
            DbAccess.CreateCard(card);
            // The map and the shared card list are updated alongside the database so pickers and
            // lookups see the card without a reload.
            cards[name] = card.id.ToString();
            App app = Application.Current as App;
            if (app != null) app.cardListObserv.Add(card);
            addToCombo(sender, name);
        }

        /// <summary>Quick Add of payment terms, for example "14 days".</summary>
        public static void quickAddTerm(object sender, RoutedEventArgs e)
        {
            WinTextDialog dlg = new WinTextDialog();
            dlg.Title = "New terms";
            dlg.AnswerText = "Terms (number of days)";
            if (dlg.ShowDialog() != true) return;
            Term term = new Term();
            term.id = getNewTermId();
            term.desc = dlg.ResponseText.Trim();
            // A description already in the map is only selected; no second row is written.
            if (terms.ContainsKey(term.desc)) { addToCombo(sender, term.desc); return; }
            DbAccess.CreateTerm(term);
            terms[term.desc] = term.id.ToString();
            App app = Application.Current as App;
            if (app != null) app.termlistObserv.Add(term);
            addToCombo(sender, term.desc);
        }

        /// <summary>Quick Add of a payment method.</summary>
        public static void quickAddPay(object sender, RoutedEventArgs e)
        {
            WinTextDialog dlg = new WinTextDialog();
            dlg.Title = "New payment method";
            dlg.AnswerText = "Payment method";
            if (dlg.ShowDialog() != true) return;
            PayMethod p = new PayMethod();
            p.id = getNewPayMethod();
            p.desc = dlg.ResponseText.Trim();
            // An existing description is only selected, the same as for terms.
            if (paymethods.ContainsKey(p.desc)) { addToCombo(sender, p.desc); return; }
            DbAccess.CreatePayMethod(p);
            paymethods[p.desc] = p.id.ToString();
            App app = Application.Current as App;
            if (app != null) app.paymethodslistObserv.Add(p);
            addToCombo(sender, p.desc);
        }

        /// <summary>
        /// Shows the screen tip of a page or window: what it is for, how it affects the accounts
        /// and hints. The tip is set as the element's tool tip; with showNow it also opens at once.
        /// </summary>
        public static void panelAnimation(FrameworkElement target, string title, string subtitle, string purpose, string accounting, string hints, bool showNow = false)
        {
            if (target == null) return;
            StackPanel panel = new StackPanel { MaxWidth = 420 };
            panel.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold, FontSize = 14 });
            panel.Children.Add(new TextBlock { Text = subtitle, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 2, 0, 4) });
            foreach (string part in new[] { purpose, accounting, hints })
                if (!String.IsNullOrEmpty(part))
                    panel.Children.Add(new TextBlock { Text = part.TrimEnd('\n'), TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 2, 0, 2) });
            ToolTip tip = new ToolTip { Content = panel };
            if (target is Window)
            {
                ((Window)target).Loaded += (s, e) =>
                {
                    FrameworkElement content = ((Window)target).Content as FrameworkElement;
                    if (content != null) content.ToolTip = tip;
                    // With showNow the tip is placed on the content and opened at once instead of
                    // waiting for the mouse to hover.
                    if (showNow) { tip.PlacementTarget = content; tip.IsOpen = true; }
                };
            }
            else
            {
                target.ToolTip = tip;
                if (showNow) { tip.PlacementTarget = target; tip.IsOpen = true; }
            }
        }

        /// <summary>Applies the grid font preferences to a grid; the theme name is kept for the grid's view.</summary>
        public static void setTheme(string theme, DataGridControl grid)
        {
            if (grid == null) return;
            // Font settings apply only when the override is on; a size of 0 or less leaves the
            // grid's size alone.
            if (Main.Default.gridfontOverride)
            {
                if (!String.IsNullOrEmpty(Main.Default.gridfontFamily))
                    grid.FontFamily = new FontFamily(Main.Default.gridfontFamily);
                if (Main.Default.gridfontSize > 0)
                    grid.FontSize = Main.Default.gridfontSize;
                grid.FontWeight = Main.Default.gridfontBold ? FontWeights.Bold : FontWeights.Normal;
            }
            grid.Resources["DataGridTheme"] = theme;
        }

        static string settingsFile(string name)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Nominal");
            // For example, the name "sales" gives sales.grid.xml in the Nominal folder under the
            // user's application data.
            return Path.Combine(folder, name + ".grid.xml");
        }

        /// <summary>Saves a grid's column layout under its name in the user's profile.</summary>
        public static void SaveSettings(DataGridControl grid, string name)
        {
            SettingsRepository repository = new SettingsRepository();
            grid.SaveUserSettings(repository, UserSettings.All);
            string file = settingsFile(name);
            // The folder may not exist yet; CreateDirectory does nothing when it does.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // FileMode.Create replaces any earlier layout saved under the same name.
            using (FileStream fs = new FileStream(file, FileMode.Create))
                new System.Xml.Serialization.XmlSerializer(typeof(SettingsRepository)).Serialize(fs, repository);
        }

        public static void loadSettings(DataGridControl grid, string name)
        {
            string file = settingsFile(name);
            if (!File.Exists(file)) return;
            try
            {
                // A layout file with bad XML makes XmlSerializer throw InvalidOperationException,
                // which the catch below takes.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    grid.LoadUserSettings((SettingsRepository)new System.Xml.Serialization.XmlSerializer(typeof(SettingsRepository)).Deserialize(fs), UserSettings.All);
            }
            catch (InvalidOperationException)
            {
                // An unreadable layout file is ignored and the grid keeps its default layout.
            }
        }

        /// <summary>
        /// The elements of type T below parent in the visual tree, depth first. (The parameter is
        /// typed object so that globalvars loads without WPF, which the database tests need.)
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(object parent)
        {
            DependencyObject node = parent as DependencyObject;
            // A parent that is not a DependencyObject yields nothing. The parent itself is never
            // yielded, only the elements below it.
            if (node == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(node, i);
                // T has no constraint, so the cast goes through object.
                if (child is T) yield return (T)(object)child;
                foreach (T t in FindChildren<T>(child)) yield return t;
            }
        }

        /// <summary>
        /// Sums the balances of each folder (Container) account from the accounts below it and
        /// shows every balance in the tree next to the name.
        /// </summary>
        public static decimal calcBalancesInTree(TreeViewItem item)
        {
            Account a = (Account)item.Tag;
            App app = Application.Current as App;
            if (app != null)
                foreach (Account current in app.accountListObserv)
                    if (current.id == a.id) { a = current; item.Tag = a; break; }
            // A folder's own balance is ignored and only the accounts below it count. For example,
            // a folder over accounts of 100 and 50 shows 150, and that total also counts toward
            // the folder above it.
            decimal total = a.type == "Container" ? 0 : a.balance;
            foreach (object child in item.Items)
            {
                TreeViewItem c = child as TreeViewItem;
                if (c != null) total += calcBalancesInTree(c);
            }
            // The "C" format uses the current culture's currency symbol and decimal places.
            item.Header = a.name + "  " + total.ToString("C");
            return total;
        }

        public static bool isValidAmount(string text)
        {
            decimal d;
            // The text must parse as a decimal in the current culture and lie between 0 and
            // int.MaxValue, both included.
            return decimal.TryParse(text, out d) && d >= 0 && d <= int.MaxValue;
        }

        /// <summary>
        /// Checks an Australian Business Number: 11 digits; take 1 from the first digit, weight the
        /// digits 10,1,3,5,7,9,11,13,15,17,19 and the sum must divide by 89.
        /// </summary>
        public static Tuple<bool, string> validateABN(string abn)
        {
            // Spaces are removed first, so "51 824 753 556" is checked as 11 digits. A null counts
            // as empty.
            abn = (abn ?? "").Replace(" ", "");
            if (abn.Length != 11 || !abn.All(char.IsDigit))
                return new Tuple<bool, string>(false, "ABN must have 11 digits");
            int[] weights = { 10, 1, 3, 5, 7, 9, 11, 13, 15, 17, 19 };
            int sum = 0;
            for (int i = 0; i < 11; i++)
                sum += ((abn[i] - '0') - (i == 0 ? 1 : 0)) * weights[i];
            if (sum % 89 != 0)
                return new Tuple<bool, string>(false, "ABN check digits are not valid");
            return new Tuple<bool, string>(true, "");
        }
    }
}
