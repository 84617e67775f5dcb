using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json.Linq;

namespace AccountingProject
{
    /// <summary>
    /// An invoice, quote or purchase with its lines. Invoices and quotes are stored in as_sales and
    /// as_saleitems, purchases in as_purchases and as_purchaseitems. Saving an invoice or purchase
    /// also posts it to the ledger ("IV"/"PO" references) and, when part of it is paid at once,
    /// posts the payment ("CR"/"PM") and adds a register entry ("IV").
    /// </summary>
    [Serializable]
    public class SaleRecord : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// The handler is not serialized, so copying or saving the record never drags along the
        /// views subscribed to it.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>True once the record was loaded from the file; saving then replaces it.</summary>
        public bool isUpdate;
        public SaleRecordType recordType;

        public SaleRecord(SaleRecordType recordType)
        {
            this.recordType = recordType;
            // _type is set directly so construction raises no change events; recordType and type
            // agree from the start.
            switch (recordType)
            {
                case SaleRecordType.Purchase: _type = "PURCHASE"; break;
                case SaleRecordType.Quote: _type = "QUOTE"; break;
                default: _type = "INVOICE"; break;
            }
            records = new BindingList<SaleItem>();
            invoiceid = newId();
            // A missing or unparseable last-used date falls back to today.
            try
            {
                invoiceDate = Convert.ToDateTime(globalvars.lastDate);
            }
            catch (Exception)
            {
                invoiceDate = DateTime.Today;
            }
            dueDate = invoiceDate;
            shipDate = invoiceDate;
            // Without an open file there are no preferences or numbers. newId then returns 0,
            // which the "invoiceid" check reports as invalid.
            if (globalvars.connection != null)
            {
                // New records start with the default terms and payment method of the preferences.
                terms = Util.setting["DefaultTerms"];
                paymethod = Util.setting["DefaultPayMethod"];
                // This runs after terms is set so the due date follows the default terms.
                TermUpdated();
            }
            checkBoxTax = true;
            // A new record opens with one empty line to type into.
            records.Add(new SaleItem());
        }

        int newId()
        {
            if (globalvars.connection == null) return 0;
            return recordType == SaleRecordType.Purchase ? globalvars.getPurchaseId() : globalvars.getInvoiceId();
        }

        public object Clone()
        {
            // MemberwiseClone is shallow. The subscribers are dropped and the lines cloned, so
            // editing the copy neither notifies the original's views nor changes its lines.
            SaleRecord copy = (SaleRecord)MemberwiseClone();
            copy._propertyChanged = null;
            copy._records = new BindingList<SaleItem>(records.Select(r => r.Clone()).ToList());
            return copy;
        }

