/*
 * Holds one money-in or money-out register transaction, its lines, their tax totals and its save
 * to the database and general ledger. RegisterItem is a single line with its own per-column
 * checks. RegisterTx owns a collection of those lines and raises change notifications for each
 * property. updateTotals turns the lines and their tax codes into ex-tax, tax and gross totals,
 * and writes the gross into deposit or withdrawal depending on type. The two Save methods run
 * inside one database transaction. They write the register row, the register lines and a balanced
 * ledger entry, then queue a sync record built from ToJSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Collections.ObjectModel;

using QifApi.Transactions;
using Newtonsoft.Json.Linq;
using System.Web;

namespace AccountingProject
{
    [Serializable]
    public class RegisterItem : System.ComponentModel.IDataErrorInfo
    {
        public override string ToString()
        {
            return this.note;
        }

        public string note { get; set; }
        public StrTuple account { get; set; }
        public decimal amount { get; set; }
        public string taxCode { get; set; }

        public String Error
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Per-column check used by data binding. A completely blank line (no account text, no note
        /// and a zero amount) reports no error for any column, so an empty row being typed into is
        /// not flagged. Otherwise each named column gets its own message, and names it does not
        /// know give an empty string.
        /// </summary>
        public String this[string columnName]
        {
            get
            {
                string result = string.Empty;

                if (account == null || account.str1 == null)
                    if (note == null || note == "")
                        if (amount == 0)
                            return result;

                if (columnName == "note")
                {
                    if(note == null || note.Length==0)
                            result = "Please enter a note for the register line";
                    // A note longer than 500 characters replaces the empty-note message; only one
                    // message is returned per column.
                    if(note != null && note.Length > 500)
                        result = "note is too long";
                }

                if (columnName == "account")
                {
                    if(account == null || account.str1 == null || account.str1.Length ==0)
                        result = "Please select a valid account for the register";
                }

                if (columnName == "taxCode")
                {
                    if (taxCode == null || taxCode == "")
                        result = "Please select a valid Tax Code for all rows";
                }

                if (columnName == "amount")
                {
                    if (amount == 0)
                        result = "Please enter a valid amount for register item";

                    // Amounts outside the Int32 range are refused even though the field is
                    // decimal; this test runs after the zero test and wins over it.
                    if (amount > Int32.MaxValue || amount < Int32.MinValue)
                        result = "Please enter a valid (smaller) amount for register item";
                }

                return result;
            }
        }
    }

    [Serializable]
    public class RegisterTx : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Kept out of serialization, so a serialized or deserialized transaction carries no
        /// subscribers.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Set by UpdateWin for records loaded from the database. It makes the Save methods delete
        /// the stored register and ledger rows before writing them again, and it makes the sync
        /// record an update rather than a create.
        /// </summary>
        public bool isUpdate;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe. It builds the combined delegate from a snapshot of the field,
            // then swaps it in only if the field still holds that snapshot. If another thread
            // changed the field in between, the loop retries with the new value, so no concurrent
            // subscription is lost.
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, handler2, newHandler);
                }
                while (handler != newHandler);
            }
            // Same compare-and-swap retry loop as add, using Delegate.Remove so that concurrent
            // unsubscribes do not overwrite each other.
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, handler2, newHandler);
                }
                while (handler != newHandler);
            }
        }

        /// <summary>
        /// A new transaction takes the next register id and the last date used, kept in globalvars.
        /// If that date cannot be converted, it falls back to today. Tax is treated as included by
        /// default, and one empty line is added so the grid has a row to type into.
        /// </summary>
        public RegisterTx()
        {
            this.records = new ObservableCollection<RegisterItem>();
            this.id = Register.getRegisterId();
            
            try
            {
                this.dt = Convert.ToDateTime(globalvars.lastDate);
            }
            catch (Exception)
            {
                this.dt = DateTime.Today;
            }
            this.checkBoxTax = true;
            records.Add(new RegisterItem());
        }

        /// <summary>
        /// Shallow copy. The clone gets its own collection, but it holds the same RegisterItem
        /// objects, and MemberwiseClone also copies the event delegate field, so subscribers are
        /// shared.
        /// </summary>
        public object Clone()
        {
            var tx=(RegisterTx)this.MemberwiseClone();
            tx.records = new ObservableCollection<RegisterItem>(this.records);
            return tx;
        }

        public bool isSpend { get { if (type == RegisterType.Spend) return true; else return false; } }


        private bool _checkBoxTax;
        /// <summary>
        /// Each setter below raises PropertyChanged only when the value really changes. Several of
        /// them also raise "Item" alongside their own name.
        /// </summary>
        public bool checkBoxTax { get { return _checkBoxTax; } set { if (_checkBoxTax != value) { _checkBoxTax = value; OnPropertyChanged("checkBoxTax"); } } }

        private bool _ReadOnly;
        public bool ReadOnly { get { return _ReadOnly; } set { if (_ReadOnly != value) { _ReadOnly = value; OnPropertyChanged("ReadOnly"); } } }

        private decimal _totalEx;
        public decimal totalEx { get { return _totalEx; } set { if (_totalEx != value) { _totalEx = value; OnPropertyChanged("totalEx"); } } }

        private decimal _totalTax;
        public decimal totalTax { get { return _totalTax; } set { if (_totalTax != value) { _totalTax = value; OnPropertyChanged("totalTax"); } } }

        private decimal _totalBalance;
        public decimal totalBalance { get { return _totalBalance; } set { if (_totalBalance != value) { _totalBalance = value; OnPropertyChanged("totalBalance"); } } }

        private ObservableCollection<RegisterItem> _records;
        public ObservableCollection<RegisterItem> records
        {
            get { return _records; }
            set { if (_records != value) { _records = value; OnPropertyChanged("Item"); OnPropertyChanged("records"); } }
        }

        private RegisterType _type;
        public RegisterType type
        {
            get { return _type; }
            // isSpend is derived from type, so a change of type raises it as well.
            set { if (_type != value) { _type = value; OnPropertyChanged("isSpend"); OnPropertyChanged("type"); } }
        }

        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set { if (_selected != value) { _selected = value; OnPropertyChanged("selected"); } }
        }

        private int _id;
        public int id { get { return _id; } set { if (_id != value) { _id = value; OnPropertyChanged("Item"); OnPropertyChanged("id"); } } }

        private DateTime _dt;
        public DateTime dt { get { return _dt; } set { if (_dt != value) { _dt = value; OnPropertyChanged("Item"); OnPropertyChanged("dt"); } } }

        private decimal _withdrawal;
        public decimal withdrawal { get { return _withdrawal; } set { if (_withdrawal != value) { _withdrawal = value; OnPropertyChanged("withdrawal"); } } }

        private int _paymethod;
        public int paymethod { get { return _paymethod; } set { if (_paymethod != value) { _paymethod = value; OnPropertyChanged("paymethod"); } } }

        private string _paydetails;
        public string paydetails { get { return _paydetails; } set { if (_paydetails != value) { _paydetails = value; OnPropertyChanged("paydetails"); } } }

        private string _payeeor;
        public string payeeor { get { return _payeeor; } set { if (_payeeor != value) { _payeeor = value; OnPropertyChanged("Item"); OnPropertyChanged("payeeor"); } } }

        private string _card;
        public string card { get { return _card; } set { if (_card != value) { _card = value; OnPropertyChanged("Item"); OnPropertyChanged("card"); } } }

        private string _details;
        public string details { get { return _details; } set { if (_details != value) { _details = value; OnPropertyChanged("Item"); OnPropertyChanged("details"); } } }

        private string _reference;
        public string reference { get { return _reference; } set { if (_reference != value) { _reference = value; OnPropertyChanged("Item"); OnPropertyChanged("reference"); } } }

        private string _account;
        public string account { get { return _account; } set { if (_account != value) { _account = value; OnPropertyChanged("Item"); OnPropertyChanged("account"); } } }

        private string _tags;
        public string tags { get { return _tags; } set { if (_tags != value) { _tags = value; OnPropertyChanged("Item"); OnPropertyChanged("tags"); } } }

        private decimal _deposit;
        public decimal deposit { get { return _deposit; } set { if (_deposit != value) { _deposit = value; OnPropertyChanged("deposit"); } } }

        /// <summary>
        /// Builds the sync payload. The card and account are written as ids, and only when their
        /// names are found in the globalvars lookups. The date is written in dd.MM.yyyy form. Each
        /// line goes into the "_lines" array and repeats the parent RG_ID. JObject.ToString
        /// produces indented JSON text.
        /// </summary>
        public string ToJSON()
        {
            JObject record = new JObject();
            record.Add("RG_ID", id);
            if (card != null && globalvars.cards.ContainsKey(card))
                record.Add("RG_CARDID", globalvars.convertCardToId(card));

            record.Add("RG_DATE", dt.ToString("dd.MM.yyyy"));

            if (account != null && globalvars.accounts.ContainsKey(account))
                record.Add("RG_ACCOUNTID", globalvars.convertAccountToId(account));

            record.Add("RG_DEPOSIT", deposit);
            record.Add("RG_MEMO", details);
            record.Add("RG_PAYDETAILS", paydetails);
            record.Add("RG_PAYEEPAYOR", payeeor);
            record.Add("RG_PAYMETHOD", paymethod);
            record.Add("RG_REFERENCE", reference);
            record.Add("RG_TAGS", tags);
            record.Add("RG_WITHDRAWAL", withdrawal);

            //manage register lines as child record in JObject
            record.Add("_lines", new JArray());

            foreach (RegisterItem item in records)
            {
                JObject recordline = new JObject();
                recordline.Add("RG_ID", id);
                // A line's account id is included only when its account name is known to
                // globalvars.accounts; the note, amount and tax code are always written.
                if (item.account.str1 != null && globalvars.accounts.ContainsKey(item.account.str1))
                    recordline.Add("RG_ACCOUNTID", globalvars.convertAccountToId(item.account.str1));
                recordline.Add("RG_NOTE", item.note);
                recordline.Add("RG_AMOUNT", item.amount);
                recordline.Add("RG_TAXCODE", item.taxCode);
            ((JArray)record["_lines"]).Add(recordline);
            }

            return record.ToString();
        }

       
	
        /// <summary>
        /// Replaces the in-memory lines with the lines stored under this id. It clears first, so
        /// the lines added by the constructor do not remain.
        /// </summary>
        private void loadRegistryItems()
        {
           this.records.Clear();

           List<RegisterItem> registerItems = DbAccess.LoadRegisterItems(this.id.ToString());
             foreach (RegisterItem registerItem in registerItems) 
             {
                    this.records.Add(registerItem);
		   }
        }




        /// <summary>
        /// Prepares a transaction loaded from the database for editing. It reloads its lines, then
        /// works out whether the stored total was tax-inclusive. For example, a stored withdrawal
        /// of 121 with one line of 110 at a 10% rate gives 110 when tax is included. That is a cent
        /// or more away, so tax is switched to exclusive and the total becomes 110 + 11 = 121.
        /// </summary>
        public void UpdateWin(bool paste=false)
        {
      
            this.loadRegistryItems();

            // The stored deposit or withdrawal must be captured here, because updateTotals
            // overwrites both.
            decimal amount = new decimal(0);
            if (type == RegisterType.Spend) amount = withdrawal;
            else amount = deposit;

            decimal value = updateTotals();
            //override the setting of checked status when total of income+tax not equal to total of spend money, just display these values,
            // users can manually determine which tax is included and which is not  
            if ((type == RegisterType.Spend && Math.Abs(value - amount) >= 0.01m) || (type == RegisterType.Receive && Math.Abs(value - amount) >= 0.01m))
            {
                this.checkBoxTax = false;
                // The second pass rewrites the totals and the deposit or withdrawal with tax
                // excluded; its return value is not checked against the stored amount.
                updateTotals();
            }

                this.isUpdate = true;

            // A pasted copy gets a fresh id and is saved as a new record instead of replacing the
            // one it was copied from.
            if (paste)
            {
                this.id = Register.getRegisterId();
                this.isUpdate = false;
            }
        }




        /// <summary>
        /// Sums the lines into ex-tax, tax and gross totals. Lines are skipped when their account
        /// is null or its text is an empty string. A null tax code counts as a 0% rate. The three
        /// totals are each rounded to cents, while the returned value is the unrounded gross, which
        /// UpdateWin compares against the stored amount.
        /// </summary>
        public decimal updateTotals()
        {
            decimal RCAvalue = 0;
            decimal taxValue = new decimal(0);
            decimal incomeValue = new decimal(0);
            float fRate = 0;

            for (int i = 0; i < this.records.Count; i++)
            {
                if (this.records.ElementAt(i).account != null && this.records.ElementAt(i).account.str1 != "")
                {
                     if (this.records.ElementAt(i).taxCode == null) fRate = 0.0f;
                     else fRate=globalvars.convertCodeToRate(this.records.ElementAt(i).taxCode);
                
                     // Tax included: the ex-tax part is amount*100/(100+rate), and tax is the
                     // rest. For example, 110 at a 10% rate gives 100 ex-tax and 10 tax.
                     if (this.checkBoxTax == true)
                     {
                         RCAvalue = this.records.ElementAt(i).amount - (this.records.ElementAt(i).amount * 100) / (100 + (decimal)fRate);
                         taxValue += RCAvalue;
                         incomeValue += this.records.ElementAt(i).amount - RCAvalue;
                    }
                    else
                    {
                        // Tax excluded: the amount is the ex-tax value and tax is added on top.
                        // For example, 110 at a 10% rate gives 11 tax and a gross of 121.
                        RCAvalue = this.records.ElementAt(i).amount * (decimal)fRate / 100;
                        taxValue += RCAvalue;
                        incomeValue += this.records.ElementAt(i).amount;
                    }
                }
                }

            totalEx = Math.Round(incomeValue, 2);
            totalTax = Math.Round(taxValue, 2);
            // The gross is rounded from the unrounded sum, so it can differ by a cent from totalEx
            // plus totalTax.
            totalBalance = Math.Round(incomeValue + taxValue, 2);

            // Any type other than Receive or Spend leaves deposit and withdrawal unchanged and
            // only shows a message.
            if (type == RegisterType.Receive)  this.deposit = Math.Round(totalBalance, 2);
            else if (type == RegisterType.Spend)  withdrawal = Math.Round(totalBalance, 2);
            else Message.ShowInfo("register type was not set");

            return (incomeValue + taxValue);

        }



        /// <summary>
        /// Saves a spend. All database steps sit between BeginTransaction and either EndTransaction
        /// or a rollback, and every failure path rolls back and returns false. Only Firebird
        /// exceptions are caught here.
        /// </summary>
        public bool SaveSpendMoneyRecord()
        {
            DbAccess.BeginTransaction();

            try
            {
                int account = globalvars.convertAccountToId(this.account);
                // An account name that globalvars cannot map to an id stops the save before
                // anything is written.
                if (account == -1)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }

                int card = globalvars.convertCardToId(this.card);

                 string dateString = this.dt.ToString("dd.MM.yyyy");

             // An update removes the existing register row and the ledger entries referenced as
             // "SM" followed by the id, then writes everything again under the same id.
             if (this.isUpdate)
                {
                     Register.deleteRegisterbyId(this.id.ToString());
                     GLedger.deleteGLedgerbyRef("SM" + this.id);
                }

            // For a spend the total goes in the argument after "NULL"; the receive save passes the
            // same two values the other way round.
            if (DbAccess.CreateRegisterTx(this.id,
                dateString,
                card,
                account,
                this.payeeor,
                this.details,
                this.reference,
                "NULL",
                this.totalBalance.ToString(),
                this.tags) == false)
            {
                DbAccess.RollbackTransaction();
                return false;
            }

                List<GLrecord> records = new List<GLrecord>() ;
                // The bank or card account is credited the full amount, and tax paid, when
                // nonzero, is debited to the GST-paid account. Each line is then debited its own
                // ex-tax amount.
                records.Add(new GLrecord { account = this.account, credit = this.totalEx + this.totalTax, debit= 0 });
                if (Convert.ToSingle(this.totalTax) != 0)
                    records.Add(new GLrecord { account = globalvars.accountGSTPaid(), credit = 0, debit = this.totalTax });

                for (int i = 0; i < this.records.Count; i++)
                {
                    RegisterItem anItem = this.records[i];
                    if (DbAccess.CreateRegisterItem(this.id, anItem) == false)
                    {
                        DbAccess.RollbackTransaction();
                        return false;
                    }
                    decimal dt = new decimal(0);

                    float fRate = 0;
                    if (anItem.taxCode != null)
                    fRate = globalvars.convertCodeToRate(anItem.taxCode);

                    // Each line is rounded to cents on its own, the same way as in updateTotals,
                    // which is why the final balancing step below is needed.
                    if (this.checkBoxTax == true)  dt = Math.Round((anItem.amount * 100) / (100 + (decimal)fRate),2);
                    else dt = Math.Round(anItem.amount,2);

                    records.Add(new GLrecord { account = anItem.account.str1, credit=0, debit = dt});
                }
                // The lines are rounded to cents one by one; the last line takes what their sum
                // differs from the ex-tax total by, so the entry balances.
                records[records.Count - 1].debit += records.Sum(r => r.credit - r.debit);

                // The ledger entry gets a new transaction number and is referenced as "SM"
                // followed by the register id, so a later update can find and delete it.
                int transactionno = GLedger.getTransactionId();

                if (GLedger.insertLedgerRecord(
                    this.tags,  records, this.dt,
                    transactionno.ToString(), this.details, "SM" + this.id, "SM") == false)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }


                DbAccess.EndTransaction();

                // The sync record is queued only after the commit, so a failed save queues
                // nothing.
                if(isUpdate) CommonFunctions.AddSyncRecord("register", "update", this.id, this.ToJSON());
                else CommonFunctions.AddSyncRecord("register", "create", this.id, this.ToJSON());

                return true;
            }

            catch (FirebirdSql.Data.FirebirdClient.FbException ex)
            {
                Message.Show("Error while saving register record\n", ex.Message);
                DbAccess.RollbackTransaction();
                return false;
            }
        }


        /// <summary>
        /// Mirrors SaveSpendMoneyRecord with the sides reversed: the bank account is debited, and
        /// the GST-collected account and the line accounts are credited. The reference prefix is
        /// "RM".
        /// </summary>
        public bool SaveReceiveMoneyRecord()
        {
            DbAccess.BeginTransaction();

            try
            {
                int account = globalvars.convertAccountToId(this.account);
                if (account == -1)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }

                int card = globalvars.convertCardToId(this.card);

                string dateString = this.dt.ToString("dd.MM.yyyy");
                if (this.isUpdate)
                {
                    Register.deleteRegisterbyId(this.id.ToString());
                    GLedger.deleteGLedgerbyRef("RM" + this.id.ToString().PadLeft(5,'0'));
                }

                if (DbAccess.CreateRegisterTx(this.id,
                    dateString,
                    card,
                    account,
                    this.payeeor,
                    this.details,
                    this.reference,   
                    this.totalBalance.ToString(),
                    "NULL",
                    this.tags) == false)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }

                List<GLrecord> records = new List<GLrecord>();

                // The bank or card account is debited the ex-tax total plus the tax total.
                records.Add(new GLrecord { account = this.account, debit = Convert.ToDecimal(this.totalEx) + Convert.ToDecimal(this.totalTax), credit = 0 });
                if (Convert.ToSingle(this.totalTax) != 0)
                {
                    records.Add(new GLrecord { account = globalvars.accountGSTCollected(), debit = 0, credit = Convert.ToDecimal(this.totalTax) });
                }
                for (int i = 0; i < this.records.Count; i++)
                {
                    RegisterItem anItem = this.records[i];
                    if (DbAccess.CreateRegisterItem(this.id, anItem) == false)
                    {
                        DbAccess.RollbackTransaction();
                        return false;
                    }

                    decimal dt = new decimal(0);

                    float fRate = 0;
                    if (anItem.taxCode != null)
                        fRate = globalvars.convertCodeToRate(anItem.taxCode);

                    if (this.checkBoxTax == true) dt = Math.Round((anItem.amount * 100) / (100 + (decimal)fRate), 2);
                    else dt = Math.Round(anItem.amount, 2);

                    records.Add(new GLrecord { account = anItem.account.str1, debit = 0, credit = dt });
                }
                // Balances the entry by putting the rounding difference on the last line. For
                // example, two lines of 5 at 10% tax included each round to 4.55, giving credits
                // of 0.91 + 4.55 + 4.55 = 10.01 against a debit of 10.00. The last credit
                // therefore becomes 4.54.
                records[records.Count - 1].credit += records.Sum(r => r.debit - r.credit);

                 // The ledger entry is inserted with the unpadded "RM" reference and type "RM".
                 int transactionno = GLedger.getTransactionId();
                if (GLedger.insertLedgerRecord(
                    this.tags, records, this.dt,
                    transactionno.ToString(), this.details, "RM" + this.id, "RM") == false)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }

                DbAccess.EndTransaction();

                if (isUpdate) CommonFunctions.AddSyncRecord("register", "update", this.id, this.ToJSON());
                else CommonFunctions.AddSyncRecord("register", "create", this.id, this.ToJSON()); 
                return true;
            }

            catch (FirebirdSql.Data.FirebirdClient.FbException ex)
            {
                Message.Show("Error while saving to receive money\n", ex.Message);
                DbAccess.RollbackTransaction();
                return false;
            }
        }

        public String Error
        {
            get { return String.Empty; }
        }


        /// <summary>
        /// Runs the indexer once for every public property name found by reflection. It returns
        /// false with the first non-empty message it meets, in the order GetProperties gives, or
        /// true with "valid" when none fail.
        /// </summary>
        public KeyValuePair<bool, string> validateRecord()
        {
            Type t = this.GetType();
            System.Reflection.PropertyInfo[] pList = t.GetProperties();
            foreach (System.Reflection.PropertyInfo p in pList)
            {
                if (this[p.Name] != String.Empty)
                    return new KeyValuePair<bool, string>(false, this[p.Name]);
                }

            return new KeyValuePair<bool, string>(true, "valid");

        }

        public String this[string columnName]
        {
            get
            {
                string result = string.Empty;

                if (columnName == "id")
                    if (this.id < Register.firstRegisterId || this.id >50000) result = "Please enter a valid register id, in range 40000-50000";

                if (columnName == "account")
                    if (String.IsNullOrEmpty(account)) result = "Please select a valid account";

                if (columnName == "account")
                    if (!String.IsNullOrEmpty(account))
                    {   int account= globalvars.convertAccountToId(this.account);
                        if(account==-1) result = "Please select a valid account";
                    }

                // A transaction needs either a payee or a card, unless its reference starts with
                // "TR:".
                if (columnName == "payeeor")
                    if ((String.IsNullOrEmpty(payeeor) && String.IsNullOrEmpty(card)) && (reference == null || !reference.StartsWith("TR:"))) 
                        result = "Please select a valid card, or enter a payee name";

                if (columnName == "payeeor")
                    if (!String.IsNullOrEmpty(payeeor))
                        if (payeeor.Length > 500) result = "Name is too long";

                if (columnName == "reference")
                    if (!String.IsNullOrEmpty(reference))
                        if (reference.Length > 500) result = "Reference field is too long";

                if (columnName == "tags")
                    if (!String.IsNullOrEmpty(tags))
                        if (tags.Length > 500) result = "Tags is too long";

                if (columnName == "details")
                    if (!String.IsNullOrEmpty(details))
                        if (details.Length > 500) result = "Memo is too long";

                if (columnName == "records")
                {
                    // Every line needs an account and a note, so the blank line added by the
                    // constructor fails here until it is filled in or removed.
                    foreach(RegisterItem record in records)
                        if((record.account==null || String.IsNullOrEmpty(record.account.str1) || String.IsNullOrEmpty(record.note)))
                            result = "Please correct empty or incomplete lines";

                    // An empty list is checked last, so its message wins.
                    if (records.Count == 0)
                        result = "Please enter at least one record";
                }

                return result;
            }
        }




        /// <summary>
        /// Copies the delegate into a local before the null test, so an unsubscribe on another
        /// thread between the test and the call cannot lead to invoking null.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
