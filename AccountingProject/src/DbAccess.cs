/*
 * Defines the schema of a Firebird company file as DDL strings and seed rows, plus static methods
 * that read and write each table through the single connection in globalvars.connection.
 * CreateDabasefile or OpenDatabase set up that connection, CreateTablesAndData builds a new file's
 * tables, and CloseDatabase closes and disposes the connection; every other method assumes it is
 * open. Loaders turn reader rows into model objects such as SaleRecord, RegisterTx, Cards and
 * PaySlip, reading several NULL columns as 0 or empty text. Writers build SQL from concatenated
 * values, quoted text and named parameters. BeginTransaction sets the shared transaction field and
 * EndTransaction or RollbackTransaction clears it; only the methods that hand it to their commands
 * take part in it. Most methods catch database errors, show them through Message.Show and return
 * an empty, zero or partial result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Static data-access layer for the company file. Every method runs on the single shared
    /// connection in globalvars.connection, which must already be open.
    /// </summary>
    public static class DbAccess
    {
        /// <summary>
        /// Lookup of two-letter source codes (see insertCodeLookup). The same codes appear in
        /// as_ledger.tx_source and LoadGeneralLedger's filter.
        /// </summary>
        public static string createCodeLookup = "create table as_codelookup(lu_code varchar(2),lu_name varchar(512))";
        /// <summary>
        /// ac_id is the primary key, so CreateAccount fails when the id is already taken.
        /// LoadAllAccounts converts ac_parent and ac_balance without NULL checks, so every account
        /// row needs both.
        /// </summary>
        public static string createAccountTbl = "create table as_accounts(ac_id int not null primary key,ac_parent int,ac_name varchar(512),ac_type varchar(512),ac_group varchar(512),ac_balance decimal(15,4),ac_bas varchar(512))";
        /// <summary>
        /// ca_id is the value that as_locations, as_sales, as_purchases, as_register, as_payslips
        /// and as_leaverecord store to point at a card. No foreign key is declared, so DeleteCard
        /// removes only this row and the rows that hold its id stay in their tables.
        /// </summary>
        public static string createCards = "create table as_cards(ca_id int not null primary key,ca_name varchar(512),ca_type varchar(512),ca_phone varchar(512),ca_altphone varchar(255),ca_fax varchar(255),ca_email varchar(255),ca_website varchar(255),ca_contact varchar(255),ca_altcontact varchar(255),ca_notes varchar(512), ca_image varchar(512))";
        /// <summary>
        /// There is no key on this table, so one card can have any number of location rows.
        /// CreateCardLocation adds them and DeleteCardLocations removes all of them for one ca_id;
        /// together the two calls replace a card's whole set.
        /// </summary>
        public static string createLocations = "create table as_locations(ca_id int,lo_name varchar(255),lo_address varchar(255),lo_city varchar(255),lo_state varchar(255),lo_postcode varchar(255),lo_country varchar(255) )";
        /// <summary>
        /// tx_source holds one of the two-letter codes from as_codelookup. tx_debit and tx_credit
        /// may be NULL; readers treat NULL as 0.
        /// </summary>
        public static string createLedger = "create table as_ledger(tx_id int,tx_source varchar(2), tx_date date,ac_id int, tx_details varchar(512), tx_reference varchar(512), tx_debit decimal(15,4), tx_credit decimal(15,4),tx_taxcode varchar(512),tx_tags varchar(512) )";
        /// <summary>
        /// ta_code is the primary key and holds at most three characters. ta_rate is a float:
        /// LoadTaxCodes turns it into text, and CreateTaxCode and the two update methods send that
        /// text back through a server-side cast.
        /// </summary>
        public static string createTaxCodes = "create table as_taxcodes(ta_code varchar(3) not null primary key,ta_desc varchar(512),ta_type varchar(512),ta_rate float)";
        /// <summary>
        /// SA_TYPE separates invoices ('INVOICE') from quotes. SA_FREIGHT is read back as a
        /// template index, not as a freight amount.
        /// </summary>
        public static string createSales = "CREATE TABLE AS_SALES ( SA_TYPE varchar(255),SA_INVOICEID INTEGER NOT NULL,SA_CARDID INTEGER,SA_TERMID INTEGER,SA_SHIPPING VARCHAR(512), SA_DATE DATE,SA_DUEDATE DATE,SA_SHIPDATE DATE,SA_CUSTPO varchar(512),SA_COMMENT varchar(512),SA_FREIGHT decimal(15,4),SA_GLMEMO varchar(512),SA_PAYMETHOD INT,SA_PAYDETAILS varchar(512),SA_TOTALDUE decimal(15,4),SA_PAID decimal(15,4), PRIMARY KEY (SA_INVOICEID),sa_tags varchar(512) ,SA_EMAILED DATE);";
        /// <summary>
        /// PO_FREIGHT, like SA_FREIGHT, is read back as a template index.
        /// </summary>
        public static string createPurchases = "CREATE TABLE AS_PURCHASES ( PO_ID INTEGER NOT NULL,PO_CARDID INTEGER,PO_TERMID INTEGER,PO_SHIPPING VARCHAR(512), PO_DATE DATE,PO_DUEDATE DATE,PO_SHIPDATE DATE,PO_COMMENT varchar(512),PO_FREIGHT decimal(15,4),PO_GLMEMO varchar(512),PO_PAYMETHOD INT,PO_PAYDETAILS varchar(512),PO_TOTALDUE decimal(15,4),PO_PAID decimal(15,4),po_tags varchar(512), PRIMARY KEY (PO_ID) );";
        /// <summary>
        /// Each row is one line of a sale, tied to AS_SALES by SI_INVOICEID. SI_ITEMTYPE 1 is read
        /// back as Item and 2 as Service. SI_ITEMID and SI_ACCOUNTID are outer-joined on load, so a
        /// line still loads when its item or account row is gone.
        /// </summary>
        public static string createSaleItems = "CREATE TABLE AS_SALEITEMS (  SI_INVOICEID INTEGER NOT NULL,SI_ACCOUNTID INTEGER NOT NULL, SI_ITEMTYPE INTEGER,  SI_ITEMID INTEGER,  SI_DESC varchar(512),  SI_QTY decimal(15,4),  SI_PRICE decimal(15,4),SI_AMOUNT   decimal(15,4),SI_TAXCODE VARCHAR(512))";
       
        
        /// <summary>
        /// Each row is one line of a purchase, tied to AS_PURCHASES through the shared PO_ID value.
        /// The PO_ITEMTYPE codes mean the same as SI_ITEMTYPE in sale lines.
        /// </summary>
        public static string createPurchaseItems = "CREATE TABLE AS_PURCHASEITEMS (  PO_ID INTEGER NOT NULL,PO_ACCOUNTID INTEGER NOT NULL,PO_ITEMTYPE INTEGER,  PO_ITEMID INTEGER, PO_DESC varchar(512),  PO_QTY decimal(15,4),  PO_PRICE decimal(15,4),PO_AMOUNT   decimal(15,4),PO_TAXCODE VARCHAR(512))";
        /// <summary>
        /// te_id is the value that SA_TERMID and PO_TERMID hold. LoadInvoicesByType and
        /// LoadPurchases inner-join on it, so a sale or purchase is listed only when its term row
        /// exists.
        /// </summary>
        public static string createTerms = "create table AS_TERMS ( te_id integer,te_desc varchar(512) )";
        /// <summary>
        /// pa_id is the value that SA_PAYMETHOD and PO_PAYMETHOD hold. The inner join in the sale
        /// and purchase loaders needs a matching row, and the payment update methods write this id.
        /// </summary>
        public static string createPayMethods = "create table AS_PAYMETHOD ( pa_id integer,pa_desc varchar(512) )";
        /// <summary>
        /// it_selling, it_buying and it_tracking are 0/1 flags. UpdateItem writes them with
        /// Convert.ToInt32 of a bool and LoadItems reads them back with Convert.ToBoolean.
        /// </summary>
        public static string createItems = "create table AS_ITEMS ( it_id integer,it_name varchar(512),it_type varchar(512),it_sellprice decimal(15,4) ,it_buyprice decimal(15,4),it_selling int,it_buying int,it_tracking int,it_stock int,it_taxcode varchar(255), it_code varchar(255))";
        /// <summary>
        /// Key/value settings table with no key constraint. Each key keeps a single row only while
        /// callers write through SaveSetting; InsertKeyValue adds a row unconditionally.
        /// </summary>
        public static string createGeneral = "create table AS_GENERAL ( ge_key varchar(512), ge_value varchar(512) )";
        /// <summary>
        /// Either rg_deposit or rg_withdrawal is set. LoadRegister decides Receive or Spend from
        /// which of the two is non-NULL.
        /// </summary>
        public static string createRegister = "create table as_register(rg_id int,rg_date date,rg_cardid int,rg_accountid int,rg_payeepayor varchar(512),rg_memo varchar(512), rg_reference varchar(512), rg_paymethod int,RG_PAYDETAILS varchar(512),rg_deposit decimal(15,4),rg_withdrawal decimal(15,4),rg_tags varchar(512))";
        /// <summary>
        /// rg_id ties each line to its as_register header by value; there is no line id.
        /// LoadRegisterItems and LoadCachedRegisterItems inner-join rg_accountid to as_accounts.
        /// </summary>
        public static string createRegisterItems = "create table as_registeritems(rg_id int,rg_note varchar(512),rg_accountid int,rg_amount decimal(15,4),rg_taxcode varchar(512))";
        /// <summary>
        /// CreateEmployee inserts by position with no column list, so its values must follow this
        /// exact column order. The tenth value it supplies, the card id, lands in EM_MANAGERID.
        /// </summary>
        public static string createEmployee = "CREATE TABLE AS_EMPLOYEE ( EM_ID INTEGER NOT NULL, EM_MARTIALSTATUS integer, EM_DOB DATE, EM_GENDER integer, EM_HIREDATE DATE, EM_FIREDATE DATE, EM_EMPLOYMENT integer, EM_TITLE VARCHAR(255), EM_DEPARTMENT VARCHAR(255), EM_MANAGERID INTEGER, EM_WAGETYPE integer, EM_WAGEFIGURE Float, EM_PAYFREQUENCY integer, EM_BANKNAME VARCHAR(512), EM_ACCOUNTNAME VARCHAR(512), EM_ACCOUNTNUM VARCHAR(512), EM_BSBNUM VARCHAR(512), EM_WAGESACCOUNTID integer, EM_TAXSCALE INTEGER, EM_TAXHELP INTEGER, EM_TAXSFSS INTEGER, EM_TAXCDEP INTEGER, EM_TFN VARCHAR(512), EM_SUPERRATE  decimal(15,4), EM_FUNDNAME VARCHAR(512), EM_FUNDNUMBER VARCHAR(512), PRIMARY KEY (EM_ID))";
        /// <summary>
        /// PC_TYPE holds the CycleType enum as an integer. PC_PAYDATE stays NULL from
        /// CreatePayCycle until UpdatePayCyclePayDate sets it; UpdatePayCyclePayDateNull clears it
        /// again.
        /// </summary>
        public static string createPayCycles = "CREATE TABLE AS_PAYCYCLES ( PC_ID    INTEGER NOT NULL, PC_TYPE    INTEGER, PC_FROMDATE   DATE, PC_TODATE   DATE, PC_PAYDATE   DATE, PRIMARY KEY (PC_ID))";
        /// <summary>
        /// One slip is identified by PS_CYCLEID plus PS_CARDID, the pair that UpdatePaySlip and
        /// DeletePaySlip filter on. The amounts are FLOAT and LoadPaySlips reads them back as
        /// decimal.
        /// </summary>
        public static string createPaySlips = "CREATE TABLE AS_PAYSLIPS (  PS_CYCLEID    INTEGER NOT NULL, PS_CARDID   INTEGER NOT NULL, PS_GROSS    FLOAT, PS_PAYG    FLOAT, PS_SUPER   FLOAT, PS_ADDITION FLOAT, PS_DEDUCTION FLOAT, PS_NET   FLOAT, PS_BASE FLOAT, PS_POSTADDITION FLOAT,PS_POSTDEDUCTION float )";
        /// <summary>
        /// lt_ispaid and lt_isvisible are 0/1 flags; LoadLeaveTypes maps them to PaidLeave and
        /// ShowPaySlip.
        /// </summary>
        public static string createLeaveTypes = "create table as_leavetypes(lt_id int not null primary key, lt_name varchar(512) not null ,lt_hours decimal(15,4),lt_ispaid int,lt_isvisible int)";
        /// <summary>
        /// lt_id points at as_leavetypes and em_id holds a card id; LoadLeaveRecords joins on both.
        /// lr_id is not declared unique.
        /// </summary>
        public static string createLeaveRecord = "create table as_leaverecord(lr_id int not null,lt_id int not null, em_id int,lr_fromdate DATE, lr_todate DATE, lr_hours decimal(15,4))";
        /// <summary>
        /// Imported bank lines. There is no id column, so UpdateBankRegister finds a line by its
        /// date, payer and amount, and DeleteBankRegister removes lines by date range and account.
        /// </summary>
        public static string createBankRegister = "CREATE TABLE AS_BANKREGISTER (bt_amount decimal(15,4),bt_category varchar(512),bt_clearedstatus varchar(512),bt_date DATE,bt_memo varchar(512),bt_number varchar(512),bt_payer varchar(512),bt_accountid integer)";
        /// <summary>
        /// SP_ID is the primary key, so CreateSupplier fails on an id that is already stored.
        /// </summary>
        public static string createSupplier = "CREATE TABLE AS_SUPPLIER( SP_ID INTEGER NOT NULL, SP_BANKNAME VARCHAR(512), SP_ACCOUNTNAME VARCHAR(512), SP_ACCOUNTNUM VARCHAR(512), SP_BSBNUM VARCHAR(512),SP_ABN VARCHAR(512), PRIMARY KEY (SP_ID))";
        /// <summary>
        /// Each row holds one employee's hours split across seven day columns from TS_STARTDATE,
        /// plus a total and a status.
        /// </summary>
        public static string createTimeSheets = "CREATE TABLE AS_TIMESHEET( TS_STARTDATE date not null, TS_EMPLOYEEID INT not null,TS_CUSTOMERID INT,TS_ACCOUNTID INT,TS_TAG VARCHAR(512), TS_ITEMID INT,TS_HOURSMON decimal(15,4),TS_HOURSTUE decimal(15,4),TS_HOURSWED decimal(15,4),TS_HOURSTHU decimal(15,4),TS_HOURSFRI decimal(15,4),TS_HOURSSAT decimal(15,4),TS_HOURSSUN decimal(15,4),TS_HOURSTOTAL decimal(15,4),TS_STATUS INT)";
        /// <summary>
        /// Each row pairs an item id with an account id; the table declares no key.
        /// </summary>
        public static string createItemAsset = "create table AS_ITEMASSET ( it_id integer,it_assetaccount integer)";
        /// <summary>
        /// Keyed by bt_memo. The importer looks up a bank line's text here to prefill a register
        /// transaction.
        /// </summary>
        public static string createImportKeywords = "create table as_importkeywords(bt_memo varchar(512),rg_cardid int,rg_payeepayor varchar(512),rg_memo varchar(512), rg_tags varchar(512),rg_accountid int,rg_taxcode varchar(512))";
        /// <summary>
        /// recorded is NOT NULL. LoadCurrentAuditTrail reads every row into JSON and then deletes
        /// them all.
        /// </summary>
        public static string createAuditTrail = "create table as_audit(recorded timestamp not null, username varchar(512), module varchar(512), actionname varchar(512), card varchar(512) ,description varchar(512))";
 
        /// <summary>
        /// LoadPublicHolidays reads these columns by position, so their order here is part of its
        /// contract.
        /// </summary>
        public static string createPublicHolidays = "create table as_holidays(hl_name varchar(512),hl_state varchar(512),hl_day date)";
        /// <summary>
        /// There is no id column: DeleteTask and UpdateTask find a task by ta_name plus ta_type,
        /// and CreateTask does not check whether that pair already exists.
        /// </summary>
        public static string createTasks = "create table as_tasks(ta_name varchar(512),ta_type varchar(512),ta_hours int,ta_param1 varchar(512),ta_param2 varchar(512),ta_param3 varchar(512),ta_param4 varchar(512),ta_param5 varchar(512),ta_lastrun timestamp,ta_laststatus varchar(512))";
        /// <summary>
        /// ta_record holds up to 32000 characters of result text. Rows are added one per run and
        /// are matched to a task by name and type only.
        /// </summary>
        public static string createTaskResults = "create table as_taskresult(ta_name varchar(512),ta_type varchar(512),ta_run timestamp,ta_record varchar(32000))";
        /// <summary>
        /// SY_TIMESTAMP defaults to the server's 'NOW' at insert time.
        /// </summary>
        public static string createSynchronise = "CREATE TABLE AS_SYNCHRONISE ( SY_TIMESTAMP   TIMESTAMP DEFAULT 'NOW' NOT NULL,SY_RECORDTYPE  VARCHAR(32) NOT NULL,SY_ACTION      VARCHAR(32),SY_RECORDID    INTEGER,SY_RECORDDATA  VARCHAR(16384))";
        /// <summary>
        /// CreateTablesAndData runs these one statement at a time. as_codelookup has no key, so
        /// running them again adds duplicate rows instead of failing.
        /// </summary>
        public static string[] insertCodeLookup = { "insert into as_codelookup values('RT','Return')", "insert into as_codelookup values('IV','Invoice')", "insert into as_codelookup values('CN','Credit Note')", "insert into as_codelookup values('GL','General Ledger')",
                                                  "insert into as_codelookup values('CR','Credit')",
                                                  "insert into as_codelookup values('PM','Payment')",
                                                  "insert into as_codelookup values('PO','Purchase')",
                                                  "insert into as_codelookup values('RM','Receive Money')","insert into as_codelookup values('PR','Payroll')", 
                                                 "insert into as_codelookup values('SM','Spend Money')"};
        /// <summary>
        /// Columns are id, name, entitled hours, paid flag and payslip-visible flag; the flags are
        /// stored as 0/1.
        /// </summary>
        public static string[] insertLeaveTypes = { "insert into as_leavetypes values(1,'Annual Leave',152,1,1)", "insert into as_leavetypes values(2,'Carer Leave',76,1,1)", 
                              "insert into as_leavetypes values(3,'Unpaid',0,0,0)" };
        /// <summary>
        /// ta_code is the primary key, so reseeding into an existing file fails on the first
        /// duplicate code.
        /// </summary>
        public static string[] insertTaxCodes = { "insert into as_taxcodes values('GST','Goods & Service Tax','GST',10)", "insert into as_taxcodes values('ABN','No ABN witholding','ABN/TFN',48.5)", 
                                                "insert into as_taxcodes values('FRE','GST Free','GST',0)", "insert into as_taxcodes values('GNR','Not Registered for GST','GST',0)", 
                                                "insert into as_taxcodes values('N-T','Not Reportable','GST',0)", "insert into as_taxcodes values('VWH','Voluntary Witholding','Witholding',20)", 
                                                "insert into as_taxcodes values('CAF','Capital Aquisition GST Free','GST',0)","insert into as_taxcodes values('CAG','Capital Aquisition GST','GST',10)" };
        /// <summary>
        /// The number of days appears only in each description text; te_id is the value that sales
        /// and purchases store.
        /// </summary>
        public static string[] insertTerms = { "insert into as_terms values(1,'7 days')", "insert into as_terms values(2,'30 days')", "insert into as_terms values(3,'60 days')" }; 
        /// <summary>
        /// Id 0 ('None') gives invoices and purchases with no payment a row to inner-join to in
        /// LoadInvoicesByType and LoadPurchases.
        /// </summary>
        public static string[] insertPayMethods = { "insert into as_paymethod values(0,'None')", "insert into as_paymethod values(1,'Cash')", "insert into as_paymethod values(2,'Cheque')", "insert into as_paymethod values(3,'American Express')", 
                                                  "insert into as_paymethod values(5,'Bank Card')", "insert into as_paymethod values(6,'Diners Club')", 
                                                  "insert into as_paymethod values(7,'Master Card')","insert into as_paymethod values(8,'Money Order')", "insert into as_paymethod values(9,'EFTPOS')", 
                                                  "insert into as_paymethod values(10,'PayPal')","insert into as_paymethod values(11,'Visa')"};
        /// <summary>
        /// Shared transaction. Methods that check it enlist their commands when it is set; the
        /// others run outside it. Only BeginTransaction, RollbackTransaction and EndTransaction
        /// change it.
        /// </summary>
        public static FbTransaction transaction = null;
        /// <summary>
        /// Builds a new company file: every table first, then the seed rows, then indexes. The seed
        /// inserts need their tables to exist. There is no transaction, so a failure part way
        /// leaves the earlier tables and rows in place and the exception reaches the caller.
        /// </summary>
        public static void CreateTablesAndData()
        {
            // A single command object runs every statement; only its CommandText changes between
            // runs. It is created without a transaction.
            FbCommand cmd; //send creatuion query
            cmd = new FbCommand(createAccountTbl, globalvars.connection); cmd.ExecuteNonQuery();
            cmd.CommandText = createCodeLookup; cmd.ExecuteNonQuery();
            cmd.CommandText = createCards; cmd.ExecuteNonQuery();
            cmd.CommandText = createLocations; cmd.ExecuteNonQuery();
            cmd.CommandText = createLedger; cmd.ExecuteNonQuery();
            cmd.CommandText = createTaxCodes; cmd.ExecuteNonQuery();
            cmd.CommandText = createSales; cmd.ExecuteNonQuery();
            cmd.CommandText = createSaleItems; cmd.ExecuteNonQuery();
            cmd.CommandText = createPurchases; cmd.ExecuteNonQuery();
            cmd.CommandText = createPurchaseItems; cmd.ExecuteNonQuery();
            cmd.CommandText = createTerms; cmd.ExecuteNonQuery();
            cmd.CommandText = createPayMethods; cmd.ExecuteNonQuery();
            cmd.CommandText = createItems; cmd.ExecuteNonQuery();
            cmd.CommandText = createGeneral; cmd.ExecuteNonQuery();
            cmd.CommandText = createRegister; cmd.ExecuteNonQuery();
            cmd.CommandText = createRegisterItems; cmd.ExecuteNonQuery();
            cmd.CommandText = createEmployee; cmd.ExecuteNonQuery();
            cmd.CommandText = createPayCycles; cmd.ExecuteNonQuery();
            cmd.CommandText = createPaySlips; cmd.ExecuteNonQuery();
            cmd.CommandText = createBankRegister; cmd.ExecuteNonQuery();
            cmd.CommandText = createSupplier; cmd.ExecuteNonQuery();
            cmd.CommandText = createTimeSheets; cmd.ExecuteNonQuery();
            cmd.CommandText = createItemAsset; cmd.ExecuteNonQuery();
            cmd.CommandText = createImportKeywords; cmd.ExecuteNonQuery();
            cmd.CommandText = createLeaveTypes; cmd.ExecuteNonQuery();
            cmd.CommandText = createLeaveRecord; cmd.ExecuteNonQuery();
            cmd.CommandText = createAuditTrail; cmd.ExecuteNonQuery();
            cmd.CommandText = createPublicHolidays; cmd.ExecuteNonQuery();
            cmd.CommandText = createTasks; cmd.ExecuteNonQuery();
            cmd.CommandText = createTaskResults; cmd.ExecuteNonQuery();
            cmd.CommandText = createSynchronise; cmd.ExecuteNonQuery();
            
            // Default chart of accounts comes from globalvars. It must be loaded before any ledger
            // or register rows refer to account ids.
            for (int i = 0; i < globalvars.insertAccounts.Count(); i++)
            {
                // Each entry is a complete insert statement and runs exactly as written.
                cmd.CommandText = globalvars.insertAccounts[i];
                cmd.ExecuteNonQuery();
            }
            // No foreign keys are declared, so the seed tables do not depend on one another and
            // their insert order could change without effect.
            for (int i = 0; i < insertTaxCodes.Count(); i++)
            {
                cmd.CommandText = insertTaxCodes[i];
                cmd.ExecuteNonQuery();
            }
            for (int i = 0; i < insertLeaveTypes.Count(); i++)
            {
                cmd.CommandText = insertLeaveTypes[i];
                cmd.ExecuteNonQuery();
            }
            for (int i = 0; i < insertCodeLookup.Count(); i++)
            {
                cmd.CommandText = insertCodeLookup[i];
                cmd.ExecuteNonQuery();
            }
            for (int i = 0; i < insertTerms.Count(); i++)
            {
                cmd.CommandText = insertTerms[i];
                cmd.ExecuteNonQuery();
            }
            for (int i = 0; i < insertPayMethods.Count(); i++)
            {
                cmd.CommandText = insertPayMethods[i];
                cmd.ExecuteNonQuery();
            }
            // Indexes are built after the seed rows are inserted.
            Upgrades.createindexes();
        }
        /// <summary>
        /// Replaces the contents of records with the lines of one purchase. Clearing happens only
        /// after the query succeeds, so a query error leaves the previous list intact.
        /// </summary>
        public static void loadPurchaseItems(int textPurchaseId, BindingList<SaleItem> records)
        {
            // The FbException handler below covers both the query and the row reads. Lines already
            // added when a read fails stay in records.
            try
            {
                // Outer joins keep lines whose item or account no longer exists. IT_NAME and
                // AC_NAME then come back NULL and become empty strings.
                string query1 = @"select AC_NAME,PO_ITEMTYPE,
                            IT_NAME,PO_DESC,PO_QTY,PO_PRICE,PO_AMOUNT,PO_TAXCODE
                        from as_purchaseitems LEFT OUTER JOIN AS_ITEMS ON (AS_PURCHASEITEMS.PO_ITEMID = AS_ITEMS.IT_ID) LEFT OUTER JOIN AS_ACCOUNTS ON (AS_PURCHASEITEMS.PO_ACCOUNTID = AS_ACCOUNTS.AC_ID)
                        where PO_ID=" + textPurchaseId;
                // The command is built without the shared transaction, so lines inserted by an
                // open, uncommitted transaction on another command are not part of this read.
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                records.Clear();
                while (reader.Read())
                {

                    // Only str1 of the line's account is filled, because the join returns just the
                    // account name.
                    SaleItem it = new SaleItem();
                    it.account.str1 = reader["AC_NAME"].ToString();
                    it.amount = System.Convert.ToDecimal(reader["PO_AMOUNT"].ToString());
                    it.desc = reader["PO_DESC"].ToString();
                    it.item = reader["IT_NAME"].ToString();
                    // NULL price or quantity is read as 0. PO_AMOUNT has no such check, so a NULL
                    // amount makes Convert throw.
                    if (reader["PO_PRICE"].GetType() == typeof(System.DBNull))
                    {
                        it.price = 0;
                    }
                    else
                    {
                        it.price = System.Convert.ToDecimal(reader["PO_PRICE"]);
                    }
                    if (reader["PO_QTY"].GetType() == typeof(System.DBNull))
                    {
                        it.quantity = 0;
                    }
                    else
                    {
                        it.quantity = System.Convert.ToDecimal(reader["PO_QTY"]);
                    }
                    it.taxCode = reader["PO_TAXCODE"].ToString();
                    // Item type code 1 is Item, 2 is Service, and any other value is Other.
                    if (System.Convert.ToInt32(reader["PO_ITEMTYPE"]) == 1)
                        it.type = "Item";
                    else if (System.Convert.ToInt32(reader["PO_ITEMTYPE"]) == 2)
                        it.type = "Service";
                    else
                        it.type = "Other";


                    // Adding to a BindingList raises a ListChanged event for each line, so
                    // anything bound to records sees the lines one at a time.
                    records.Add(it);
                }
            }
            catch (FbException ex)
            {
                // The method returns normally after the message. A caller gets no signal except
                // that records is empty or still holds the previous purchase's lines.
                Message.Show("Error while loading purchase items\n", ex.Message);
            }
        }
        /// <summary>
        /// res is the fallback: it is returned unchanged when the table is empty (max gives NULL)
        /// or when the query fails.
        /// </summary>
        public static int GetMaxRegisterId(int res)
        {
            try
            {
                // Returns the highest stored id, not the next free one. With ids 1, 2 and 7 in the
                // table it returns 7, and the caller has to add to it.
                string query1 = "select max(rg_id) as id from as_register";
                FbCommand cmd;
                // Runs inside the shared transaction when one is open, so ids inserted earlier in
                // that transaction are counted.
                if (transaction != null)
                {
                    cmd = new FbCommand(query1, globalvars.connection, transaction);
                }
                else
                {
                    cmd = new FbCommand(query1, globalvars.connection);
                }
                // An aggregate query returns one row even when the table is empty, so HasRows is
                // true here and the DBNull check below covers the empty table.
                FbDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    if (reader["id"].GetType() != typeof(System.DBNull))
                    {
                        res = System.Convert.ToInt32(reader["id"]);
                    }
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while selecting max from as_register\n", ex.Message);
                // The fallback passed in by the caller is returned unchanged.
                return res;
            }
            return res; ;
        }
        /// <summary>
        /// Same shape as loadPurchaseItems, but reads the sale-item columns for one invoice.
        /// </summary>
        public static void loadSaleItems(int textInvoiceId, BindingList<SaleItem> records)
        {
            // Any FbException is caught below. When the query fails, records keeps its old
            // contents; when a later read fails, it holds the lines read so far.
            try
            {
                string query1 = @"select AC_NAME,SI_ITEMTYPE,
                            IT_NAME,SI_DESC,SI_QTY,SI_PRICE,
                            SI_AMOUNT,SI_TAXCODE
                        from as_saleitems LEFT OUTER JOIN AS_ITEMS ON (AS_SALEITEMS.SI_ITEMID = AS_ITEMS.IT_ID) LEFT OUTER JOIN AS_ACCOUNTS ON (AS_SALEITEMS.SI_ACCOUNTID = AS_ACCOUNTS.AC_ID)
                        where SI_INVOICEID=" + textInvoiceId;
                // This runs outside the shared transaction.
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                records.Clear();

                while (reader.Read())
                {

                    SaleItem it = new SaleItem();
                    it.account.str1 = reader["AC_NAME"].ToString();
                    // The amount is converted from its text form, while price and quantity below
                    // are converted from the column values directly.
                    it.amount = System.Convert.ToDecimal(reader["SI_AMOUNT"].ToString());
                    it.desc = reader["SI_DESC"].ToString();
                    it.item = reader["IT_NAME"].ToString();
                    // A NULL price or quantity becomes 0, in the same way as in loadPurchaseItems.
                    if (reader["SI_PRICE"].GetType() == typeof(System.DBNull))
                    {
                        it.price = 0;
                    }
                    else
                    {
                        it.price = System.Convert.ToDecimal(reader["SI_PRICE"]);
                    }
                    if (reader["SI_QTY"].GetType() == typeof(System.DBNull))
                    {
                        it.quantity = 0;
                    }
                    else
                    {
                        it.quantity = System.Convert.ToDecimal(reader["SI_QTY"]);
                    }
                    it.taxCode = reader["SI_TAXCODE"].ToString();
                    // Example: a stored item type of 3, or of 0, gives the type Other.
                    if (System.Convert.ToInt32(reader["SI_ITEMTYPE"]) == 1)
                        it.type = "Item";
                    else if (System.Convert.ToInt32(reader["SI_ITEMTYPE"]) == 2)
                        it.type = "Service";
                    else
                        it.type = "Other";


                    // records is the BindingList passed in, often a SaleRecord's own line list, so
                    // it is filled in place.
                    records.Add(it);
                }
            }
            catch (FbException ex)
            {
                // The method returns normally after the message, as loadPurchaseItems does.
                Message.Show("Error while loading saleitems\n", ex.Message);
            }
        }
        public static void DeleteImportKeyword(string memo)
        {
            try
            {
                // Removes every keyword row with this exact text. Because LoadImportKeywords keeps
                // only the first row for each text, this also removes the duplicate rows it was
                // hiding.
                string query = "delete from as_importkeywords where bt_memo=@memo";
                FbCommand cmd = new FbCommand(query, globalvars.connection);
                // A null memo is sent as an empty string, so it matches rows whose bt_memo is
                // empty and never rows where bt_memo is NULL.
                cmd.Parameters.Add("@memo", memo ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any exception type is caught here, not only database errors.
                Message.Show("Error while deleting Basic Transaction to Register Transaction", ex.Message);
            }
        }
        public static void DeleteBankRegister(string dt1, string dt2, int accountId)
        {
            try
            {
                // Dates arrive as text and are cast on the server. The range is inclusive at both
                // ends and limited to one account.
                string query1 = @"delete FROM AS_BANKREGISTER A  where bt_date>=cast(@dt1 as varchar(512)) and bt_date<=cast(@dt2 as varchar(512)) and bt_accountid=" + accountId;
                // accountId is an int and is appended into the SQL; the two date strings are bound
                // as parameters.
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                // dt1 and dt2 must be date text that Firebird can convert, in the same
                // day.month.year form that other methods build with dd.MM.yyyy. Text it cannot
                // convert raises an FbException, which is caught below.
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading bank transactions\n", ex.Message);
            }
        }

        public static void UpdateBankRegister(QifApi.Transactions.BasicTransaction bt)
        {
            try
            {
                // A null status or number is stored as an empty string, not NULL.
                string status = bt.ClearedStatus;
                string ck_ref = bt.Number;

                // Matches the bank row on date, payer and amount. Every row that shares all three
                // is updated.
                string query1 = "update as_bankregister set bt_clearedstatus=@status,bt_number=@number" +
                                " where bt_date='" + bt.Date.ToString("dd.MM.yyyy") + "' and bt_payer=@payer and bt_amount=" + bt.Amount;
                // The date literal uses dd.MM.yyyy, which Firebird reads as day, month, year. The
                // amount is appended through decimal.ToString.
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@status", status ?? string.Empty);
                cmd.Parameters.Add("@number", ck_ref ?? string.Empty);
                // A null payee is sent as an empty string, so it never matches a row whose
                // bt_payer is NULL.
                cmd.Parameters.Add("@payer", bt.Payee ?? string.Empty);
                // Matching no row is not an error; the update simply changes nothing and no
                // message is shown.
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while trying to save cleared status\n", ex.Message);
            }
        }
        public static void DeleteTask(Task tsk)
        {
            try
            {
                // Only the task row is removed. Its rows in as_taskresult stay, and
                // LoadTaskResults still returns them for the same name and type.
                string cmdstr = "delete from as_tasks where ta_name=@name and ta_type=@type";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@name", tsk.Name ?? string.Empty);
                cmd.Parameters.Add("@type", tsk.Type ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting background task\n", ex.Message);
            }
        }
        /// <summary>
        /// Returns an empty string on success and the error text on failure. Unlike most methods
        /// here it shows no message box.
        /// </summary>
        public static string UpdateTask(Task tsk)
        {
            try
            {
                // Tasks are identified by name plus type; there is no separate id.
                string cmdstr = "update as_tasks set ta_lastrun='" + tsk.LastRun.ToString("dd.MM.yyyy HH:mm") + "', ta_laststatus=@status where ta_name=@name and ta_type=@type";
                // LastRun is written as text to the minute, so the seconds are dropped: a run at
                // 14:05:59 is stored as 14:05.
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@status", tsk.LastStatus ?? string.Empty);
                cmd.Parameters.Add("@name", tsk.Name ?? string.Empty);
                cmd.Parameters.Add("@type", tsk.Type ?? string.Empty);
                cmd.ExecuteNonQuery();
                // An empty return means success; a caller shows or logs any non-empty return as
                // the error text.
                return string.Empty;
            }
            catch (FbException ex)
            {
                // Only FbException is turned into text; any other exception reaches the caller.
                return ("Error while updating background task\n" + ex.Message);
            }
        }
        /// <summary>
        /// Each call adds a new row; results are never overwritten.
        /// </summary>
        public static void CreateTaskResult(Task tsk, DateTime run, string record)
        {
            try
            {
                // Parameters are bound by name, so the order of the Add calls below does not have
                // to match their order in the SQL.
                string cmdstr = "insert into as_taskresult(ta_name ,ta_type ,ta_run,ta_record) values" +
                                     "(@name,@type,@run,@record)";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                // These values are passed without the ?? string.Empty fallback that the other
                // methods use.
                cmd.Parameters.Add("@record", record);
                cmd.Parameters.Add("@name", tsk.Name);
                cmd.Parameters.Add("@type", tsk.Type);
                // run is bound as a DateTime, so ta_run keeps its full time instead of the minute
                // text stored in ta_lastrun.
                cmd.Parameters.Add("@run", run);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting background task\n", ex.Message);
            }
        }
        public static List<string> LoadTaskResults(string name, string type)
        {
            List<string> lst = new List<string>();
            try
            {
                // There is no ORDER BY, so results come back in no set order. ta_run is not
                // selected, so callers get only the record text.
                string cmdstr = "select ta_record from as_taskresult where ta_name=@name and ta_type=@type";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@name", name ?? string.Empty);
                cmd.Parameters.Add("@type", type ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Column 0 is ta_record, the only column selected.
                    lst.Add(reader[0].ToString());
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting background task\n", ex.Message);
            }
            // On error the list holds the results read before the failure.
            return lst;
        }
        public static void CreateTask(Task tsk)
        {
            try
            {
                // ta_hours is an int and is appended directly. ta_lastrun is written as
                // minute-precision text in the same form that UpdateTask uses.
                string cmdstr = "insert into as_tasks(ta_name ,ta_type ,ta_hours ,ta_param1 ,ta_param2 ,ta_param3,ta_param4,ta_param5,ta_lastrun,ta_laststatus) values(" +
                                    "@name,@type," + tsk.Hours + ",@param1,@param2,@param3,@param4,@param5,'" + tsk.LastRun.ToString("dd.MM.yyyy HH:mm") + "',@status)";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                // Every text field falls back to an empty string, so a task saved with a null
                // parameter loads back as an empty string rather than leaving loadTasks' default
                // in place.
                cmd.Parameters.Add("@name", tsk.Name ?? string.Empty);
                cmd.Parameters.Add("@type", tsk.Type ?? string.Empty);
                cmd.Parameters.Add("@param1", tsk.Param1 ?? string.Empty);
                cmd.Parameters.Add("@param2", tsk.Param2 ?? string.Empty);
                cmd.Parameters.Add("@param3", tsk.Param3 ?? string.Empty);
                cmd.Parameters.Add("@param4", tsk.Param4 ?? string.Empty);
                cmd.Parameters.Add("@param5", tsk.Param5 ?? string.Empty);
                cmd.Parameters.Add("@status", tsk.LastStatus ?? string.Empty);
                // Saving the same name and type twice stores two rows, and DeleteTask and
                // UpdateTask then act on both.
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting background task\n", ex.Message);
            }
        }
        /// <summary>
        /// A NULL param column leaves the Task property at its default instead of setting it to an
        /// empty string.
        /// </summary>
        public static List<Task> loadTasks()
        {
            List<Task> lst = new List<Task>();
            try
            {
                // Reads every stored task, with no filter and no order.
                string qry = "select ta_name ,ta_type ,ta_hours ,ta_param1 ,ta_param2 ,ta_param3,ta_param4,ta_param5,ta_lastrun,ta_laststatus from as_tasks";
                FbCommand cmd = new FbCommand(qry, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Task tsk = new Task();
                    // Hours and last run are converted without NULL checks. CreateTask writes both
                    // columns on every insert.
                    tsk.Hours = System.Convert.ToInt32(reader["ta_hours"]);
                    tsk.LastRun = System.Convert.ToDateTime(reader["ta_lastrun"]);
                    tsk.LastStatus = reader["ta_laststatus"].ToString();
                    tsk.Name = reader["ta_name"].ToString();
                    if (reader["ta_param1"].GetType() != typeof(System.DBNull))
                        tsk.Param1 = reader["ta_param1"].ToString();
                    if (reader["ta_param2"].GetType() != typeof(System.DBNull))
                        tsk.Param2 = reader["ta_param2"].ToString();
                    if (reader["ta_param3"].GetType() != typeof(System.DBNull))
                        tsk.Param3 = reader["ta_param3"].ToString();
                    if (reader["ta_param4"].GetType() != typeof(System.DBNull))
                        tsk.Param4 = reader["ta_param4"].ToString();
                    if (reader["ta_param5"].GetType() != typeof(System.DBNull))
                        tsk.Param5 = reader["ta_param5"].ToString();
                    tsk.Type = reader["ta_type"].ToString();
                    // Type is set last, after the parameters, from the ta_type column.
                    lst.Add(tsk);
                }
            }
            catch (FbException ex)
            {
                // The message box is shown only on an STA (UI) thread, because task loading can
                // also run on a background thread.
                if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    Message.Show("Error while loading background tasks\n", ex.Message);
            }
            // On error the list holds the tasks read before the failure.
            return lst;
        }
        /// <summary>
        /// Only rows whose account name matches bankAccount exactly are returned, ordered by date.
        /// </summary>
        public static System.Collections.Generic.List<QifApi.Transactions.BasicTransaction> LoadBasicTransactions(string dt1, string dt2, string bankAccount)
        {
            System.Collections.Generic.List<QifApi.Transactions.BasicTransaction> lst = new System.Collections.Generic.List<QifApi.Transactions.BasicTransaction>();
            try
            {
                // as_accounts is joined only to filter on the account name. bt_accountid is
                // selected but not copied into the result.
                string query1 = @"select bt_amount,bt_category,bt_clearedstatus,bt_date,bt_memo,bt_number,bt_payer,bt_accountid 
                        FROM  AS_BANKREGISTER A  
                        INNER JOIN AS_ACCOUNTS R ON (R.AC_ID = A.BT_ACCOUNTID)  
                        where ac_name=@account and bt_date>=cast(@dt1 as varchar(512)) and bt_date<=cast(@dt2 as varchar(512))  order by bt_date";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                // The account name is matched exactly, so a difference in case or spacing returns
                // no rows.
                cmd.Parameters.Add("@account", bankAccount ?? string.Empty);
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    // Amount and date are converted without NULL checks.
                    QifApi.Transactions.BasicTransaction bt = new QifApi.Transactions.BasicTransaction();
                    bt.Amount = System.Convert.ToDecimal(reader["bt_amount"]);
                    bt.Category = reader["bt_category"].ToString();
                    bt.ClearedStatus = reader["bt_clearedstatus"].ToString();
                    bt.Date = System.Convert.ToDateTime(reader["bt_date"]);
                    // Memo, number and payee become empty strings when their column is NULL.
                    bt.Memo = reader["bt_memo"].ToString();
                    bt.Number = reader["bt_number"].ToString();
                    bt.Payee = reader["bt_payer"].ToString();
                    lst.Add(bt);
                }

                // Rows that share a date have no further ordering.
                return lst;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading bank transactions\n", ex.Message);
                return lst;
            }
        }
        /// <summary>
        /// The lookup key stored in bt_memo is the bank line's Payee, not its Memo, so
        /// LoadImportKeywords matches on payee text.
        /// </summary>
        public static void InsertImportKeyword(QifApi.Transactions.BasicTransaction bas, RegisterTx rg, int accountId, int cardId, string taxCode)
        {
            try
            {
                // cardId and accountId are ints appended into the SQL; every text value is bound
                // as a parameter.
                FbCommand cmd = new FbCommand("", globalvars.connection);
                cmd.CommandText = "INSERT INTO as_importkeywords(bt_memo,rg_cardid,rg_payeepayor,rg_memo,rg_tags,rg_accountid,rg_taxcode) values(@memo," +
                    cardId + ",@payee,@details,@tags," + accountId + ",@taxcode) ";
                // Nothing checks whether a keyword with the same payee already exists. Saving
                // twice adds a second row, which LoadImportKeywords then ignores.
                cmd.Parameters.Add("@memo", bas.Payee ?? string.Empty);
                // The register template comes from rg, but the tax code comes from its own
                // argument; LoadImportKeywords later returns that tax code in paydetails.
                cmd.Parameters.Add("@payee", rg.payeeor ?? string.Empty);
                cmd.Parameters.Add("@details", rg.details ?? string.Empty);
                cmd.Parameters.Add("@tags", rg.tags ?? string.Empty);
                cmd.Parameters.Add("@taxcode", taxCode ?? string.Empty);
                // The row is written outside the shared transaction.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting Basic Transaction to Register Transaction", ex.Message);
            }
        }
        /// <summary>
        /// Maps a bank line's payee text to a prefilled register transaction.
        /// </summary>
        public static Dictionary<string, RegisterTx> LoadImportKeywords()
        {
            Dictionary<string, RegisterTx> list = new Dictionary<string, RegisterTx>();
            try
            {
                // Reads every stored keyword row in no set order, so "first row wins" below
                // depends on the order in which the server returns them.
                string query1 = "select bt_memo,rg_cardid,rg_payeepayor,rg_memo,rg_tags,rg_accountid,rg_taxcode from as_importkeywords";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    RegisterTx rg = new RegisterTx();
                    // The stored ids are turned back into the card and account values that
                    // RegisterTx uses, through globalvars. InsertImportKeyword writes both ids on
                    // every insert, since they are int arguments.
                    rg.card = globalvars.convertIdToCard(Convert.ToInt32(reader["rg_cardid"]));
                    rg.payeeor = reader["rg_payeepayor"].ToString();
                    rg.details = reader["rg_memo"].ToString();
                    rg.tags = reader["rg_tags"].ToString();
                    rg.account = globalvars.convertIdToAccount(Convert.ToInt32(reader["rg_accountid"]));
                    // The tax code is carried in the paydetails field of RegisterTx.
                    rg.paydetails = reader["rg_taxcode"].ToString();
                    // If bt_memo is duplicated, the first row read wins and later rows are
                    // ignored.
                    if (!list.ContainsKey(reader["bt_memo"].ToString()))
                    {
                        list.Add(reader["bt_memo"].ToString(), rg);
                    }
                }
                // The dictionary key is the exact payee text that InsertImportKeyword stored.
                return list;
            }
            catch (Exception ex)
            {
                // Any exception ends the load, and the entries read so far are still returned.
                Message.Show("Error while loading Basic Transaction to Register records", ex.Message);
                return list;
            }
        }
        /// <summary>
        /// type chooses the age bucket by days past SA_DUEDATE: 0 is all, 1 is under 30, 2 is 30 to
        /// 59, 3 is above 60 and under 90, 4 is 90 or more. Any other value means no filter.
        /// </summary>
        public static decimal GetCustomerSummary(string cardId, int type)
        {
            decimal amount = 0;
            try
            {
                // Case 0 and any type outside 0 to 4 both leave the filter empty, which gives the
                // card's whole balance.
                string filter11 = "";
                switch (type)//type of balance
                {
                    case 0:
                        filter11 = "";//current
                        break;
                    case 1:
                        // Subtracting two dates in Firebird gives whole days. For example, an
                        // invoice due 12 days ago gives 12 and falls in bucket 1.
                        filter11 = " AND (date 'Now'-SA_DUEDATE<30) ";//last 30 days
                        break;
                    case 2:
                        // Example: a sale 45 days past due gives 45, which is at least 30 and
                        // under 60, so it is counted here.
                        filter11 = " and (date 'Now'-SA_DUEDATE<60 and date 'Now'-SA_DUEDATE>=30) ";
                        break;
                    case 3:
                        // Example: a sale 75 days past due gives 75, which is above 60 and under
                        // 90.
                        filter11 = " AND (date 'Now'-SA_DUEDATE<90 and date 'Now'-SA_DUEDATE>60) ";
                        break;
                    case 4:
                        // A sale that is not yet due gives a negative difference, such as -5. That
                        // passes the under-30 test of case 1 and not this one.
                        filter11 = " And (date 'Now'-SA_DUEDATE>=90) ";
                        break;
                }
                // Outstanding balance is the total due minus the amount paid, summed over the
                // card's sales. Quotes are included because SA_TYPE is not filtered.
                string query11 = "SELECT SUM(SA_TOTALDUE-SA_PAID) as balance "
                + "FROM AS_SALES S, AS_CARDS A WHERE SA_CARDID=CA_ID and CA_ID=cast(@cardid as varchar(512))" + filter11;
                // cardId is text cast on the server and compared with the integer CA_ID. Text that
                // is not a number makes the conversion fail, the FbException is caught, and 0 is
                // returned.
                FbCommand cmd1 = new FbCommand(query11, globalvars.connection);
                cmd1.Parameters.Add("@cardid", cardId ?? string.Empty);
                // The join to AS_CARDS only checks that the card exists; no card column is
                // selected.
                FbDataReader reader1 = cmd1.ExecuteReader();

                // SUM over no rows returns one NULL row, which leads to returning 0.
                if (reader1.Read())
                {
                    if (reader1["balance"].GetType() != typeof(System.DBNull))
                    {
                        // Overpaid sales lower the total. Due 100 paid 30 plus due 50 paid 60
                        // gives 70 + (-10) = 60.
                        return Convert.ToDecimal(reader1["balance"]);
                    }
                    else
                    {
                        return amount;
                    }
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading statements\n", ex.Message);
            }
            // Reached after an error; with no error the code above has already returned.
            return amount;
        }

        /// <summary>
        /// Returns only invoices with a positive remaining balance. For example, due 100 and paid
        /// 40 gives a balance of 60, which is included; paid in full gives 0, which is skipped.
        /// </summary>
        public static List<InvoiceItem> LoadInvoicesForCustomer(string customer)
        {
            List<InvoiceItem> items = new List<InvoiceItem>();
            try
            {
                // The customer is passed by name and converted to its card id first.
                int cardId = globalvars.convertCardToId(customer);
                // The SQL already limits the rows to 'INVOICE', so in the loop only the balance
                // test removes rows.
                FbCommand cmd = new FbCommand("select SA_TYPE,SA_DATE,SA_DUEDATE,SA_COMMENT,SA_INVOICEID,SA_TOTALDUE,SA_PAID from AS_SALES where SA_TYPE='INVOICE' and SA_CARDID=" + cardId.ToString(), globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    InvoiceItem itm = new InvoiceItem();
                    string type = reader["sa_type"].ToString();
                    // Dates, total due and paid amount are converted without NULL checks.
                    itm.InvoiceDate = Convert.ToDateTime(reader["sa_date"]);
                    itm.DueDate = Convert.ToDateTime(reader["sa_duedate"]);
                    // The invoice id is kept as text in InvoiceItem.
                    itm.Id = reader["sa_invoiceid"].ToString();
                    itm.Comment = reader["sa_comment"].ToString();
                    itm.Due = Convert.ToDecimal(reader["sa_totaldue"]);
                    decimal paid = Convert.ToDecimal(reader["sa_paid"]);
                    itm.Balance = itm.Due - paid;
                    if (type == "INVOICE" && itm.Balance > 0)
                    {
                        items.Add(itm);
                    }
                }
            }
            catch (FbException ex)
            {
                // On error the list holds the invoices read before the failure.
                Message.Show("Error while selecting from as_sales\n", ex.Message);
            }
            return items;
        }

        /// <summary>
        /// Recent distinct sale lines, used as quick picks: at most 20, newest invoice first.
        /// </summary>
        public static List<SaleItem> LoadCachedSaleItems()
        {
            List<SaleItem> list = new List<SaleItem>();
            try
            {
                // distinct compares all selected columns together, so two lines that differ only
                // in quantity or price are both kept.
                string query1 = @"select first 20 distinct AC_NAME,SI_ITEMTYPE,
                            IT_NAME,IT_CODE,SI_DESC,SI_QTY,SI_PRICE,
                            SI_AMOUNT,SI_TAXCODE
                        from as_saleitems LEFT OUTER JOIN AS_ITEMS ON (AS_SALEITEMS.SI_ITEMID = AS_ITEMS.IT_ID) LEFT OUTER JOIN AS_ACCOUNTS ON (AS_SALEITEMS.SI_ACCOUNTID = AS_ACCOUNTS.AC_ID) 
                        ORDER BY SI_INVOICEID DESCENDING";
                // This runs outside the shared transaction and reads only committed lines.
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    SaleItem it = new SaleItem();
                    it.account.str1 = reader["AC_NAME"].ToString();
                    it.amount = System.Convert.ToDecimal(reader["SI_AMOUNT"].ToString());
                    it.desc = reader["SI_DESC"].ToString();
                    it.item = reader["IT_NAME"].ToString();
                    // Unlike loadSaleItems, this also reads IT_CODE into code.
                    it.code = reader["IT_CODE"].ToString();
                    if (reader["SI_PRICE"].GetType() == typeof(System.DBNull))
                    {
                        it.price = 0;
                    }
                    else
                    {
                        it.price = System.Convert.ToDecimal(reader["SI_PRICE"]);
                    }
                    if (reader["SI_QTY"].GetType() == typeof(System.DBNull))
                    {
                        it.quantity = 0;
                    }
                    else
                    {
                        it.quantity = System.Convert.ToDecimal(reader["SI_QTY"]);
                    }
                    it.taxCode = reader["SI_TAXCODE"].ToString();
                    if (System.Convert.ToInt32(reader["SI_ITEMTYPE"]) == 1)
                        it.type = "Item";
                    else if (System.Convert.ToInt32(reader["SI_ITEMTYPE"]) == 2)
                        it.type = "Service";
                    else
                        it.type = "Other";

                    list.Add(it);
                }
                // The list is new on every call; nothing is kept between calls.
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading cache saleitems\n", ex.Message);
                return list;
            }
        }

        /// <summary>
        /// Same as LoadCachedSaleItems but for purchases. There is no distinct, so repeated lines
        /// can appear.
        /// </summary>
        public static List<SaleItem> LoadCachedPurchaseItems()
        {
            List<SaleItem> list = new List<SaleItem>();
            try
            {
                // Ordered by purchase id, newest first. Lines within one purchase come in no set
                // order.
                string query1 = @"select first 20 AC_NAME,PO_ITEMTYPE,
                            IT_NAME,IT_CODE,PO_DESC,PO_QTY,PO_PRICE,PO_AMOUNT,PO_TAXCODE
                        from as_purchaseitems LEFT OUTER JOIN AS_ITEMS ON (AS_PURCHASEITEMS.PO_ITEMID = AS_ITEMS.IT_ID) LEFT OUTER JOIN AS_ACCOUNTS ON (AS_PURCHASEITEMS.PO_ACCOUNTID = AS_ACCOUNTS.AC_ID)
                        ORDER BY po_id DESCENDING";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    SaleItem it = new SaleItem();
                    it.account.str1 = reader["AC_NAME"].ToString();
                    it.amount = System.Convert.ToDecimal(reader["PO_AMOUNT"].ToString());
                    it.desc = reader["PO_DESC"].ToString();
                    it.item = reader["IT_NAME"].ToString();
                    // The item code is read here too, as in LoadCachedSaleItems.
                    it.code = reader["IT_CODE"].ToString();
                    if (reader["PO_PRICE"].GetType() == typeof(System.DBNull))
                    {
                        it.price = 0;
                    }
                    else
                    {
                        it.price = System.Convert.ToDecimal(reader["PO_PRICE"]);
                    }
                    if (reader["PO_QTY"].GetType() == typeof(System.DBNull))
                    {
                        it.quantity = 0;
                    }
                    else
                    {
                        it.quantity = System.Convert.ToDecimal(reader["PO_QTY"]);
                    }
                    it.taxCode = reader["PO_TAXCODE"].ToString();
                    if (System.Convert.ToInt32(reader["PO_ITEMTYPE"]) == 1)
                        it.type = "Item";
                    else if (System.Convert.ToInt32(reader["PO_ITEMTYPE"]) == 2)
                        it.type = "Service";
                    else
                        it.type = "Other";

                    list.Add(it);
                }
                // Returns up to 20 lines, fewer when the table holds fewer.
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading purchase items\n", ex.Message);
                return list;
            }
        }
        /// <summary>
        /// Ten most recent distinct register lines. The inner join drops lines whose account is
        /// gone.
        /// </summary>
        public static List<RegisterItem> LoadCachedRegisterItems()
        {
            List<RegisterItem> list = new List<RegisterItem>();
            try
            {
                // The comma join with the rg_accountid=ac_id condition works as the inner join
                // described above. Lines of one header come in no set order among themselves.
                string query1 = @"select first 10 distinct rg_note,ac_name,rg_amount,rg_taxcode from as_registeritems, as_accounts where rg_accountid=ac_id ORDER BY rg_id DESCENDING";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // account is a StrTuple of the account name and an empty second part.
                    // rg_amount is converted without a NULL check.
                    RegisterItem it = new RegisterItem()
                    {
                        note = reader["rg_note"].ToString(),
                        account = new StrTuple(reader["ac_name"].ToString(), ""),
                        amount = Convert.ToDecimal(reader["rg_amount"]),
                        taxCode = reader["rg_taxcode"].ToString()
                    };
                    list.Add(it);
                }
                // At most ten items, fewer when fewer distinct lines exist.
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading registry items\n", ex.Message);
                return list;
            }
        }

        /// <summary>
        /// LedgerType.All adds no source filter. Each other value restricts rows to the matching
        /// two-letter tx_source.
        /// </summary>
        public static List<GLrecord> LoadGeneralLedger(string dt1, string dt2, LedgerType ledgerGridActive)
        {
            List<GLrecord> list = new List<GLrecord>();
            string sourceStr = "";
            switch (ledgerGridActive)
            {
                case LedgerType.IV:
                    sourceStr = " and tx_source='IV'";
                    break;
                case LedgerType.CN:
                    sourceStr = " and tx_source='CN'";
                    break;
                case LedgerType.GL:
                    sourceStr = " and tx_source='GL'";
                    break;
                case LedgerType.CR:
                    sourceStr = " and tx_source='CR'";
                    break;
                case LedgerType.PM:
                    sourceStr = " and tx_source='PM'";
                    break;
                case LedgerType.PO:
                    sourceStr = " and tx_source='PO'";
                    break;
                case LedgerType.RM:
                    sourceStr = " and tx_source='RM'";
                    break;
                case LedgerType.SM:
                    sourceStr = " and tx_source='SM'";
                    break;
                case LedgerType.RT:
                    sourceStr = " and tx_source='RT'";
                    break;
                case LedgerType.PR:
                    sourceStr = " and tx_source='PR'";
                    break;
                case LedgerType.TR:
                    sourceStr = " and tx_source='TR'";
                    break;
                // All leaves sourceStr empty. An enum value with no case also leaves it empty and
                // so loads every source.
                case LedgerType.All: break;
            }
            try
            {
                // The inner join on ac_id drops ledger rows whose account is gone. Sorting by
                // date, then tx_id, then reference keeps the lines of one transaction together
                // within a date.
                string query11 = @"select tx_source,tx_id,tx_date,a.ac_id,ac_name,tx_details,tx_reference,
                                        tx_debit,tx_credit,tx_taxcode,TX_TAGS
                                        from as_ledger l, as_accounts a where l.ac_id=a.ac_id and
                                        tx_date>=cast(@dt1 as varchar(512)) and tx_date<=cast(@dt2 as varchar(512)) " + sourceStr + @" order by tx_date,tx_id,tx_reference";
                FbCommand cmd1 = new FbCommand(query11, globalvars.connection);
                cmd1.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd1.Parameters.Add("@dt2", dt2 ?? string.Empty);
                // Both dates are bound as text and cast on the server; both ends of the range are
                // inclusive.
                FbDataReader reader1 = cmd1.ExecuteReader();

                while (reader1.Read())
                {
                    // Starting at 0 means a row with only a credit shows a debit of 0, and the
                    // other way round.
                    decimal debit = 0;
                    decimal credit = 0;
                    // source is the two-letter code and is passed through unchanged.
                    string source = reader1["tx_source"].ToString();
                    int txid = Convert.ToInt32(reader1["tx_id"]);
                    DateTime dt = Convert.ToDateTime(reader1["tx_date"]);
                    int acc_id = Convert.ToInt32(reader1["ac_id"]);
                    string ac_name = reader1["ac_name"].ToString();
                    string detail = reader1["tx_details"].ToString();
                    string reference = reader1["tx_reference"].ToString();
                    if (reader1["tx_debit"].GetType() != typeof(System.DBNull))
                    {
                        debit = Convert.ToDecimal(reader1["tx_debit"]);
                    }
                    if (reader1["tx_credit"].GetType() != typeof(System.DBNull))
                    {
                        credit = Convert.ToDecimal(reader1["tx_credit"]);
                    }
                    string taxcode = reader1["tx_taxcode"].ToString();
                    string tags = reader1["tx_tags"].ToString();
                    GLrecord rec = new GLrecord()
                    {
                        id = txid,
                        date = dt,
                        account = ac_name,
                        details = detail,
                        reference = reference,
                        debit = debit,
                        credit = credit,
                        source = source,
                        tags = tags,
                        color = txid % 2
                    };
                    list.Add(rec);
                }
                // Rows come back in the date, id and reference order set by the query.
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading general ledger\n", ex.Message);

                return list;
                
            }
        }

        public static void DeletePaySlip(int cycleId, int cardId)
        {
            try
            {
                // Removes only the slip for this cycle and card pair.
                string cmdstr = "delete from as_payslips where PS_CYCLEID=" + cycleId + "  and PS_CARDID=" + cardId;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting pay cycle\n", ex.Message);
            }
        }
        public static void DeletePayCycle(int id)
        {
            try
            {
                // Only the cycle row is removed. Its slips keep their PS_CYCLEID, and the inner
                // join on AS_PAYCYCLES in LoadPaySlips no longer returns them.
                string cmdstr = "delete from as_paycycles where pc_id=" + id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting pay cycle\n", ex.Message);
            }
        }

        public static void DeleteLeaveRecord(LeaveRecord crd)
        {
            try
            {
                // lr_id is not a key, so every record that shares the id is removed.
                string cmdstr = "delete from as_leaverecord where lr_id=" + crd.Id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from leave record\n", ex.Message);
            }
        }
        public static void DeleteLeaveType(LeaveType crd)
        {
            try
            {
                // Leave records that use this lt_id stay in as_leaverecord, but LoadLeaveRecords
                // no longer returns them because of its inner join.
                string cmdstr = "delete from as_leavetypes where lt_id=" + crd.Id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from leave types\n", ex.Message);
            }
        }
        /// <summary>
        /// The inner joins drop records whose leave type or employee card no longer exists. em_id
        /// is matched against the card id.
        /// </summary>
        public static List<LeaveRecord> LoadLeaveRecords()
        {
            List<LeaveRecord> list = new List<LeaveRecord>();
            try
            {
                // There is no ORDER BY, so records come back in no set order.
                string query1 = @"select lr_id, lt_name, ca_name ,lr_fromdate,
                                        lr_todate, lr_hours from as_leaverecord lr, as_cards c, as_leavetypes lt 
                        where lr.lt_id=lt.lt_id and em_id=ca_id";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Both dates and the hours are converted without NULL checks.
                    LeaveRecord rec = new LeaveRecord()
                    {
                        Id = Convert.ToInt32(reader["lr_id"]),
                        Employee = reader["ca_name"].ToString(),
                        EndDate = Convert.ToDateTime(reader["lr_todate"]),
                        StartDate = Convert.ToDateTime(reader["lr_fromdate"]),
                        Hours = Convert.ToDecimal(reader["lr_hours"]),
                        Leave_Type = reader["lt_name"].ToString()
                    };
                    list.Add(rec);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading leave types\n", ex.Message);
                return list;
            }
        }
        /// <summary>
        /// Inserts every location of the card. Existing rows are not removed first;
        /// DeleteCardLocations does that.
        /// </summary>
        public static void CreateCardLocation(Cards crd)
        {
            try
            {
                // One command serves every location; only its text changes.
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // The catch is outside the loop, so when one insert fails the earlier locations
                // stay and the later ones are not written.
                for (int i = 0; i < crd.locations.Count; i++)
                {
                    // Each text value goes through globalvars.quote before being placed inside
                    // single quotes.
                    cmd.CommandText = "insert into as_locations values(" + crd.id + ",'" + globalvars.quote(crd.locations[i].name)
                                + "','" + globalvars.quote(crd.locations[i].address) + "','" + globalvars.quote(crd.locations[i].city) +
                                    "','" + globalvars.quote(crd.locations[i].state) + "','" + globalvars.quote(crd.locations[i].postcode) + "','" +
                                        globalvars.quote(crd.locations[i].country) + "')";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating location", ex.Message);
            }
        }
        /// <summary>
        /// Returns DateTime's default value (year 1) when there are no cycles or the query fails.
        /// </summary>
        public static DateTime GetLatestPayCycle()
        {
            try
            {
                // max looks at every cycle, whatever its type, and gives the latest end date.
                string query1 =  "select max(PC_TODATE) PC_TODATE from AS_PAYCYCLES";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                // Starts at DateTime's default, which stays when max returns NULL.
                DateTime latestDate = new DateTime();
                if (reader.Read())
                {
                    if (reader["PC_TODATE"].GetType() != typeof(System.DBNull))
                    {
                        latestDate = Convert.ToDateTime(reader["PC_TODATE"]);
                    }
                }
                return latestDate;
            }
            catch (Exception)
            {
                // Any exception, not only a database error, gives the default date, and no message
                // is shown.
                return new DateTime();
            }
        }
        public static void DeleteKey(string key)
        {
            try
            {
                // Removes every row for the key, which also clears duplicates left by
                // InsertKeyValue.
                string query1 = "delete from as_general where ge_key='" + globalvars.quote(key) + "'";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleteing from as_general\n", ex.Message);
            }
        }

        /// <summary>
        /// Looks up the card by name; every card with that name is summed.
        /// </summary>
        public static decimal GetTotalOutstandinByCustomer(string ca_name)
        {
            try
            {
                // Unlike GetCustomerSummary, there is no age or type filter, and the card is found
                // by name instead of id.
                string query11 = "SELECT SUM(SA_TOTALDUE-SA_PAID) as balance "
                                + "FROM AS_SALES S, AS_CARDS A WHERE SA_CARDID=CA_ID and CA_NAME='" + globalvars.quote(ca_name) + "'";
                FbCommand cmd1 = new FbCommand(query11, globalvars.connection);
                // ExecuteScalar returns the single SUM value, which is DBNull when no sale
                // matches.
                object bal = cmd1.ExecuteScalar();
                if (bal.GetType() != typeof(System.DBNull))
                {
                    return Convert.ToDecimal(bal);
                }
                else
                {
                   return 0;
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while calculating outstanding amount for card\n", ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// The year-to-date window starts on 1 July. In January to June that is 1 July of the
        /// previous calendar year; in July to December it is 1 July of the current year.
        /// </summary>
        public static decimal GetTotalProductSalesYTD(string product)
        {
            try
            {
                DateTime firstDayYr = (DateTime.Today.Month <= 6) ? new DateTime(DateTime.Today.Year - 1, 7, 1) : new DateTime(DateTime.Today.Year, 7, 1);
                // The product is matched by exact item name. SA_TYPE is not filtered, so quote
                // lines count too, and with no upper date bound, sales dated after today are
                // counted as well.
                string query1 = "SELECT SUM(SI_AMOUNT) FROM AS_SALEITEMS SI,AS_SALES S , AS_ITEMS I  where SI_INVOICEID=SA_INVOICEID"
                    + " and SI_ITEMID=IT_ID and SA_DATE>='" + firstDayYr.ToString("dd.MM.yyyy") + "' and it_name='" + globalvars.quote(product) + "'";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                // The scalar is the SUM, or DBNull when no line matches.
                object dep = cmd.ExecuteScalar();
                // SUM over no matching rows gives DBNull, which becomes 0.
                if (dep.GetType() != typeof(System.DBNull))
                {
                    return Convert.ToDecimal(dep);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while calculating deposit for card\n", ex.Message);
                return 0;
            }
        }

        public static decimal GetTotalYTDDepositByCard(string ca_name)
        {
            try
            {
                // The year starts on the same 1 July boundary as in GetTotalProductSalesYTD.
                DateTime firstDayYr = (DateTime.Today.Month <= 6) ? new DateTime(DateTime.Today.Year - 1, 7, 1) : new DateTime(DateTime.Today.Year, 7, 1);
                // Sums rg_deposit over the card's register rows from that day on. SUM skips the
                // NULL deposits on spend rows.
                string query1 = "select sum(rg_deposit) from AS_CARDS, AS_REGISTER where CA_ID=RG_CARDID and CA_NAME='" +
                    globalvars.quote(ca_name) + "' and RG_DATE>='" + firstDayYr.ToString("dd.MM.yyyy") + "'";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                object dep = cmd.ExecuteScalar();
                if (dep.GetType() != typeof(System.DBNull))
                {
                    return Convert.ToDecimal(dep);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while calculating deposit for card\n", ex.Message);
                return 0;
            }
        }
        public static decimal GetTotalYTDExpensesByCard(string ca_name)
        {
            try
            {
                // Same year boundary as the deposit total.
                DateTime firstDayYr = (DateTime.Today.Month <= 6) ? new DateTime(DateTime.Today.Year - 1, 7, 1) : new DateTime(DateTime.Today.Year, 7, 1);
                // Sums rg_withdrawal for the card by name; SUM skips the NULL withdrawals on
                // receive rows.
                string query1 = "select sum(rg_withdrawal) from AS_CARDS, AS_REGISTER where CA_ID=RG_CARDID and CA_NAME='" +
                    globalvars.quote(ca_name) + "' and RG_DATE>='" + firstDayYr.ToString("dd.MM.yyyy") + "'";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                object dep = cmd.ExecuteScalar();
                if (dep.GetType() != typeof(System.DBNull))
                {
                    return Convert.ToDecimal(dep);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while calculating expenses for card\n", ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Packs all audit rows into JSON, together with file and application version and an
        /// encrypted ABN, and then empties the table. Each call therefore returns only actions
        /// recorded since the last call. It returns an empty string when there is no connection or
        /// on error.
        /// </summary>
        public static string LoadCurrentAuditTrail(CompanyInfo info)
        {
            try
            {
                // Checked first, because every later step uses the connection.
                if (globalvars.connection == null)
                    return string.Empty;
                // select * is enough because the values are read by column name below.
                string query1 = "select * from as_audit";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                if (transaction != null)
                    cmd.Transaction = transaction;
                FbDataReader reader = cmd.ExecuteReader();
                // The company ABN goes into the payload only in encrypted form.
                string anonABN = RijndaelSimple.Encrypt(info.companyABN, "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER16", 256);
                // The returned object has the keys records, FileVersion, Version, FileName and
                // AnonymousABN.
                Newtonsoft.Json.Linq.JObject actions = new Newtonsoft.Json.Linq.JObject();
                Newtonsoft.Json.Linq.JArray array = new Newtonsoft.Json.Linq.JArray();
                while (reader.Read())
                {
                    Newtonsoft.Json.Linq.JObject jo = new Newtonsoft.Json.Linq.JObject();
                    // recorded is NOT NULL in the table, which the direct conversion relies on.
                    jo.Add("recorded", Convert.ToDateTime(reader["recorded"]));
                    // Convert.ToString turns a NULL text column into an empty string.
                    jo.Add("username", Convert.ToString(reader["username"]));
                    jo.Add("module", Convert.ToString(reader["module"]));
                    jo.Add("actionname", Convert.ToString(reader["actionname"]));
                    jo.Add("card", Convert.ToString(reader["card"]));
                    jo.Add("description", Convert.ToString(reader["description"]));
                    array.Add(jo);
                }
                actions.Add("records", array);
                // FileVersion and FileName come from the CompanyInfo passed in, not from the
                // database.
                actions.Add("FileVersion", info.FileVersion);
                // The version comes from the running WPF application's assembly, so this needs
                // Application.Current to be set.
                actions.Add("Version", System.Windows.Application.Current.GetType().Assembly.GetName().Version.ToString());
                actions.Add("FileName", info.FileName);
                actions.Add("AnonymousABN", anonABN);
                // The table is cleared only when rows were read. The delete does not use the
                // shared transaction.
                if (array.Count > 0)
                {
                    // The delete has no WHERE clause, so it removes every row in the table.
                    FbCommand cmd2 = new FbCommand("delete from as_audit", globalvars.connection);
                    cmd2.ExecuteNonQuery();
                }
                // JObject.ToString produces indented JSON.
                return actions.ToString();
            }
            catch (Exception ex)
            {
                // Any exception is caught, and the empty string below is returned.
                Message.Show("Error while loading user action\n", ex.Message);
            }
            return string.Empty;
        }
        public static decimal GetTotalOutstandinBySupplier(string ca_name)
        {
            try
            {
                // Same as GetTotalOutstandinByCustomer but over AS_PURCHASES, matching the card by
                // exact name.
                string query11 = "SELECT SUM(PO_TOTALDUE-PO_PAID) as balance "
                                + "FROM AS_PURCHASES S, AS_CARDS A WHERE PO_CARDID=CA_ID and CA_NAME='" + globalvars.quote(ca_name) + "'";
                FbCommand cmd1 = new FbCommand(query11, globalvars.connection);
                object bal = cmd1.ExecuteScalar();
                if (bal.GetType() != typeof(System.DBNull))
                {
                    return Convert.ToDecimal(bal);
                }
                else
                {
                    return 0;
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while calculating outstanding amount for card\n", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Deletes the header before the lines and then records a sync entry. The steps are not in
        /// one transaction, so a failure on the line delete leaves orphan lines behind.
        /// </summary>
        public static void DeleteSaleRecord(SaleRecord rec)
        {
            try
            {
                // The invoice id is an int and is appended into the SQL.
                FbCommand cmd = new FbCommand("delete from as_sales where sa_invoiceid=" + rec.invoiceid.ToString(), globalvars.connection);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "delete from AS_SALEITEMS where SI_INVOICEID=" + rec.invoiceid.ToString();
                cmd.ExecuteNonQuery();
                // A delete sync entry carries only type, action and id, with empty data.
                CommonFunctions.AddSyncRecord("invoice", "delete", rec.invoiceid, "");
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from invoice table\n", ex.Message);
            }
        }
        public static void DeletePayMethod(PayMethod crd)
        {
            try
            {
                // A sale or purchase that still uses this id drops out of LoadInvoicesByType or
                // LoadPurchases, whose inner join needs the row.
                string cmdstr = "delete from as_paymethod where pa_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from as_paymethod\n", ex.Message);
            }
        }
        public static void DeleteTerm(Term crd)
        {
            try
            {
                // Sales and purchases that use this term id drop out of the two loaders, in the
                // same way as for a deleted pay method.
                string cmdstr = "delete from as_terms where te_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from as_terms\n", ex.Message);
            }
        }
        public static void DeletePurchaseRecord(SaleRecord po)
        {
            try
            {

                // Same order as DeleteSaleRecord: header, then lines, then the sync entry.
                // po.invoiceid holds the purchase id.
                FbCommand cmd = new FbCommand("delete from as_purchases where po_id=" + po.invoiceid.ToString(), globalvars.connection);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "delete from AS_PURCHASEITEMS where PO_ID=" + po.invoiceid.ToString();
                cmd.ExecuteNonQuery();
                CommonFunctions.AddSyncRecord("purchase", "delete", po.invoiceid, "");
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from purchase record\n", ex.Message);
            }
        }
        /// <summary>
        /// If a key is duplicated, the last row read wins.
        /// </summary>
        public static Dictionary<string, string> LoadKeysValues()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                // Reads every setting in one query.
                string query1 = "select ge_key,ge_value from as_general";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                // With the shared transaction open, the read sees settings written earlier inside
                // it.
                if (transaction != null)
                    cmd.Transaction = transaction;
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    dict[reader["ge_key"].ToString()] = reader["ge_value"].ToString();
                }
                return dict;
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting into as_general\n", ex.Message);
                return dict;
            }
        }
        public static void SaveSetting(string key, string value)
        {
            try
            {
                // Checking first and then updating or inserting keeps one row per key, as long as
                // settings are written only through this method.
                FbCommand cmd = new FbCommand("select ge_key from as_general where ge_key=@key", globalvars.connection);
                cmd.Parameters.Add("@key", key ?? string.Empty);
                if (transaction != null)
                    cmd.Transaction = transaction;
                FbDataReader reader = cmd.ExecuteReader();
                // The reader stays open while the command text changes. Only the existence of a
                // row is used.
                if (reader.Read())
                {
                    // The @key parameter already on the command is reused by both statements; only
                    // @value is added below.
                    cmd.CommandText = "UPDATE AS_GENERAL set ge_value=@value where ge_key=@key";
                }
                else
                {
                    cmd.CommandText = "INSERT INTO AS_GENERAL (ge_key,ge_value) VALUES (@key,@value)";
                }
                cmd.Parameters.Add("@value", value ?? string.Empty);
                // The update or insert joins the shared transaction when the select did, because
                // the command keeps its Transaction.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Message.Show("Eror while saving settings to file", ex.Message);
            }
        }
        public static string LoadKeyValue(string key)
        {
            try
            {
                // Looks up one key.
                FbCommand cmd = new FbCommand("select ge_value from as_general where ge_key=@key", globalvars.connection);
                cmd.Parameters.Add("@key", key ?? string.Empty);
                if (transaction != null)
                    cmd.Transaction = transaction;
                // A key that is missing or failed to load returns an empty string, the same as a
                // stored empty value.
                FbDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // When duplicate rows exist, the first row read is returned, whereas in
                // LoadKeysValues the last one wins.
                if (reader.Read())
                    return reader[0].ToString();
                return string.Empty;
            }
            catch (Exception ex)
            {
                Message.Show("Eror while loading settings values", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Plain insert with no existence check, so calling it twice for one key leaves duplicate
        /// rows; SaveSetting avoids that.
        /// </summary>
        public static void InsertKeyValue(string key, string value)
        {
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // Both key and value go through globalvars.quote.
                cmd.CommandText = "insert into as_general values('" + globalvars.quote(key) + "','" + globalvars.quote(value) + "')";
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting into as_general\n", ex.Message);
            }
        }
        /// <summary>
        /// Returns an empty list on any error, without a message.
        /// </summary>
        public static List<int> GetDistinctPayFrequencies()
        {
            List<int> lst = new List<int>();
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // Each frequency used by at least one employee appears once. The list comes back
                // in no set order.
                cmd.CommandText = "select distinct EM_PAYFREQUENCY from AS_EMPLOYEE";
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // A NULL frequency throws here, and the catch returns the values read so far.
                    lst.Add(Convert.ToInt32(reader["EM_PAYFREQUENCY"]));
                }
                return lst;
            }
            catch (Exception)
            {
                return lst;
            }
        }
        public static void DeleteItem(ItemClass crd)
        {
            try
            {
                // Items are removed by id. Sale and purchase lines that point at the id remain,
                // and their outer joins then give an empty item name.
                string cmdstr = "delete from as_items where it_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from as_items\n", ex.Message);
            }
        }
        public static void DeleteTaxCode(TaxCode crd)
        {
            try
            {
                // ta_code is the key, so at most one row is removed. Items and lines that store
                // this code as text keep it.
                string cmdstr = "delete from as_taxcodes where ta_code=@code";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@code", crd.code ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from taxcodes\n", ex.Message);
            }
        }
        public static List<PublicHoliday> LoadPublicHolidays()
        {
            List<PublicHoliday> lst = new List<PublicHoliday>();
            try
            {
                // Ordered by day, so the list comes back in date order.
                string query1 = "select * from as_holidays order by hl_day";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    PublicHoliday ph = new PublicHoliday();
                    // Read by position: name, state, day, in the order of the table definition.
                    ph.name = reader[0].ToString();
                    ph.state = reader[1].ToString();
                    // The date is converted without a NULL check.
                    ph.day = Convert.ToDateTime(reader[2]);
                    lst.Add(ph);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while selecting from as_holidays\n", ex.Message);
            }
            return lst;
        }
        public static void CreatePublicHoliday(string name, string state, DateTime day)
        {
            try
            {
                // There is no duplicate check, so the same holiday can be stored twice. The day is
                // written as dd.MM.yyyy text.
                string cmdstr = "insert into as_holidays values('" + globalvars.quote(name) + "','" + globalvars.quote(state) + "','" +
                        day.ToString("dd.MM.yyyy") + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_holidays\n", ex.Message);
            }
        }
        public static void CreateTaxCode(TaxCode crd)
        {
            try
            {
                // The rate is bound as text and cast on the server, so the caller supplies it as a
                // string.
                string cmdstr = "insert into as_taxcodes values('" + globalvars.quote(crd.code) + "','" + globalvars.quote(crd.desc) + "','" +
                        globalvars.quote(crd.type) + "',cast(@rate as varchar(512)))";
                // The code is the primary key, so inserting an existing code fails with the
                // message below.
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@rate", crd.rate ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_taxcodes\n", ex.Message);
            }
        }
        /// <summary>
        /// Has no error handling, so database errors reach the caller.
        /// </summary>
        public static bool DoesTaxCodeExists(string code)
        {
            // Unlike the other methods, this one has no catch.
            string query = "select ta_code from as_taxcodes where ta_code=@code";
            FbCommand cmd = new FbCommand(query, globalvars.connection);
            cmd.Parameters.Add("@code", code ?? string.Empty);
            FbDataReader reader = cmd.ExecuteReader();
            // Only whether a row comes back matters; ta_code is the key, so at most one row can.
            if (!reader.Read())
            {
                return false;
            }
            return true;
        }
        public static void DeleteCardLocations(Cards crd)
        {
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // Removes every location of the card. CreateCardLocation then writes the current
                // set.
                cmd.CommandText = "delete from as_locations where ca_id=" + crd.id;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting card", ex.Message);
            }
        }
        public static void DeleteCard(Cards crd)
        {
            try
            {
                // Only the card row goes. Locations, sales, purchases and register rows that hold
                // its id remain.
                string cmdstr = "delete from as_cards where ca_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
                // The sync entry for a delete has empty data.
                CommonFunctions.AddSyncRecord("card", "delete", crd.id, "");
            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting card", ex.Message);
            }
        }
        public static void CreateCard(Cards crd)
        {
            try
            {
                // crd.id is appended as a number; every text field goes through globalvars.quote.
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // ca_image is written as the literal 'X'. LoadAllCards then fails to parse it as a
                // URI and ignores the error.
                cmd.CommandText = "insert into as_cards values(" + crd.id + ",'" + globalvars.quote(crd.name) + "','" + globalvars.quote(crd.cardType)
                    + "','" + globalvars.quote(crd.phone) + "','" + globalvars.quote(crd.altphone) + "','" + globalvars.quote(crd.fax) +
                    "','" + globalvars.quote(crd.email) + "','" + globalvars.quote(crd.website) + "','" + globalvars.quote(crd.contact) +
                   "','" + globalvars.quote(crd.altcontact) + "','" + globalvars.quote(crd.Notes) + "','X')";
                // When the insert throws, the sync call below is skipped, so only a stored card
                // gets a sync entry.
                cmd.ExecuteNonQuery();
                // Sync entry carries the card's JSON so another copy can recreate it.
                CommonFunctions.AddSyncRecord("card", "create", crd.id,crd.ToJSON());
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating card", ex.Message);
            }
        }
        public static List<ItemClass> LoadItems()
        {
            List<ItemClass> list = new List<ItemClass>();
            try
            {
                // Reads every item, with no filter and no order.
                string query1 = "select it_id,it_name,it_type,it_sellprice,it_buyprice,it_buying,it_selling,it_tracking,it_stock,it_taxcode,it_code from as_items";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The numeric and flag columns are converted without NULL checks, so NULLs
                    // there throw and end the load with a message.
                    ItemClass crd = new ItemClass()
                    {
                        id = Convert.ToInt32(reader["it_id"]),
                        name = reader["it_name"].ToString(),
                        sellprice = Convert.ToDecimal(reader["it_sellprice"]),
                        buyprice = Convert.ToDecimal(reader["it_buyprice"]),
                        stock = Convert.ToInt32(reader["it_stock"]),
                        selling = Convert.ToBoolean(reader["it_selling"]),
                        buying = Convert.ToBoolean(reader["it_buying"]),
                        tracking = Convert.ToBoolean(reader["it_tracking"]),
                        type = reader["it_type"].ToString(),
                        taxcode = reader["it_taxcode"].ToString()
                        ,code=reader["it_code"].ToString()
                    };
                    // Items come back in no set order.
                    list.Add(crd);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading items\n", ex.Message);
                return list;
            }
        }
        public static List<PayMethod> LoadPayMethods()
        {
            List<PayMethod> list = new List<PayMethod>();
            try
            {
                // Includes id 0, 'None', when it is still stored.
                string query1 = "select pa_id,pa_desc from as_paymethod";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int id = Convert.ToInt32(reader["pa_id"]);
                    string desc = reader["pa_desc"].ToString();
                    PayMethod crd = new PayMethod()
                    {
                        id = id,
                        desc = desc
                    };
                    list.Add(crd);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading pay methods\n", ex.Message);
                return list;
            }
        }
        public static List<Term> LoadTerms()
        {
            List<Term> list = new List<Term>();
            try
            {
                // Reads every term with no ordering.
                string query1 = "select te_id,te_desc from as_terms";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int id = Convert.ToInt32(reader["te_id"]);
                    string desc = reader["te_desc"].ToString();
                    Term crd = new Term()
                    {
                        id = id,
                        desc = desc
                    };
                    list.Add(crd);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading terms\n", ex.Message);
                return list;
            }
        }

        public static List<LeaveType> LoadLeaveTypes()
        {
            List<LeaveType> list = new List<LeaveType>();
            try
            {
                // Reads every leave type.
                string query1 = "select lt_id,lt_name,lt_hours,lt_ispaid,lt_isvisible from as_leavetypes";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int id = Convert.ToInt32(reader["lt_id"]);
                    string name = reader["lt_name"].ToString();
                    decimal hours = Convert.ToDecimal(reader["lt_hours"]);
                    // Any non-zero flag reads as true; only 0 reads as false.
                    bool ispaid = Convert.ToBoolean(reader["lt_ispaid"]);
                    bool isvisible = Convert.ToBoolean(reader["lt_isvisible"]);
                    LeaveType crd = new LeaveType()
                    {
                        Id = id,
                        Name = name,
                        HoursEntitled = hours,
                        PaidLeave = ispaid,
                        ShowPaySlip = isvisible
                    };
                    list.Add(crd);
                }
                return list;

            }
            catch (FbException ex)
            {
                Message.Show("Error while loading leave types\n", ex.Message);
                return list;
            }
        }


        /// <summary>
        /// The rate is kept as its text form, as the database client formats the float.
        /// </summary>
        public static List<TaxCode> LoadTaxCodes()
        {
            List<TaxCode> list = new List<TaxCode>();
            try
            {
                string query1 = "select ta_code,ta_desc,ta_type,ta_rate from as_taxcodes";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string code = reader["ta_code"].ToString();
                    string desc = reader["ta_desc"].ToString();
                    string type = reader["ta_type"].ToString();
                    // This text is what CreateTaxCode and the two update methods send back through
                    // their @rate cast.
                    string rate = reader["ta_rate"].ToString();
                    TaxCode crd = new TaxCode()
                    {
                        code = code,
                        desc = desc,
                        type = type,
                        rate = rate
                    };
                    list.Add(crd);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading tax codes\n", ex.Message);
                return list;
            }
        }

        public static List<Account> LoadAllAccounts()
        {
            List<Account> lst = new List<Account>();
            try
            {
                // A NULL ac_parent or ac_balance makes Convert throw, and the rest of the load is
                // abandoned.
                FbCommand cmd = new FbCommand("select ac_id,ac_parent,ac_name,ac_type ,ac_group,ac_balance,ac_bas from as_accounts order by ac_group,ac_parent,ac_type,ac_name", globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Accounts come back in the group, parent, type and name order set by the
                    // query.
                    Account a = new Account()
                    {
                        id = Convert.ToInt32(reader["ac_id"]),
                        parent = Convert.ToInt32(reader["ac_parent"]),
                        name = reader["ac_name"].ToString(),
                        type = reader["ac_type"].ToString(),
                        group = reader["ac_group"].ToString(),
                        balance = Convert.ToDecimal(reader["ac_balance"]),
                        _BASfield = reader["ac_bas"].ToString()
                    };
                    lst.Add(a);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading account table\n", ex.Message);
            }
            return lst;
        }

        /// <summary>
        /// The inner joins to terms and pay methods drop purchases whose term or pay method id has
        /// no row; for that reason pay method 0 ('None') is seeded.
        /// </summary>
        public static List<SaleRecord> LoadPurchases(string dt1, string dt2)
        {
            List<SaleRecord> lst = new List<SaleRecord>();
            try
            {
                // The comma joins act as inner joins on card, term and pay method, so a purchase
                // whose card was deleted is dropped too. Both date ends are inclusive and there is
                // no ORDER BY.
                string query1 = @"select PO_ID,CA_NAME,TE_DESC,PO_SHIPPING,
                        PO_DATE,PO_DUEDATE,PO_SHIPDATE,PO_COMMENT,
                        PO_FREIGHT,PO_GLMEMO,PA_DESC,PO_PAYDETAILS,PO_TOTALDUE,PO_PAID,PO_TAGS
                        from AS_PURCHASES S, AS_CARDS C, AS_TERMS T, AS_PAYMETHOD P
                        where S.PO_CARDID=C.CA_ID and T.TE_ID=S.PO_TERMID
                        and S.PO_PAYMETHOD=P.PA_ID and PO_DATE>=cast(@dt1 as varchar(512)) and PO_DATE<=cast(@dt2 as varchar(512)) ";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // The purchase table has no type column, so type is set to 'PURCHASE' here.
                    SaleRecord rec = new SaleRecord(SaleRecordType.Purchase);

                    rec.type = "PURCHASE";
                    // The id is converted through its text form.
                    rec.invoiceid = Convert.ToInt32(reader["PO_ID"].ToString());
                    rec.card = reader["CA_NAME"].ToString();
                    rec.terms = reader["TE_DESC"].ToString();
                    rec.shipping = reader["PO_SHIPPING"].ToString();
                    rec.invoiceDate = Convert.ToDateTime(reader["PO_DATE"]);
                    rec.dueDate = Convert.ToDateTime(reader["PO_DUEDATE"]);
                    rec.shipDate = Convert.ToDateTime(reader["PO_SHIPDATE"]);
                    rec.comment = reader["PO_COMMENT"].ToString();
                    rec.glmemo = reader["PO_GLMEMO"].ToString();
                    rec.paymethod = reader["PA_DESC"].ToString();
                    rec.paydetails = reader["PO_PAYDETAILS"].ToString();
                    rec.totalDue = Convert.ToDecimal(reader["PO_TOTALDUE"].ToString());
                    rec.totalPaid = Convert.ToDecimal(reader["PO_PAID"].ToString());
                    rec.tags = reader["PO_TAGS"].ToString();
                    if (reader["PO_FREIGHT"].GetType() == typeof(System.DBNull))
                    {
                        // The freight column holds the print template index; NULL means template
                        // 0.
                        rec.templateIndex = 0;
                    }
                    else
                        rec.templateIndex = Convert.ToInt32(reader["PO_FREIGHT"]);

                    // A separate query runs for each purchase to load its lines, and then the
                    // totals are recomputed from those lines.
                    loadPurchaseItems(rec.invoiceid, rec.records);
                    rec.SetTaxFlagAndUpdateTotals();

                    // Each purchase is added only after its lines are loaded and its totals
                    // recomputed.
                    lst.Add(rec);
                }
                return lst;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading purchases\n", ex.Message);

                return lst;
            }
        }
        /// <summary>
        /// Loads invoices and quotes together; the same join rule as LoadPurchases applies.
        /// </summary>
        public static List<SaleRecord> LoadInvoicesByType(string dt1, string dt2)
        {
            List<SaleRecord> lst = new List<SaleRecord>();
            try
            {
                // SA_TYPE is not filtered, so both invoices and quotes in the date range come
                // back.
                string query1 = @"select 
                        SA_TYPE,SA_INVOICEID,CA_NAME,TE_DESC,
                        SA_SHIPPING,
                        SA_DATE,SA_DUEDATE,SA_SHIPDATE,SA_CUSTPO,SA_COMMENT,
                        SA_FREIGHT,SA_GLMEMO,PA_DESC,SA_PAYDETAILS,SA_TOTALDUE,SA_PAID,SA_TAGS,SA_EMAILED
                        from AS_SALES S, AS_CARDS C, AS_TERMS T, AS_PAYMETHOD P
                        where S.SA_CARDID=C.CA_ID and T.TE_ID=S.SA_TERMID and S.SA_PAYMETHOD=P.PA_ID
                        and SA_DATE>=cast(@dt1 as varchar(512)) and SA_DATE<=cast(@dt2 as varchar(512)) ";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    SaleRecord rec;
                    // Any SA_TYPE other than 'INVOICE' is treated as a quote.
                    if (reader["SA_TYPE"].ToString() == "INVOICE")
                        rec = new SaleRecord(SaleRecordType.Invoice);
                    else
                        rec = new SaleRecord(SaleRecordType.Quote);
                    rec.invoiceid = Convert.ToInt32(reader["SA_INVOICEID"].ToString());
                    rec.card = reader["CA_NAME"].ToString();
                    rec.terms = reader["TE_DESC"].ToString();
                    rec.shipping = reader["SA_SHIPPING"].ToString();
                    rec.invoiceDate = Convert.ToDateTime(reader["SA_DATE"]);
                    rec.dueDate = Convert.ToDateTime(reader["SA_DUEDATE"]);
                    rec.shipDate = Convert.ToDateTime(reader["SA_SHIPDATE"]);
                    rec.customerPO = reader["SA_CUSTPO"].ToString();
                    rec.comment = reader["SA_COMMENT"].ToString();
                    rec.glmemo = reader["SA_GLMEMO"].ToString();
                    rec.paymethod = reader["PA_DESC"].ToString();
                    rec.paydetails = reader["SA_PAYDETAILS"].ToString();
                    rec.totalDue = Convert.ToDecimal(reader["SA_TOTALDUE"].ToString());
                    rec.totalPaid = Convert.ToDecimal(reader["SA_PAID"].ToString());
                    // type keeps the stored text, such as 'INVOICE', next to the record type
                    // chosen above.
                    rec.type = reader["SA_TYPE"].ToString();
                    rec.tags = reader["SA_TAGS"].ToString();
                    // A NULL SA_EMAILED gives a null emailedDate; UpdateInvoiceEmailed needs a
                    // value there before it writes.
                    if (reader["SA_EMAILED"].GetType() == typeof(System.DBNull))
                    {
                        rec.emailedDate = null;
                    }
                    else
                    {
                        rec.emailedDate = Convert.ToDateTime(reader["SA_EMAILED"]);
                    }
                    if (reader["SA_FREIGHT"].GetType() == typeof(System.DBNull))
                    {
                        rec.templateIndex = 0;
                    }
                    else
                        rec.templateIndex = Convert.ToInt32(reader["SA_FREIGHT"]);

                    // The lines are loaded by a separate query while this reader is still open.
                    loadSaleItems(rec.invoiceid, rec.records);
                    rec.SetTaxFlagAndUpdateTotals();

                    lst.Add(rec);
                }
                return lst;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading invoices\n", ex.Message);
                return lst;
            }
        }
        public static void DeleteAccount(Account a)
        {
            try
            {
                // Nothing checks for ledger, register or item lines that use the account. Those
                // rows then drop out of queries that inner-join as_accounts, such as
                // LoadGeneralLedger and LoadRegister.
                string cmdstr = "delete from as_accounts where ac_id=" + a.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while deleting from as_accounts\n", ex.Message);
            }
        }
        public static void DeleteSupplier(int textSupId)
        {
            try
            {
                // Removes the supplier's bank and ABN row; the card itself is removed by
                // DeleteCard.
                string cmdstr = "delete from as_supplier where sp_id=" + textSupId;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while saving supplier detailes:\n", ex.Message);
            }
        }
        public static void CreateSupplier(Supplier supplierDetails)
        {
            try
            {
                // sp_id is the primary key, so a second insert for the same id fails.
                string cmdstr = "insert into as_supplier values(" + supplierDetails.textSupId + ", '" + globalvars.quote(supplierDetails.textBank) +
"',  '" + globalvars.quote(supplierDetails.textAcName) + "', '" + globalvars.quote(supplierDetails.textAcNumber) + "', '" +
    globalvars.quote(supplierDetails.textAcBSB) + "','" + globalvars.quote(supplierDetails.textABN) + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while saving supplier detailes:\n", ex.Message);
            }
        }
        public static BindingList<Cards> LoadAllCards(CardType type)
        {
            BindingList<Cards> blist = new BindingList<Cards>();
            try
            {
                // The filter below is added according to the card type.
                string query1 =
                 "select ca_id,ca_name,ca_type,ca_phone,ca_altphone,ca_fax,ca_email,ca_website,ca_contact,ca_altcontact,ca_notes,ca_image from as_cards";
                // A CardType outside these four leaves the query unfiltered, so every card is
                // returned.
                switch (type)
                {
                    case CardType.Customer:
                        query1 += " where ca_type='Customer'";
                        break;
                    case CardType.Employee:
                        query1 += " where ca_type='Employee'";
                        break;
                    case CardType.Personal:
                        query1 += " where ca_type='Personal'";
                        break;
                    case CardType.Supplier:
                        query1 += " where ca_type='Supplier'";
                        break;

                }
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                    try
                    {
                        // A missing or invalid image path is ignored and the card is still listed.
                        image.UriSource = new Uri(reader["ca_image"].ToString());
                    }
                    catch (Exception) { }
                    // ca_image is not copied into the card.
                    Cards crd = new Cards()
                    {
                        id = Convert.ToInt32(reader["ca_id"]),
                        name = reader["ca_name"].ToString(),
                        cardType = reader["ca_type"].ToString(),
                        phone = reader["ca_phone"].ToString(),
                        altcontact = reader["ca_altcontact"].ToString(),
                        Notes = reader["ca_notes"].ToString(),
                        altphone = reader["ca_altphone"].ToString(),
                        contact = reader["ca_contact"].ToString(),
                        email = reader["ca_email"].ToString(),
                        fax = reader["ca_fax"].ToString(),
                        website = reader["ca_website"].ToString()
                    };
                    // blist is returned even after an error, holding the cards read before it.
                    blist.Add(crd);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading all cards", ex.Message);
            }
            return blist;
        }
        public static List<Payments> LoadPaymentsByCard(int cardId)
        {
            List<Payments> list = new List<Payments>();
            try
            {
                // Unlike LoadPurchasePayments, invoices with nothing owing are kept.
                FbCommand cmd = new FbCommand("select SA_TYPE, SA_DATE,SA_INVOICEID,SA_TOTALDUE,SA_PAID from AS_SALES where SA_TYPE='INVOICE' and SA_CARDID=" + cardId.ToString(), globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Payments pay = new Payments();
                    string type = reader["sa_type"].ToString();
                    // Keeps only the part before the first space of the date text, which drops the
                    // time part.
                    pay.date = reader["sa_date"].ToString().Split(' ')[0];
                    pay.invoiceID = reader["sa_invoiceid"].ToString();
                    pay.saleAmount = Convert.ToDecimal(reader["sa_totaldue"]);
                    decimal paid = Convert.ToDecimal(reader["sa_paid"]);
                    // dueAmount is what is still owed: due 100 with 25 paid gives 75.
                    // appliedAmount starts at 0 for the caller to fill.
                    pay.dueAmount = pay.saleAmount - paid;
                    pay.appliedAmount = 0;
                    list.Add(pay);
                }
                return list;
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading invoices per card", ex.Message);
                return list;
            }
        }

        public static BindingList<Location> LoadLocationByCard(int ca_id)
        {
            BindingList<Location> blist = new BindingList<Location>();
            try
            {
                // ca_id is an int and is appended into the SQL.
                string query1 = "select ca_id,lo_name,lo_address,lo_city,lo_state,lo_postcode,lo_country from as_locations where ca_id=" + ca_id.ToString();
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Location loca = new Location()
                    {
                        cardId = Convert.ToInt32(reader["ca_id"]),
                        name = reader["lo_name"].ToString(),
                        address = reader["lo_address"].ToString(),
                        city = reader["lo_city"].ToString(),
                        state = reader["lo_state"].ToString(),
                        postcode = reader["lo_postcode"].ToString(),
                        country = reader["lo_country"].ToString()
                    };
                    blist.Add(loca);
                }
                reader.Close();
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading locations\n", ex.Message);
            }
            return blist;
        }
        /// <summary>
        /// Creates an embedded Firebird file (ServerType=1), with the NONE character set the wide
        /// text columns need, and leaves it open in
        /// globalvars.connection. It returns false, after showing a message, if creation or opening
        /// fails.
        /// </summary>
        public static bool CreateDabasefile(string filename)
        {
            string user = "SYSDBA";
            string password = "masterkey";
            // The embedded server uses the fixed user and password above.
            string connstring = "ServerType=1;User=" + user + ";Password=" + password + ";Dialect=3;Charset=NONE;Database=" + filename;
            globalvars.connection = new FbConnection(connstring);
            System.Collections.Hashtable tbl = new System.Collections.Hashtable();
            tbl.Add("User", user);
            tbl.Add("Password", password);
            tbl.Add("Database", filename);
            tbl.Add("ServerType", 1);
            try
            {
                // The file is created from the connection string alone; the connection object
                // stays closed until Open below.
                FbConnection.CreateDatabase(connstring);
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating database file", ex.Message); return false;
            }
            try
            {

                // On success the connection stays open in globalvars.connection for every later
                // call.
                globalvars.connection.Open();
            }
            catch (Exception ex)
            {
                Message.Show("Error while opening connection to file", ex.Message); return false;
            }
            // Also treats an open that returns without reaching the Open state as a failure.
            if (globalvars.connection.State != ConnectionState.Open)
            {
                // The connection object stays assigned even when this check fails.
                Message.Show("Error while trying to open file\nFile may be in use", "");
                return false;
            }
            return true;
        }
        public static List<PayCycle> LoadPayCycles(string dt1, string dt2)
        {
            List<PayCycle> lst = new List<PayCycle>();
            try
            {
                // Only the start date is filtered, so a cycle that starts inside the range is
                // included even when it ends after dt2.
                string query1 = @"select PC_ID, PC_TYPE, PC_FROMDATE, PC_TODATE, PC_PAYDATE
                        FROM  AS_PAYCYCLES A  
                        where PC_FROMDATE>=cast(@dt1 as varchar(512)) and PC_FROMDATE<=cast(@dt2 as varchar(512))" +
                          @"  order by PC_FROMDATE,PC_TYPE";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    PayCycle pc = new PayCycle();
                    pc.cycleId = Convert.ToInt32(reader["PC_ID"]);
                    pc.fromDate = Convert.ToDateTime(reader["PC_FROMDATE"]);
                    pc.toDate = Convert.ToDateTime(reader["PC_TODATE"]);
                    // A NULL pay date leaves payDate at its default, which marks an unpaid cycle.
                    if (reader["PC_PAYDATE"].GetType() != typeof(System.DBNull))
                    {
                        pc.payDate = Convert.ToDateTime(reader["PC_PAYDATE"]);
                    }
                    if (reader["PC_TYPE"].GetType() != typeof(System.DBNull))
                    {
                        // The integer is cast straight to CycleType; as with any C# enum cast, a
                        // number with no named value is still accepted.
                        pc.type = (CycleType)Convert.ToInt32(reader["PC_TYPE"]);
                    }
                    lst.Add(pc);
                }

                return lst;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading pay cycles\n", ex.Message);
                return lst;
            }
        }

        /// <summary>
        /// emailedDate must have a value; .Value throws otherwise, and that exception is not an
        /// FbException.
        /// </summary>
        public static void UpdateInvoiceEmailed(SaleRecord inv)
        {
            try
            {
                // Only the date part is stored, written as day.month.year text.
                FbCommand cmd = new FbCommand("update AS_SALES set SA_EMAILED='" + inv.emailedDate.Value.ToString("dd.MM.yyyy") +
                     "' where SA_INVOICEID=" + inv.invoiceid.ToString(), globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while trying to update email date in invoice\n", ex.Message);
            }
        }

        public static void CreateLeaveRecord(LeaveRecord crd, int leavetypeId, int empId)
        {
            try
            {
                // Values follow table order: id, type, employee, from, to, hours. empId is the
                // card id that LoadLeaveRecords joins on.
                string cmdstr = "insert into as_leaverecord values(" +
                    crd.Id + "," + leavetypeId + "," + empId + ",'" + crd.StartDate.ToString("dd.MM.yyyy") +
                         "','" + crd.EndDate.ToString("dd.MM.yyyy") + "'," + crd.Hours + ")";

                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to leave types\n", ex.Message);
            }
        }
        public static void UpdateLeaveType(LeaveType crd)
        {
            try
            {
                // The bool flags are written as 0/1 through Convert.ToInt32.
                string cmdstr = "update as_leavetypes set lt_name='" + globalvars.quote(crd.Name) + "', lt_hours=" + crd.HoursEntitled + ",lt_ispaid="
                             + Convert.ToInt32(crd.PaidLeave) + ",lt_isvisible=" + Convert.ToInt32(crd.ShowPaySlip) + " where lt_id=" + crd.Id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating leave types\n", ex.Message);
            }
        }
        public static bool CreateEmployee(int cardId, Employee employeeDetails)
        {
            try
            {
                string cmdstr = "insert into as_employee values(" + employeeDetails.textEmpId + ", " + employeeDetails.cbMartial + ",'" +
                                                                employeeDetails.dateDOB.ToString("dd.MM.yyyy") + "', " + employeeDetails.cbGender + ", '" +
                                                                    employeeDetails.dateHire.ToString("dd.MM.yyyy") + "', '" + employeeDetails.dateLeaving.ToString("dd.MM.yyyy") +
                                                                    "', " + employeeDetails.cbEmployment + ", '" + globalvars.quote(employeeDetails.textTitle) +
                                                                    "', '" + globalvars.quote(employeeDetails.textDepartment) + "',  " + cardId + ", " + employeeDetails.cbWageType + ", " + employeeDetails.textWagesFigure +
                                                                    ", " + employeeDetails.cbPayFrequency + ", '" + globalvars.quote(employeeDetails.textBank) +
                                                                    "',  '" + globalvars.quote(employeeDetails.textAcName) + "', '" + globalvars.quote(employeeDetails.textAcNumber) + "', '" + globalvars.quote(employeeDetails.textAcBSB) + "', " + employeeDetails.textLeaveRate +
                                                                    ",  " + employeeDetails.cbTaxScale + ", " + Convert.ToInt32(employeeDetails.isHELP) + ", " + Convert.ToInt32(employeeDetails.isSFSS)
                                                                    + ", NULL, '" + globalvars.quote(employeeDetails.textTFN) + "', " + employeeDetails.textSuperRate + ", '" + globalvars.quote(employeeDetails.textSuperName) + "', '" + globalvars.quote(employeeDetails.textSuperMember)
                                                                    + "' )";
                // This command is always given the shared transaction field; when that field is
                // null, the command runs outside a transaction.
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection, transaction);
                cmd.ExecuteNonQuery();
                // true means the insert ran; on any error the method returns false after the
                // message.
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving employee record", ex.Message);
                return false;
            }
        }
        public static void DeleteEmployee(int employeeId)
        {
            try
            {
                string cmdstr = "delete from as_employee where em_id=" + employeeId;
                // Uses the shared transaction the same way as CreateEmployee, so a rollback also
                // undoes the delete.
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection, transaction);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting employee record", ex.Message);
            }
        }
        public static void CreateLeaveType(LeaveType crd)
        {
            try
            {
                // Inserted by position in table order: id, name, hours, paid flag, visible flag.
                string cmdstr = "insert into as_leavetypes values(" +
                    crd.Id + ",'" + globalvars.quote(crd.Name) + "'," + crd.HoursEntitled + "," +
                    Convert.ToInt32(crd.PaidLeave) + "," + Convert.ToInt32(crd.ShowPaySlip) + ")";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to leave types\n", ex.Message);
            }
        }
        /// <summary>
        /// Clearing PC_PAYDATE marks the cycle as unpaid; LoadPayCycles then leaves payDate at its
        /// default.
        /// </summary>
        public static void UpdatePayCyclePayDateNull(PayCycle cyc)
        {
            try
            {
                // The cycle id is an int and is appended into the SQL.
                FbCommand cmd = new FbCommand("update AS_PAYCYCLES set PC_PAYDATE=NULL where PC_ID=" + cyc.cycleId, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating pay date to null\n", ex.Message);
            }
        }
        public static void UpdatePayCyclePayDate(PayCycle cyc)
        {
            try
            {
                // The pay date is written as dd.MM.yyyy text.
                FbCommand cmd = new FbCommand("update AS_PAYCYCLES set PC_PAYDATE='" + cyc.payDate.ToString("dd.MM.yyyy") + "' where PC_ID="
                    + cyc.cycleId, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating pay date\n", ex.Message);
            }
        }

        public static void UpdatePaySlip(PaySlip s)
        {
            try
            {
                // Decimal values are concatenated with the current culture's ToString, so a
                // culture that uses a comma for the decimal separator produces invalid SQL.
                FbCommand cmd = new FbCommand("update AS_PAYSLIPS set PS_GROSS=" + s.Gross + ",PS_PAYG=" + s.Tax +
                 " ,PS_SUPER=" + s.Super + ",PS_ADDITION=" + s.BeforeAddition + ",PS_DEDUCTION=" + s.BeforeDeduction + ",PS_NET=" + s.NetPay + ",PS_BASE=" + s.Base + ",PS_POSTADDITION=" + s.AfterAddition +
                 ",PS_POSTDEDUCTION=" + s.AfterDeduction + " where PS_CYCLEID=" + s.cycleId + " and   PS_CARDID=" + s.cardId, globalvars.connection);
                // Updates the slip matched by cycle and card; when no such slip exists, nothing
                // changes and no error occurs.
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating pay slip\n", ex.Message);
            }
        }
        public static void CreatePayCycle(PayCycle cyc)
        {
            try
            {
                // PC_PAYDATE is left NULL on creation; UpdatePayCyclePayDate sets it later.
                string cmdstr = "insert into AS_PAYCYCLES(PC_ID, PC_TYPE, PC_FROMDATE, PC_TODATE) values(" +
                                   cyc.cycleId + " ," + ((int)cyc.type).ToString() + " ,'" +
                                   cyc.fromDate.ToString("dd.MM.yyyy") + "','" + cyc.toDate.ToString("dd.MM.yyyy") + "')";
                // PC_ID is the primary key, so an id already in use fails with the message below.
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while trying to add paycycle\n", ex.Message);
            }
        }
        public static void CreatePaySlip(PaySlip slip)
        {
            try
            {
                // The named column list fixes the order of the values. Nothing checks for an
                // existing slip; UpdatePaySlip is the way to change one.
                string cmdstr = "insert into AS_PAYSLIPS (PS_CYCLEID,PS_CARDID,PS_GROSS,PS_PAYG,PS_SUPER,PS_ADDITION,PS_DEDUCTION,PS_NET,PS_BASE,PS_POSTADDITION,PS_POSTDEDUCTION) values(" + slip.cycleId + "," + slip.cardId + ","
                    + slip.Gross + "," + slip.Tax + "," + slip.Super + "," + slip.BeforeAddition + "," + slip.BeforeDeduction + ","
                    + slip.NetPay + "," + slip.Base + "," + slip.AfterAddition + "," + slip.AfterDeduction + ")";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while trying to add payslips\n", ex.Message);
            }
        }

        public static List<RegisterItem> LoadRegisterItems(string registerId)
        {
            List<RegisterItem> list = new List<RegisterItem>();
            try
            {
                // The register id arrives as text and is cast on the server. The inner join drops
                // lines whose account is gone.
                string query1 = "select rg_note,ac_name,rg_amount,rg_taxcode from as_registeritems, as_accounts where rg_accountid=ac_id and rg_id=cast(@registerid as varchar(512))";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@registerid", registerId ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    RegisterItem it = new RegisterItem()
                    {
                        note = reader["rg_note"].ToString(),
                        account = new StrTuple(reader["ac_name"].ToString(), ""),
                        amount = Convert.ToDecimal(reader["rg_amount"]),
                        taxCode = reader["rg_taxcode"].ToString()
                    };
                    list.Add(it);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading registry items\n", ex.Message);
                return list;
            }
        }
        /// <summary>
        /// Replaces any transaction already held in the field without ending it.
        /// </summary>
        public static FbTransaction BeginTransaction()
        {
            // On a connection without an open transaction, this starts one and stores it for the
            // methods that check the field.
            transaction= globalvars.connection.BeginTransaction();

            return transaction;
        }
        /// <summary>
        /// Does nothing when no transaction is open. The field is cleared after the rollback so
        /// later commands run outside it.
        /// </summary>
        public static void RollbackTransaction()
        {
            if (transaction != null)
            {
                // Rolls back every command that joined the shared transaction.
                transaction.Rollback();
                transaction.Dispose();
                transaction = null;
            }
        }
        /// <summary>
        /// Commits and clears the field. When no transaction is open this does nothing, so a caller
        /// can end unconditionally.
        /// </summary>
        public static void EndTransaction()
        {
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = null;
            }
        }
        /// <summary>
        /// Overwrites sa_paid with the given total; it does not add to the existing amount.
        /// </summary>
        public static bool UpdateInvoiceSetPayment(int paymethod, string paydetails, decimal paid, string invoiceID)
        {
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // paid is appended with decimal.ToString; the invoice id text is cast on the
                // server.
                string update1 = "update as_sales set sa_paymethod=" + paymethod.ToString() + ", sa_paydetails=@paydetails, sa_paid=" + paid.ToString()
                                           + " where sa_invoiceid=cast(@invoiceid as varchar(512))";
                cmd.CommandText = update1;
                cmd.Parameters.Add("@paydetails", paydetails ?? string.Empty);
                cmd.Parameters.Add("@invoiceid", invoiceID ?? string.Empty);
                // Joins the shared transaction when one is open, so a payment and its register
                // entries can commit together.
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while selecting from updating invoice payment\n", ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Only purchases with money still owing are returned.
        /// </summary>
        public static List<Payments> LoadPurchasePayments(int cardId)
        {
            List<Payments> list = new List<Payments>();
            try
            {
                // Purchases have no type column, so there is no type filter here.
                FbCommand cmd = new FbCommand("select PO_DATE,PO_ID,PO_TOTALDUE,PO_PAID from AS_PURCHASES where PO_CARDID=" + cardId.ToString(),
                                                    globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Payments pay = new Payments();
                    pay.date = reader["po_date"].ToString().Split(' ')[0];
                    pay.invoiceID = reader["po_id"].ToString();
                    pay.saleAmount = Convert.ToDecimal(reader["po_totaldue"]);
                    decimal paid = Convert.ToDecimal(reader["po_paid"]);
                    pay.dueAmount = pay.saleAmount - paid;
                    pay.appliedAmount = 0;
                    // Only positive balances are kept: due 100 paid 100 gives 0, which is skipped.
                    if (pay.dueAmount > 0)
                        list.Add(pay);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while selecting from as_purchases\n", ex.Message);
                return list;
            }

        }

        public static bool UpdatePurchasePayment(int paymethod, string paydetails, decimal paid, string invoiceID)
        {
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                // po_paid is replaced, not increased, as in UpdateInvoiceSetPayment.
                string update1 = "update as_purchases set po_paymethod=" + paymethod.ToString() + ", po_paydetails=@paydetails,po_paid=" + paid
                                           + " where po_id=cast(@invoiceid as varchar(512))";
                cmd.CommandText = update1;
                cmd.Parameters.Add("@paydetails", paydetails ?? string.Empty);
                cmd.Parameters.Add("@invoiceid", invoiceID ?? string.Empty);
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (FbException ex)
            {
                // Only FbException is caught here, whereas the invoice version catches every
                // exception.
                Message.Show("Error while applying payment to purchase \n", ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Returns false without writing when the line has no account. The account is looked up by
        /// name.
        /// </summary>
        public static bool CreateRegisterItem(int txId, RegisterItem reg)
        {
            try
            {
                if (reg.account == null)
                {
                    return false;
                }
                // The line's account name is resolved to its id through
                // globalvars.convertAccountToId.
                string cmdstr = "insert into as_registeritems values(" + txId.ToString() + ",'" +
                     globalvars.quote(reg.note) + "'," + globalvars.convertAccountToId(reg.account.str1) + "," + reg.amount.ToString() + ",'" + globalvars.quote(reg.taxCode) + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                // Joins the shared transaction when one is open, together with the
                // CreateRegisterTx header.
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_registeritem\n", ex.Message);
                return false;
            }

        }
        /// <summary>
        /// deposit and withdrawal are text. The word NULL, in any case, stores a database NULL,
        /// which marks the side that is unused (see LoadRegister).
        /// </summary>
        public static bool CreateRegisterTx(int id, string dt, int cardId, int acctId, string payee,
            string gl_memo, string refe, string deposit, string withdrawal, string tags)
        {
            try
            {
                // rg_paymethod and RG_PAYDETAILS are always inserted as NULL.
                string cmdstr = "insert into as_register values(" + id.ToString() + ",cast(@dt as varchar(512))," + cardId.ToString() + "," +
                    acctId.ToString() + ",'" + globalvars.quote(payee) + "','" + globalvars.quote(gl_memo) + "','" + globalvars.quote(refe) + "',NULL,NULL," +
                    "cast(@deposit as varchar(512)),cast(@withdrawal as varchar(512)),'" + globalvars.quote(tags) + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@dt", dt ?? string.Empty);
                // Example: deposit '250.00' and withdrawal 'NULL' store 250 and a NULL, which
                // LoadRegister reads as Receive.
                cmd.Parameters.Add("@deposit", NumericText(deposit));
                cmd.Parameters.Add("@withdrawal", NumericText(withdrawal));
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }
                // Returns true when the insert ran; on an FbException it returns false after the
                // message.
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_register\n", ex.Message);
                return false;
            }
        }
        public static void CreatePayMethod(PayMethod crd)
        {
            try
            {
                // crd.id is chosen by the caller, and the insert does not check for an existing
                // id.
                string cmdstr = "insert into as_paymethod values(" +
                    crd.id + ",'" + globalvars.quote(crd.desc) + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_paymethod\n", ex.Message);
            }
        }
        public static void UpdatePayMethod(PayMethod crd)
        {
            try
            {
                // Only the description changes; sales and purchases keep pointing at the same id.
                string cmdstr = "update as_paymethod set pa_desc='" + globalvars.quote(crd.desc) + "' where pa_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updaing as_paymethod\n", ex.Message);
            }
        }
        public static void UpdateTerm(Term crd)
        {
            try
            {
                // Only the description text changes; the id stays.
                string cmdstr = "update as_terms set te_desc='" + globalvars.quote(crd.desc) + "' where te_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updaing as_terms\n", ex.Message);
            }
        }
        public static Tuple<decimal, decimal> GetDebitCreditForAccount(string dateFromStr, string dateToStr, int accountId)
        {
           
            Tuple<decimal, decimal> t = new Tuple<decimal, decimal>(0,0);
            try
            {
                // GROUP BY on a single account gives one row or none. With no rows the result
                // stays (0,0). Both sums are rounded to 2 places, for example 12.3456 becomes
                // 12.35.
                string query999 = "SELECT sum(TX_DEBIT) ,sum(TX_CREDIT) FROM AS_ACCOUNTS A JOIN AS_LEDGER L ON (A.AC_ID = L.AC_ID)  where (tx_credit>0 or tx_debit>0)" +
                    " and tx_date>=cast(@dt1 as varchar(512)) and tx_date<=cast(@dt2 as varchar(512))" +
                    "   and A.AC_ID=" + accountId + " GROUP BY A.AC_ID";
                FbCommand cmd = new FbCommand(query999, globalvars.connection);
                cmd.Parameters.Add("@dt1", dateFromStr ?? string.Empty);
                cmd.Parameters.Add("@dt2", dateToStr ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                 // Column 0 is the debit sum and column 1 the credit sum.
                 t = new Tuple<decimal, decimal>(Math.Round(Convert.ToDecimal(reader[0]),2), Math.Round(Convert.ToDecimal(reader[1]),2));
                    return t;
                }
                return t; 
            }
            catch (Exception ex)
            {
                // Any exception gives (0,0) after the message.
                Message.Show("Error while running mini report\n", ex.Message);
                return t;
            }
        }
        public static bool UpdateInvoiceSetPaid(decimal updatedPaid, string invoiceId)
        {
            try
            {
                // sa_paid is replaced with updatedPaid.
                string update1 = "update as_sales set sa_paid=" + updatedPaid.ToString()
                                                                       + " where sa_invoiceid=cast(@invoiceid as varchar(512))";
                // The shared transaction field is passed directly; when it is null the update runs
                // on its own.
                FbCommand cmd = new FbCommand(update1, globalvars.connection, transaction);
                cmd.Parameters.Add("@invoiceid", invoiceId ?? string.Empty);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while updating \n", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Renames a tax code by finding it through its description, type and rate. Every row that
        /// matches all three is renamed.
        /// </summary>
        public static void UpdateTaxCodeByOtherFields(TaxCode crd)
        {
            try
            {
                // The rate is matched after a server cast from the text sent.
                string cmdstr = "update as_taxcodes set ta_code='" + globalvars.quote(crd.code) + "' where ta_desc='" + globalvars.quote(crd.desc) + "' and ta_type='" +
                        globalvars.quote(crd.type) + "' and ta_rate=cast(@rate as varchar(512))";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@rate", crd.rate ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating taxcodes\n", ex.Message);
            }
        }
        public static void UpdateTaxCodeByCode(TaxCode crd)
        {
            try
            {
                // The row is found by code, so this method cannot rename a code;
                // UpdateTaxCodeByOtherFields does that.
                string cmdstr = "update as_taxcodes set ta_desc='" + globalvars.quote(crd.desc) + "',ta_type='" +
                        globalvars.quote(crd.type) + "',ta_rate=cast(@rate as varchar(512)) where ta_code='" + globalvars.quote(crd.code)+"'";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@rate", crd.rate ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating taxcodes\n", ex.Message);
            }
        }
        /// <summary>
        /// Joins the given transaction when one is passed, instead of using the shared field.
        /// </summary>
        public static void UpdateItem(ItemClass crd, FbTransaction tx = null)
        {
            try
            {
                // The prices are appended with decimal.ToString and the flags as 0/1; the text
                // fields go through globalvars.quote.
                string cmdstr = "update as_items set it_name='" + globalvars.quote(crd.name) + "',it_type='" + globalvars.quote(crd.type) +
                   "',it_taxcode='" + globalvars.quote(crd.taxcode) + "',it_sellprice=" + crd.sellprice + ",it_buyprice=" + crd.buyprice +
                   ",it_buying=" + Convert.ToInt32(crd.buying) + ",it_selling=" + Convert.ToInt32(crd.selling) + ",it_tracking=" +
                   Convert.ToInt32(crd.tracking) + ",it_stock=" + crd.stock + " ,it_code='" + globalvars.quote(crd.code) + "' where it_id=" + crd.id.ToString();
                FbCommand cmd;
                // Only the tx argument is checked; the shared transaction field is not used here.
                if (tx != null)
                {
                    cmd = new FbCommand(cmdstr, globalvars.connection, tx);
                }
                else
                    cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updaing as_items\n", ex.Message);
            }
        }
        public static void CreateTerm(Term crd)
        {
            try
            {
                // The id is supplied by the caller.
                string cmdstr = "insert into as_terms values(" +
                    crd.id + ",'" + globalvars.quote(crd.desc) + "')";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting to as_terms\n", ex.Message);
            }
        }

        /// <summary>
        /// Despite the name, this converts a quote into an invoice by setting SA_TYPE to 'INVOICE'.
        /// </summary>
        public static void UpdateInvoiceToQuote(int invoiceId)
        {
            try
            {
                // The id is an int and is appended into the SQL.
                FbCommand cmd = new FbCommand("update AS_SALES set SA_TYPE='INVOICE' where SA_INVOICEID=" + invoiceId, globalvars.connection);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while trying to convert Quote to Invoice\n", ex.Message);
            }
        }
        public static void UpdateAccount(Account crd)
        {
            try
            {
                // The balance goes through double with the "G" format, which can lose decimal
                // digits beyond double precision.
                string cmdstr = "update as_accounts set ac_parent=" + crd.parent + ",ac_name='" + globalvars.quote(crd.name) + "',ac_type='" +
                    globalvars.quote(crd.type) + "',ac_balance=" + Convert.ToDouble(crd.balance).ToString("G") + ", ac_bas=@bas" +
                    " where ac_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                // ac_group is not in the update, so an account keeps the group it was created
                // with.
                cmd.Parameters.Add("@bas", crd.BASfield ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating as_accounts\n", ex.Message);
            }
        }
        public static void UpdateCardAll(Cards crd)
        {
            try
            {
                // ca_image is not in the update, so the stored image text stays as it was.
                string cmdstr = "update as_cards set  ca_name=@name, ca_type=@type, ca_phone=@phone, ca_altphone=@altphone, ca_fax=@fax, ca_email=@email" +
                    ", ca_website=@website, ca_contact=@contact, ca_altcontact=@altcontact, ca_notes=@notes where ca_id=" + crd.id;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@name", crd.name ?? string.Empty);
                cmd.Parameters.Add("@type", crd.cardType ?? string.Empty);
                cmd.Parameters.Add("@phone", crd.phone ?? string.Empty);
                cmd.Parameters.Add("@altphone", crd.altphone ?? string.Empty);
                cmd.Parameters.Add("@fax", crd.fax ?? string.Empty);
                cmd.Parameters.Add("@email", crd.email ?? string.Empty);
                cmd.Parameters.Add("@website", crd.website ?? string.Empty);
                cmd.Parameters.Add("@contact", crd.contact ?? string.Empty);
                cmd.Parameters.Add("@altcontact", crd.altcontact ?? string.Empty);
                cmd.Parameters.Add("@notes", crd.Notes ?? string.Empty);
                // No sync record is written here, whereas UpdateCard writes one.
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating as_cards\n", ex.Message);
            }
        }
        /// <summary>
        /// colName is quoted as an identifier in upper case. Quoted Firebird names are
        /// case-sensitive and unquoted column names are stored in upper case, so "ca_phone" becomes
        /// "CA_PHONE".
        /// </summary>
        public static void UpdateCard(string colName, string value, int cardId)
        {
            try
            {
                // Only the column name is spliced into the SQL; the value is bound as a parameter.
                string cmdstr = "update as_cards set " + QuoteIdentifier(colName) + "=@value where ca_id=" + cardId;
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@value", value ?? string.Empty);
                cmd.ExecuteNonQuery();
                // Reloads the card after the update so that the sync record holds its full current
                // state.
                CommonFunctions.AddSyncRecord("card", "update", cardId, globalvars.loadCardById(cardId).ToJSON());
            }
            catch (FbException ex)
            {
                Message.Show("Error while updating as_cards\n", ex.Message);
            }
        }
        public static List<PaySlip> LoadPaySlips(PayCycle cyc)
        {
            List<PaySlip> lst = new List<PaySlip>();
            try
            {
                // The inner joins need both the cycle and the card to exist. Slips come back
                // ordered by card id.
                string query1 = @"select CA_NAME,PS_CYCLEID, PS_CARDID, PS_GROSS, PS_PAYG, PS_SUPER, PS_ADDITION, PS_DEDUCTION, PS_NET,PS_BASE,PS_POSTADDITION,PS_POSTDEDUCTION
                        FROM  AS_PAYSLIPS A 
                        INNER JOIN AS_PAYCYCLES P ON (A.PS_CYCLEID = P.PC_ID) 
                        INNER JOIN AS_CARDS C ON (A.PS_CARDID = C.CA_ID) 
                        where PS_CYCLEID=" + cyc.cycleId.ToString() +
                                  @" order by PS_CARDID";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {

                    PaySlip sl = new PaySlip();
                    // The FLOAT columns are converted to decimal without NULL checks.
                    sl.cycleId = Convert.ToInt32(reader["PS_CYCLEID"]);
                    sl.cardName = reader["CA_NAME"].ToString();
                    sl.cardId = Convert.ToInt32(reader["PS_CARDID"]);
                    sl.Base = Convert.ToDecimal(reader["PS_BASE"]);
                    sl.Super = Convert.ToDecimal(reader["PS_SUPER"]);
                    sl.BeforeAddition = Convert.ToDecimal(reader["PS_ADDITION"]);
                    sl.BeforeDeduction = Convert.ToDecimal(reader["PS_DEDUCTION"]);
                    sl.Gross = Convert.ToDecimal(reader["PS_GROSS"]);
                    sl.Tax = Convert.ToDecimal(reader["PS_PAYG"]);
                    sl.AfterAddition = Convert.ToDecimal(reader["PS_POSTADDITION"]);
                    sl.AfterDeduction = Convert.ToDecimal(reader["PS_POSTDEDUCTION"]);
                    sl.NetPay = Convert.ToDecimal(reader["PS_NET"]);
                    // Leave lines, accruals and balances are computed for each payslip from the
                    // cycle's dates.
                    sl.LineItems = Payroll.getLeaveForCycle(sl.cardId, cyc.fromDate, cyc.toDate);
                    sl.LeaveAccrued = Payroll.getHoursAccrued(sl.cardId, sl, cyc);
                    sl.LeaveBalances = Payroll.getLeaveBalances(sl.cardId, cyc.fromDate);
                    // Each slip is added after its leave data is computed.
                    lst.Add(sl);
                }
                return lst;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading pay slips\n", ex.Message);
                return lst;
            }
        }
        public static void CloseDatabase()
        {
            // globalvars.connection still holds the disposed object afterwards, so OpenDatabase or
            // CreateDabasefile must assign a new one before the next query.
            globalvars.connection.Close();
            globalvars.connection.Dispose();
        }

        /// <summary>
        /// Doubling embedded quotes keeps the name inside a single quoted identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // Example: ca_"x becomes "CA_""X".
            return "\"" + (name ?? string.Empty).ToUpperInvariant().Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Maps the text NULL, trimmed and in any case, to a database NULL; null input becomes an
        /// empty string.
        /// </summary>
        private static object NumericText(string value)
        {
            // Examples: " null " gives DBNull, "12.5" is passed as "12.5", and a null string
            // becomes "".
            if (value != null && string.Equals(value.Trim(), "NULL", StringComparison.OrdinalIgnoreCase))
                return DBNull.Value;
            return value ?? string.Empty;
        }

        public static BindingList<RegisterTx> LoadRegister(string dt1, string dt2, string bankAccount)
        {
            // The account filter is written into the SQL only when it is needed.
            string accStr = "and ac_name=@account";
            // The label "All Bank Accounts" removes the account filter and its parameter.
            if (bankAccount == "All Bank Accounts")
            {
                accStr = "";
            }
            BindingList<RegisterTx> list = new BindingList<RegisterTx>();
            try
            {
                // The left join keeps rows with no card, whose ca_name becomes empty. The inner
                // join on the account drops rows whose account is gone.
                string query1 = @"select rg_id,rg_date,ca_name,ac_name,rg_payeepayor,
                            rg_memo,rg_reference,rg_paymethod,rg_withdrawal,
                            rg_deposit,RG_TAGS 
                        FROM  AS_ACCOUNTS A  
                        INNER JOIN AS_REGISTER R ON (A.AC_ID = R.RG_ACCOUNTID) 
                        LEFT OUTER JOIN AS_CARDS C ON (R.RG_CARDID = C.CA_ID)
                        where rg_date>=cast(@dt1 as varchar(512)) and rg_date<=cast(@dt2 as varchar(512)) " + accStr + @"
                        order by rg_date,rg_id,rg_reference";
                FbCommand cmd = new FbCommand(query1, globalvars.connection);
                cmd.Parameters.Add("@dt1", dt1 ?? string.Empty);
                cmd.Parameters.Add("@dt2", dt2 ?? string.Empty);
                // @account is added only when the SQL uses it, which keeps the parameters matching
                // the query text.
                if (accStr.Length > 0)
                    cmd.Parameters.Add("@account", bankAccount ?? string.Empty);
                FbDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    RegisterTx it1 = new RegisterTx();
                    it1.id = Convert.ToInt32(reader["rg_id"]);
                    // The date is converted through its text form.
                    it1.dt = Convert.ToDateTime(reader["rg_date"].ToString());
                    it1.account = reader["ac_name"].ToString();
                    it1.payeeor = reader["rg_payeepayor"].ToString();
                    it1.card = reader["ca_name"].ToString();
                    it1.details = reader["rg_memo"].ToString();
                    it1.reference = reader["rg_reference"].ToString();
                    if (reader["rg_paymethod"].GetType() != typeof(System.DBNull))
                    {
                        it1.paymethod = Convert.ToInt32(reader["rg_paymethod"]);
                    }
                    else
                    {
                        // A NULL paymethod reads as 0, the 'None' id.
                        it1.paymethod = 0;
                    }
                    if (reader["rg_deposit"].GetType() != typeof(System.DBNull))
                    {
                        it1.deposit = Convert.ToDecimal(reader["rg_deposit"]);
                        // If both columns are set, the withdrawal check comes second and the row
                        // ends up as Spend.
                        it1.type = RegisterType.Receive;
                    }
                    else
                    {
                        it1.deposit = 0;
                    }
                    // When both amount columns are NULL, type keeps the value RegisterTx starts
                    // with.
                    if (reader["rg_withdrawal"].GetType() != typeof(System.DBNull))
                    {
                        it1.withdrawal = Convert.ToDecimal(reader["rg_withdrawal"]);
                        it1.type = RegisterType.Spend;
                    }
                    else
                    {
                        it1.withdrawal = 0;
                    }
                    // Tags are copied as stored.
                    it1.tags = reader["RG_TAGS"].ToString();
                    list.Add(it1);
                }
                return list;
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading registry\n", ex.Message);
                return list;
            }
        }
        public static bool CreateAccount(Account act)
        {
            try
            {
                // ac_id is the primary key, so an id already in use fails. The balance is appended
                // with decimal.ToString.
                string cmdstr = "insert into as_accounts(ac_id,ac_parent,ac_name,ac_type,ac_group,ac_balance,ac_bas) values(" + act.id +
                                        "," + act.parent + ",'" + globalvars.quote(act.name) + "','" + globalvars.quote(act.type) + "','" + globalvars.quote(act.group) + "'," + act.balance + ",@bas)";
                FbCommand cmd = new FbCommand(cmdstr, globalvars.connection);
                cmd.Parameters.Add("@bas", act.BASfield ?? string.Empty);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (FbException ex)
            {
                Message.Show("Error while inserting into as_accounts\n", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Pooling is off, so closing the connection releases the file instead of keeping it in a
        /// pool.
        /// </summary>
        public static bool OpenDatabase(string filename)
        {
            try
            {
                string user = "SYSDBA";
                string password = "masterkey";
                // Same embedded settings as CreateDabasefile, with pooling turned off.
                string connstring = "ServerType=1;User=" + user + ";Password=" + password + ";Dialect=3;Charset=NONE;Pooling=false;Database=" + filename;

                globalvars.connection = new FbConnection(connstring);
                // When Open fails, globalvars.connection still holds the new, unopened connection.
                globalvars.connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to open file\nFile may be in use", ex.Message);
                return false;
            }
        }
        
    }
}