        private string _type;
        public string type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    // Any type other than PURCHASE or QUOTE is treated as an invoice.
                    if (_type == "PURCHASE") recordType = SaleRecordType.Purchase;
                    else if (_type == "QUOTE") recordType = SaleRecordType.Quote;
                    else recordType = SaleRecordType.Invoice;
                    // isInvoice and isNotQuote are derived from type, so they are raised with it.
                    OnPropertyChanged("type"); OnPropertyChanged("isInvoice"); OnPropertyChanged("isNotQuote");
                }
            }
        }
        public bool isInvoice { get { return type == "INVOICE"; } }
        public bool isNotQuote { get { return type != "QUOTE"; } }

        private int _invoiceid;
        public int invoiceid { get { return _invoiceid; } set { if (_invoiceid != value) { _invoiceid = value; OnPropertyChanged("invoiceid"); } } }

        private string _card;
        public string card { get { return _card; } set { if (_card != value) { _card = value; OnPropertyChanged("card"); } } }

        private string _terms;
        public string terms { get { return _terms; } set { if (_terms != value) { _terms = value; OnPropertyChanged("terms"); } } }

        private string _paymethod;
        public string paymethod { get { return _paymethod; } set { if (_paymethod != value) { _paymethod = value; OnPropertyChanged("paymethod"); } } }

        private string _paydetails;
        public string paydetails { get { return _paydetails; } set { if (_paydetails != value) { _paydetails = value; OnPropertyChanged("paydetails"); } } }

        private string _shipping;
        public string shipping { get { return _shipping; } set { if (_shipping != value) { _shipping = value; OnPropertyChanged("shipping"); } } }

        private DateTime _invoiceDate;
        public DateTime invoiceDate { get { return _invoiceDate; } set { if (_invoiceDate != value) { _invoiceDate = value; OnPropertyChanged("invoiceDate"); } } }

        private DateTime _dueDate;
        public DateTime dueDate { get { return _dueDate; } set { if (_dueDate != value) { _dueDate = value; OnPropertyChanged("dueDate"); } } }

        private DateTime _shipDate;
        public DateTime shipDate { get { return _shipDate; } set { if (_shipDate != value) { _shipDate = value; OnPropertyChanged("shipDate"); } } }

        private DateTime? _emailedDate;
        public DateTime? emailedDate { get { return _emailedDate; } set { if (_emailedDate != value) { _emailedDate = value; OnPropertyChanged("emailedDate"); } } }

        private string _customerPO;
        public string customerPO { get { return _customerPO; } set { if (_customerPO != value) { _customerPO = value; OnPropertyChanged("customerPO"); } } }

        private string _comment;
        public string comment { get { return _comment; } set { if (_comment != value) { _comment = value; OnPropertyChanged("comment"); } } }

        private string _glmemo;
        public string glmemo { get { return _glmemo; } set { if (_glmemo != value) { _glmemo = value; OnPropertyChanged("glmemo"); } } }

        private string _tags;
        public string tags { get { return _tags; } set { if (_tags != value) { _tags = value; OnPropertyChanged("tags"); } } }

        /// <summary>The print template picked for the record; stored in the freight column.</summary>
        private int _templateIndex;
        public int templateIndex { get { return _templateIndex; } set { if (_templateIndex != value) { _templateIndex = value; OnPropertyChanged("templateIndex"); } } }

        /// <summary>True when line amounts include tax.</summary>
        private bool _checkBoxTax;
        public bool checkBoxTax { get { return _checkBoxTax; } set { if (_checkBoxTax != value) { _checkBoxTax = value; OnPropertyChanged("checkBoxTax"); } } }

        private decimal _totalEx;
        public decimal totalEx { get { return _totalEx; } set { if (_totalEx != value) { _totalEx = value; OnPropertyChanged("totalEx"); } } }

        private decimal _totalTax;
        public decimal totalTax { get { return _totalTax; } set { if (_totalTax != value) { _totalTax = value; OnPropertyChanged("totalTax"); } } }

        private decimal _totalDue;
        /// <summary>
        /// balance depends on totalDue and totalPaid, so both setters raise it.
        /// </summary>
        public decimal totalDue { get { return _totalDue; } set { if (_totalDue != value) { _totalDue = value; OnPropertyChanged("totalDue"); OnPropertyChanged("balance"); } } }

        private decimal _totalPaid;
        public decimal totalPaid { get { return _totalPaid; } set { if (_totalPaid != value) { _totalPaid = value; OnPropertyChanged("totalPaid"); OnPropertyChanged("balance"); } } }

        /// <summary>What is still owed.</summary>
        public decimal balance { get { return totalDue - totalPaid; } }

        private BindingList<SaleItem> _records;
        public BindingList<SaleItem> records { get { return _records; } set { if (_records != value) { _records = value; OnPropertyChanged("records"); } } }

        string reference(string prefix)
        {
            // Invoice 42 gives "IV00042". PadLeft never cuts, so 123456 gives "IV123456".
            return prefix + invoiceid.ToString().PadLeft(5, '0');
        }

        //---------------------------------------------------------------- window actions

        /// <summary>
        /// Prepares a stored record for editing: its lines are read again and the tax flag is set
        /// from the stored total. With paste the record becomes a new one with a fresh number.
        /// </summary>
        public void UpdateWin(bool paste = false)
        {
            if (recordType == SaleRecordType.Purchase)
                DbAccess.loadPurchaseItems(invoiceid, records);
            else
                DbAccess.loadSaleItems(invoiceid, records);
            // The tax flag is worked out from the lines, so they must be loaded first.
            SetTaxFlagAndUpdateTotals();
            isUpdate = true;
            // A pasted copy gets a new number and no payment or sent date. With isUpdate false,
            // saving inserts it instead of replacing the source.
            if (paste)
            {
                invoiceid = newId();
                totalPaid = 0;
                emailedDate = null;
                isUpdate = false;
            }
        }

        /// <summary>
        /// Works out whether the stored total was entered tax inclusive: the lines are totalled
        /// inclusive first, and if that does not give the stored total they are taken as exclusive.
        /// </summary>
        public void SetTaxFlagAndUpdateTotals()
        {
            // The stored total is kept because updateTotals overwrites totalDue.
            decimal stored = totalDue;
            checkBoxTax = true;
            decimal value = updateTotals();
            // The tolerance is one cent. For a stored 110.00 and one 100.00 line at 10%, inclusive
            // gives 100.00, so the lines are retotalled as exclusive, giving 110.00.
            if (Math.Abs(value - stored) >= 0.01m)
            {
                checkBoxTax = false;
                updateTotals();
            }
        }

        public void InvoiceTaxCheck()
        {
            updateTotals();
        }

        /// <summary>
        /// Totals the lines: ex-tax amount, tax and total due. Lines without an account are left
        /// out. Returns the unrounded total.
        /// </summary>
        public decimal updateTotals()
        {
            decimal taxValue = 0, exValue = 0;
            foreach (SaleItem item in records)
            {
                // Lines with no account, such as the empty starting line, add nothing.
                if (item.account == null || String.IsNullOrEmpty(item.account.str1))
                    continue;
                decimal rate = String.IsNullOrEmpty(item.taxCode) ? 0 : (decimal)globalvars.convertCodeToRate(item.taxCode);
                // Inclusive: 110 at 10% carries 110 - 110*100/110 = 10 tax. Exclusive: 100 at 10%
                // adds 100*10/100 = 10.
                decimal tax = checkBoxTax ? item.amount - item.amount * 100 / (100 + rate) : item.amount * rate / 100;
                taxValue += tax;
                exValue += checkBoxTax ? item.amount - tax : item.amount;
            }
            // Each total is rounded on its own, so totalEx + totalTax can differ from totalDue by
            // a cent.
            totalEx = Math.Round(exValue, 2);
            totalTax = Math.Round(taxValue, 2);
            totalDue = Math.Round(exValue + taxValue, 2);
            return exValue + taxValue;
        }

        /// <summary>Fills the shipping address from the card's shipping location.</summary>
        public void CustomerUpdated()
        {
            // -1 means the card name is unknown.
            int cardId = globalvars.convertCardToId(card);
            if (cardId == -1) return;
            BindingList<Location> locations = DbAccess.LoadLocationByCard(cardId);
            // The location named "Shipping" is preferred, then the first one. A card with no
            // locations leaves shipping unchanged.
            Location loc = locations.FirstOrDefault(l => l.name == "Shipping") ?? locations.FirstOrDefault();
            if (loc != null)
                shipping = CommonFunctions.formatAddress(loc);
        }

        /// <summary>
        /// The due date is the invoice date plus the days the term names ("7 days" gives a week);
        /// a term without a number makes it due on the invoice date.
        /// </summary>
        public void TermUpdated()
        {
            int days = 0;
            if (terms != null)
            {
                // The first run of digits counts, so "2/10 net 30" gives 2 days. A number too
                // large for an int fails TryParse and leaves 0 days.
                Match match = Regex.Match(terms, @"\d+");
                if (match.Success) Int32.TryParse(match.Value, out days);
            }
            dueDate = invoiceDate.AddDays(days);
        }

        /// <summary>A purchased stock item must go to an asset (inventory) account.</summary>
        public bool validateItemAsset(SaleItem item)
        {
            // Service and other lines, and names not in the item list, always pass.
            if (item.type != "Item" || String.IsNullOrEmpty(item.item) || !globalvars.items.ContainsKey(item.item))
                return true;
            if (!globalvars.items[item.item].tracking)
                return true;
            // A line with no account gets -1 and fails.
            int accountId = item.account == null ? -1 : globalvars.convertAccountToId(item.account.str1);
            if (accountId != -1 && GLedger.getAccountById(accountId).group == "ASSET")
                return true;
            Message.ShowInfo("Stocked item " + item.item + " must be purchased into an asset account");
            return false;
        }

        /// <summary>A stocked item can't be sold in a larger quantity than is in stock.</summary>
        public bool validateStockPerItem(SaleItem item)
        {
            if (String.IsNullOrEmpty(item.item) || !globalvars.items.ContainsKey(item.item))
                return true;
            ItemClass it = globalvars.items[item.item];
            if (!it.tracking)
                return true;
            return it.stock >= item.quantity;
        }

        List<object> templateObjects()
        {
            List<object> objects = new List<object>();
            objects.Add(this);
            // Lines with no description and a zero amount are not printed.
            objects.AddRange(records.Where(r => !String.IsNullOrEmpty(r.desc) || r.amount != 0));
            Cards c = globalvars.getCardbyName(card);
            if (c != null) objects.Add(c);
            objects.Add(globalvars.mycompany);
            return objects;
        }

        string template()
        {
            globalvars.loadTemplateFiles();
            // An index outside the loaded templates gives the empty template.
            if (templateIndex >= 0 && templateIndex < globalvars.templates.Count)
                return globalvars.templates[templateIndex];
            return "";
        }

        public void InvoicePrint() { UseTemplates.printToTemplate(templateObjects(), template(), ViewingType.print, "", "", ""); }
        public void InvoiceEdit() { UseTemplates.printToTemplate(templateObjects(), template(), ViewingType.edit, "", "", ""); }
        public void InvoicePreview() { UseTemplates.printToTemplate(templateObjects(), template(), ViewingType.preview, "", "", ""); }
        public void InvoiceGDocs() { UseTemplates.printToTemplate(templateObjects(), template(), ViewingType.googleDocs, "", "", ""); }

        /// <summary>E-mails the record to the card's address and records the date it was sent.</summary>
        public void InvoiceEmail()
        {
            Cards c = globalvars.getCardbyName(card);
            string to = c == null ? "" : c.email;
            // Type "INVOICE" and number 42 give "Invoice: 42 from: " followed by the company name.
            string subject = type.Substring(0, 1) + type.Substring(1).ToLower() + ": " + invoiceid + " from: " + globalvars.mycompany.companyName;
            UseTemplates.printToTemplate(templateObjects(), template(), ViewingType.email, to, subject, Main.Default.DefaultMailMessage);
            // Only a stored invoice or quote gets the sent date; as_purchases has no emailed
            // column.
            if (recordType != SaleRecordType.Purchase && isUpdate)
            {
                emailedDate = DateTime.Today;
                DbAccess.UpdateInvoiceEmailed(this);
            }
        }

        //---------------------------------------------------------------- saving

        FbCommand command(string sql)
        {
            // Every save command joins the open transaction, so a rollback undoes all of them.
            return new FbCommand(sql, globalvars.connection, DbAccess.transaction);
        }

        int lookup(Dictionary<string, string> map, string key)
        {
            string id;
            // A null or unknown name is stored as id 0.
            if (key != null && map.TryGetValue(key, out id)) return Convert.ToInt32(id);
            return 0;
        }

        static int itemType(string type)
        {
            // Stored item type codes: 1 item, 2 service, 0 anything else.
            if (type == "Item") return 1;
            if (type == "Service") return 2;
            return 0;
        }

        /// <summary>Adds (sign 1) or takes back (sign -1) the quantities of stocked items.</summary>
        void adjustStock(IEnumerable<SaleItem> lines, int sign)
        {
            foreach (SaleItem line in lines)
            {
                if (String.IsNullOrEmpty(line.item) || !globalvars.items.ContainsKey(line.item)) continue;
                ItemClass it = globalvars.items[line.item];
                if (!it.tracking) continue;
                // The quantity is cast to int, so 2.5 is counted as 2, and a value outside the int
                // range throws.
                it.stock += sign * (int)line.quantity;
                DbAccess.UpdateItem(it, DbAccess.transaction);
            }
        }

        bool filled(SaleItem item)
        {
            // A line is saved if it has an account, a description or an amount.
            return (item.account != null && !String.IsNullOrEmpty(item.account.str1)) || !String.IsNullOrEmpty(item.desc) || item.amount != 0;
        }

        /// <summary>Saves an invoice or quote with its lines and posts an invoice to the ledger.</summary>
        public bool SaveInvoiceRecord()
        {
            // Totals are recomputed so the stored total matches the lines being saved.
            updateTotals();
            // The stored lines are read before the transaction opens (loadSaleItems runs outside
            // it). Their stock was taken only if they were posted: a quote turned into a sale
            // is already typed INVOICE, but has no "IV" posting yet.
            BindingList<SaleItem> old = new BindingList<SaleItem>();
            bool posted = false;
            // This count runs on the connection outside the transaction, before anything is
            // deleted.
            if (isUpdate)
            {
                DbAccess.loadSaleItems(invoiceid, old);
                FbCommand find = new FbCommand("select count(*) from as_ledger where tx_reference=@ref", globalvars.connection);
                find.Parameters.AddWithValue("@ref", reference("IV"));
                posted = Convert.ToInt32(find.ExecuteScalar()) > 0;
            }
            DbAccess.BeginTransaction();
            try
            {
                int cardId = globalvars.convertCardToId(card);
                // An unknown card writes nothing and returns false.
                if (cardId == -1)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }
                if (isUpdate)
                {
                    if (posted) adjustStock(old, 1);
                    FbCommand del = command("delete from as_sales where sa_invoiceid=@id");
                    del.Parameters.AddWithValue("@id", invoiceid);
                    del.ExecuteNonQuery();
                    del.CommandText = "delete from as_saleitems where si_invoiceid=@id";
                    del.ExecuteNonQuery();
                    // Old postings are removed so resaving does not post twice. The payment's
                    // register entry is always referenced "IV" (see postPayment).
                    GLedger.deleteGLedgerbyRef(reference("IV"));
                    GLedger.deleteGLedgerbyRef(reference("CR"));
                    Register.deleteRegisterbyRef(reference("IV"));
                }

                FbCommand cmd = command("insert into as_sales(sa_type,sa_invoiceid,sa_cardid,sa_termid,sa_shipping,sa_date,sa_duedate,sa_shipdate,sa_custpo,sa_comment,sa_freight,sa_glmemo,sa_paymethod,sa_paydetails,sa_totaldue,sa_paid,sa_tags,sa_emailed) " +
                    "values(@type,@id,@card,@term,@shipping,@date,@due,@ship,@po,@comment,@freight,@memo,@paymethod,@paydetails,@total,@paid,@tags,@emailed)");
                cmd.Parameters.AddWithValue("@type", type);
                cmd.Parameters.AddWithValue("@id", invoiceid);
                cmd.Parameters.AddWithValue("@card", cardId);
                cmd.Parameters.AddWithValue("@term", lookup(globalvars.terms, terms));
                cmd.Parameters.AddWithValue("@shipping", shipping ?? "");
                cmd.Parameters.AddWithValue("@date", invoiceDate.Date);
                cmd.Parameters.AddWithValue("@due", dueDate.Date);
                cmd.Parameters.AddWithValue("@ship", shipDate.Date);
                cmd.Parameters.AddWithValue("@po", customerPO ?? "");
                cmd.Parameters.AddWithValue("@comment", comment ?? "");
                // The freight column holds the template index.
                cmd.Parameters.AddWithValue("@freight", templateIndex);
                cmd.Parameters.AddWithValue("@memo", glmemo ?? "");
                cmd.Parameters.AddWithValue("@paymethod", lookup(globalvars.paymethods, paymethod));
                cmd.Parameters.AddWithValue("@paydetails", paydetails ?? "");
                cmd.Parameters.AddWithValue("@total", totalDue);
                cmd.Parameters.AddWithValue("@paid", totalPaid);
                cmd.Parameters.AddWithValue("@tags", tags ?? "");
                // A record never sent stores NULL.
                cmd.Parameters.AddWithValue("@emailed", emailedDate.HasValue ? (object)emailedDate.Value.Date : DBNull.Value);
                cmd.ExecuteNonQuery();

                List<GLrecord> gl = new List<GLrecord>();
                // Debtors are debited the total, GST collected is credited the tax, and each
                // line's account the ex-tax amount. A 110 inclusive line at 10% gives debit 110,
                // credit 10, credit 100.
                gl.Add(new GLrecord { account = globalvars.tradeDebtors(), debit = totalDue, credit = 0 });
                if (totalTax != 0)
                    gl.Add(new GLrecord { account = globalvars.accountGSTCollected(), debit = 0, credit = totalTax });
                foreach (SaleItem item in records.Where(filled))
                {
                    insertLine("insert into as_saleitems(si_invoiceid,si_accountid,si_itemtype,si_itemid,si_desc,si_qty,si_price,si_amount,si_taxcode) values(@id,@account,@type,@item,@desc,@qty,@price,@amount,@tax)", item);
                    gl.Add(new GLrecord { account = item.account.str1, debit = 0, credit = exTax(item) });
                }

                // Quotes are stored but never posted and never take stock.
                if (isInvoice)
                {
                    adjustStock(records.Where(filled), -1);
                    if (!GLedger.insertLedgerRecord(tags, gl, invoiceDate, GLedger.getTransactionId().ToString(), glmemo, reference("IV"), "IV"))
                    {
                        DbAccess.RollbackTransaction();
                        return false;
                    }
                    // A payment is posted only when something was paid at entry. Positive means
                    // money received.
                    if (totalPaid != 0 && !postPayment(globalvars.tradeDebtors(), totalPaid, "Payment received from: " + card, "CR"))
                    {
                        DbAccess.RollbackTransaction();
                        return false;
                    }
                }

                DbAccess.EndTransaction();
                // The sync record is written only after commit, and it uses isUpdate before that
                // is set, so a first save is sent as "create".
                CommonFunctions.AddSyncRecord("invoice", isUpdate ? "update" : "create", invoiceid, ToJSON());
                isUpdate = true;
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving invoice record\n", ex.Message);
                DbAccess.RollbackTransaction();
                return false;
            }
        }

        /// <summary>Saves a purchase with its lines and posts it to the ledger.</summary>
        public bool SavePurchaseRecord()
        {
            updateTotals();
            // The stored lines are read before the transaction opens (loadPurchaseItems runs outside it).
            BindingList<SaleItem> old = new BindingList<SaleItem>();
            if (isUpdate) DbAccess.loadPurchaseItems(invoiceid, old);
            DbAccess.BeginTransaction();
            try
            {
                int cardId = globalvars.convertCardToId(card);
                if (cardId == -1)
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }
                if (isUpdate)
                {
                    adjustStock(old, -1);
                    FbCommand del = command("delete from as_purchases where po_id=@id");
                    del.Parameters.AddWithValue("@id", invoiceid);
                    del.ExecuteNonQuery();
                    del.CommandText = "delete from as_purchaseitems where po_id=@id";
                    del.ExecuteNonQuery();
                    GLedger.deleteGLedgerbyRef(reference("PO"));
                    GLedger.deleteGLedgerbyRef(reference("PM"));
                    // The payment's register entry carries the "IV" reference for purchases too,
                    // because postPayment always uses it.
                    Register.deleteRegisterbyRef(reference("IV"));
                }

                FbCommand cmd = command("insert into as_purchases(po_id,po_cardid,po_termid,po_shipping,po_date,po_duedate,po_shipdate,po_comment,po_freight,po_glmemo,po_paymethod,po_paydetails,po_totaldue,po_paid,po_tags) " +
                    "values(@id,@card,@term,@shipping,@date,@due,@ship,@comment,@freight,@memo,@paymethod,@paydetails,@total,@paid,@tags)");
                cmd.Parameters.AddWithValue("@id", invoiceid);
                cmd.Parameters.AddWithValue("@card", cardId);
                cmd.Parameters.AddWithValue("@term", lookup(globalvars.terms, terms));
                cmd.Parameters.AddWithValue("@shipping", shipping ?? "");
                cmd.Parameters.AddWithValue("@date", invoiceDate.Date);
                cmd.Parameters.AddWithValue("@due", dueDate.Date);
                cmd.Parameters.AddWithValue("@ship", shipDate.Date);
                cmd.Parameters.AddWithValue("@comment", comment ?? "");
                cmd.Parameters.AddWithValue("@freight", templateIndex);
                cmd.Parameters.AddWithValue("@memo", glmemo ?? "");
                cmd.Parameters.AddWithValue("@paymethod", lookup(globalvars.paymethods, paymethod));
                cmd.Parameters.AddWithValue("@paydetails", paydetails ?? "");
                cmd.Parameters.AddWithValue("@total", totalDue);
                cmd.Parameters.AddWithValue("@paid", totalPaid);
                cmd.Parameters.AddWithValue("@tags", tags ?? "");
                cmd.ExecuteNonQuery();

                List<GLrecord> gl = new List<GLrecord>();
                // This mirrors the invoice: creditors are credited the total, GST paid is debited
                // the tax, and each line's account the ex-tax amount.
                gl.Add(new GLrecord { account = globalvars.tradeCreditors(), debit = 0, credit = totalDue });
                if (totalTax != 0)
                    gl.Add(new GLrecord { account = globalvars.accountGSTPaid(), debit = totalTax, credit = 0 });
                foreach (SaleItem item in records.Where(filled))
                {
                    insertLine("insert into as_purchaseitems(po_id,po_accountid,po_itemtype,po_itemid,po_desc,po_qty,po_price,po_amount,po_taxcode) values(@id,@account,@type,@item,@desc,@qty,@price,@amount,@tax)", item);
                    gl.Add(new GLrecord { account = item.account.str1, debit = exTax(item), credit = 0 });
                }
                adjustStock(records.Where(filled), 1);

                if (!GLedger.insertLedgerRecord(tags, gl, invoiceDate, GLedger.getTransactionId().ToString(), glmemo, reference("PO"), "PO"))
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }
                // The amount is negated so the register shows money paid out and the bank is
                // credited.
                if (totalPaid != 0 && !postPayment(globalvars.tradeCreditors(), -totalPaid, "Payment made to supplier", "PM"))
                {
                    DbAccess.RollbackTransaction();
                    return false;
                }

                DbAccess.EndTransaction();
                CommonFunctions.AddSyncRecord("purchase", isUpdate ? "update" : "create", invoiceid, ToJSON());
                isUpdate = true;
                return true;
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving purchase record\n", ex.Message);
                DbAccess.RollbackTransaction();
                return false;
            }
        }

        decimal exTax(SaleItem item)
        {
            // Exclusive amounts go to the ledger as entered, rounded to 4 places.
            if (!checkBoxTax) return Math.Round(item.amount, 4);
            decimal rate = String.IsNullOrEmpty(item.taxCode) ? 0 : (decimal)globalvars.convertCodeToRate(item.taxCode);
            // 110 at 10% gives 110*100/110 = 100.0000.
            return Math.Round(item.amount * 100 / (100 + rate), 4);
        }

        void insertLine(string sql, SaleItem item)
        {
            FbCommand cmd = command(sql);
            cmd.Parameters.AddWithValue("@id", invoiceid);
            cmd.Parameters.AddWithValue("@account", globalvars.convertAccountToId(item.account.str1));
            cmd.Parameters.AddWithValue("@type", itemType(item.type));
            // Lines without a known item store NULL.
            cmd.Parameters.AddWithValue("@item", !String.IsNullOrEmpty(item.item) && globalvars.items.ContainsKey(item.item) ? (object)globalvars.items[item.item].id : DBNull.Value);
            cmd.Parameters.AddWithValue("@desc", item.desc ?? "");
            cmd.Parameters.AddWithValue("@qty", item.quantity);
            cmd.Parameters.AddWithValue("@price", item.price);
            cmd.Parameters.AddWithValue("@amount", item.amount);
            cmd.Parameters.AddWithValue("@tax", item.taxCode ?? "");
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The account the amount paid at entry goes through; the default cheque account when none is set.
        /// </summary>
        public string paidTodayAccount;

        /// <summary>
        /// The amount paid when the record is entered goes through the paid-today account: a
        /// register entry (negative for money paid out) and a ledger entry against the trade
        /// debtors or creditors account.
        /// </summary>
        bool postPayment(string tradeAccount, decimal amount, string memo, string source)
        {
            // Without a paid-today account the money goes through the default cheque account.
            string bank = string.IsNullOrEmpty(paidTodayAccount) ? globalvars.accountChequeAccount() : paidTodayAccount;
            // The register entry is always referenced "IV" whatever the source, and both save
            // methods delete it under that reference.
            Register.addRegisterRecord(bank, memo, amount, card, tradeAccount, invoiceDate, "PAYMENT", reference("IV"));
            decimal paid = Math.Abs(amount);
            List<GLrecord> gl = new List<GLrecord>();
            // A positive amount is money in, so the bank is debited and the trade account
            // credited. A negative amount reverses both.
            if (amount > 0)
            {
                gl.Add(new GLrecord { account = bank, debit = paid, credit = 0 });
                gl.Add(new GLrecord { account = tradeAccount, debit = 0, credit = paid });
            }
            else
            {
                gl.Add(new GLrecord { account = bank, debit = 0, credit = paid });
                gl.Add(new GLrecord { account = tradeAccount, debit = paid, credit = 0 });
            }
            // The ledger reference uses the source, for example "CR00042" or "PM00042". The
            // deletes on resave depend on this.
            return GLedger.insertLedgerRecord("", gl, invoiceDate, GLedger.getTransactionId().ToString(), memo, reference(source), source);
        }

        public string ToJSON()
        {
            JObject record = new JObject();
            record.Add("ID", invoiceid);
            record.Add("TYPE", type);
            // CARDID is sent only for a card in the card list.
            if (card != null && globalvars.cards.ContainsKey(card))
                record.Add("CARDID", globalvars.convertCardToId(card));
            // Dates are sent as day.month.year, for example 05.03.2024.
            record.Add("DATE", invoiceDate.ToString("dd.MM.yyyy"));
            record.Add("DUEDATE", dueDate.ToString("dd.MM.yyyy"));
            record.Add("SHIPDATE", shipDate.ToString("dd.MM.yyyy"));
            record.Add("TERMS", terms);
            record.Add("SHIPPING", shipping);
            record.Add("CUSTPO", customerPO);
            record.Add("COMMENT", comment);
            record.Add("GLMEMO", glmemo);
            record.Add("PAYMETHOD", paymethod);
            record.Add("PAYDETAILS", paydetails);
            record.Add("TOTALDUE", totalDue);
            record.Add("PAID", totalPaid);
            record.Add("TAGS", tags);
            JArray lines = new JArray();
            foreach (SaleItem item in records.Where(filled))
            {
                JObject line = new JObject();
                line.Add("ACCOUNT", item.account.str1);
                line.Add("ITEMTYPE", itemType(item.type));
                line.Add("ITEM", item.item);
                line.Add("DESC", item.desc);
                line.Add("QTY", item.quantity);
                line.Add("PRICE", item.price);
                line.Add("AMOUNT", item.amount);
                line.Add("TAXCODE", item.taxCode);
                lines.Add(line);
            }
            record.Add("_lines", lines);
            return record.ToString();
        }

        //---------------------------------------------------------------- validation

        public string Error { get { return String.Empty; } }

        /// <summary>
        /// An empty string means the field is valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = String.Empty;
                switch (columnName)
                {
                    case "invoiceid":
                        if (invoiceid <= 0) result = "Please enter a valid number";
                        break;
                    case "invoiceDate":
                        if (invoiceDate == DateTime.MinValue) result = "Please select a valid date";
                        break;
                    case "dueDate":
                        // The due date may equal the record date but not fall before it.
                        if (dueDate < invoiceDate) result = "Due date can't be before the date of the record";
                        break;
                    case "shipDate":
                        if (shipDate == DateTime.MinValue) result = "Please select a valid shipping date";
                        break;
                    case "card":
                        if (String.IsNullOrEmpty(card) || globalvars.convertCardToId(card) == -1)
                            result = recordType == SaleRecordType.Purchase ? "Please select a valid supplier" : "Please select a valid customer";
                        break;
                    case "terms":
                        if (String.IsNullOrEmpty(terms) || !globalvars.terms.ContainsKey(terms)) result = "Please select valid terms";
                        break;
                    case "paymethod":
                        // A payment method is required only when something was paid.
                        if (totalPaid != 0 && (String.IsNullOrEmpty(paymethod) || !globalvars.paymethods.ContainsKey(paymethod)))
                            result = "Please select a valid payment method";
                        break;
                    case "totalPaid":
                        if (totalPaid < 0) result = "Amount paid can't be negative";
                        else if (totalPaid > totalDue) result = "Amount paid can't be more than the total";
                        break;
                    case "comment":
                        if (comment != null && comment.Length > 500) result = "Comment is too long";
                        break;
                    case "customerPO":
                        if (customerPO != null && customerPO.Length > 500) result = "PO reference is too long";
                        break;
                    case "tags":
                        if (tags != null && tags.Length > 500) result = "Tags is too long";
                        break;
                    case "glmemo":
                        if (glmemo != null && glmemo.Length > 500) result = "Memo is too long";
                        break;
                }
                return result;
            }
        }
    }
}
