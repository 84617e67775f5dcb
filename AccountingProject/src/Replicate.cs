/*
 * An instance carries the credentials, the company file name and a UI dispatcher, and every
 * network call goes through ExecuteAPICall, which blocks until the reply text has been read. A
 * table copy reads Firebird rows into a JArray through ReadRows, nests child lines when asked, and
 * posts them. ProcessSynchronisation posts the as_synchronise log and deletes the sent rows only
 * when a JSON array comes back. It then applies each returned change through ApplyChange on the
 * dispatcher's thread. Plain-text answers and exceptions go to Show, which queues a message box
 * without waiting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Threading;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json.Linq;

namespace AccountingProject
{
    /// <summary>
    /// Copies a company file to Nominal online (the web copy the phone application works on) and
    /// keeps the two in step. Calls go to the online service's JSON API as the signed-up user,
    /// naming the company file. The Replicate methods send a whole table, row by row with the
    /// table's column names; ProcessSynchronisation sends the changes logged in as_synchronise and
    /// applies the changes made online. Errors are shown through the dispatcher of the window
    /// that started the work, since these methods run on background threads.
    /// </summary>
    public class Replicate
    {
        /// <summary>
        /// Read on every call, so a changed setting applies to the next request.
        /// </summary>
        public static string ApiUrl { get { return Main.Default.OnlineApiUrl; } }

        private readonly string _username;
        private readonly string _password;
        private readonly string _filename;
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// The dispatcher receives every error message and every downloaded change, so it should
        /// belong to the UI thread.
        /// </summary>
        public Replicate(string username, string password, string filename, Dispatcher dispatcher)
        {
            _username = username;
            _password = password;
            _filename = filename;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Sends one call: method and resource (with its query) relative to the API address, body
        /// as JSON when given. The answer comes back as parsed JSON (JArray, JObject or JValue), or
        /// as the plain text the service gave when it is not JSON (for example "Wrong credentials").
        /// </summary>
        public dynamic ExecuteAPICall(string method, string resource, JToken body)
        {
            // Each call creates its own HttpClient, and using disposes it once the reply text has
            // been read.
            using (var http = new HttpClient())
            {
                var request = new HttpRequestMessage(new HttpMethod(method), ApiUrl + resource);
                // HTTP Basic authentication: user name and password are joined by a colon, encoded
                // as UTF-8 and Base64, and sent with every request.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(_username + ":" + _password)));
                // The header is added only when a file name was given; the table and synchronise
                // URLs also carry the name as the cdf query value.
                if (!String.IsNullOrEmpty(_filename))
                    request.Headers.Add("X-Company-File", _filename);
                if (body != null)
                    request.Content = new StringContent(body.ToString(Newtonsoft.Json.Formatting.None), Encoding.UTF8, "application/json");
                // Blocks the calling thread until the whole body has arrived. The status code is
                // not inspected here, so an error page comes back as its text.
                string text = http.SendAsync(request).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
                try
                {
                    // A JSON literal such as a number or a quoted string parses to a JValue, so
                    // only text that is not valid JSON is returned as a string.
                    return JToken.Parse(text);
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    return text;
                }
            }
        }

        public void ReplicateAccounts() { ReplicateTable("accounts", "select * from as_accounts", null, null); }
        public void ReplicateCards() { ReplicateTable("cards", "select * from as_cards", null, null); }
        public void ReplicateSettings() { ReplicateTable("settings", "select * from as_general", null, null); }
        public void ReplicatePayMethods() { ReplicateTable("paymethods", "select * from as_paymethod", null, null); }
        public void ReplicateTaxCodes() { ReplicateTable("taxcodes", "select * from as_taxcodes", null, null); }
        public void ReplicateTerms() { ReplicateTable("terms", "select * from as_terms", null, null); }
        /// <summary>
        /// Tables with lines also pass the child query and the header column holding the id that
        /// query filters on, for example RG_ID for as_registeritems.
        /// </summary>
        public void ReplicateRegister() { ReplicateTable("register", "select * from as_register", "select * from as_registeritems where rg_id=@id", "RG_ID"); }
        public void ReplicateInvoices() { ReplicateTable("invoices", "select * from as_sales", "select * from as_saleitems where si_invoiceid=@id", "SA_INVOICEID"); }
        public void ReplicatePurchases() { ReplicateTable("purchases", "select * from as_purchases", "select * from as_purchaseitems where po_id=@id", "PO_ID"); }

        /// <summary>
        /// Sends every row of the query as a JSON object keyed by column name; with a lines query,
        /// each row carries its lines under "_lines", found by the row's key column.
        /// </summary>
        private void ReplicateTable(string resource, string query, string linesQuery, string keyColumn)
        {
            try
            {
                // Header rows are read first; each line query then runs with that row's key as its
                // @id.
                JArray rows = ReadRows(query, null);
                if (linesQuery != null)
                    foreach (JObject row in rows)
                        row.Add("_lines", ReadRows(linesQuery, row[keyColumn]));
                // The whole table goes in one POST. Answer reports a plain-text reply, while any
                // JSON reply is treated as success without its content being checked.
                Answer(ExecuteAPICall("POST", resource + "/?cdf=" + Uri.EscapeDataString(_filename), rows), "copying " + resource);
            }
            catch (Exception ex)
            {
                // Any failure, whether from the database read or the network, ends this table's
                // copy and is shown to the user.
                Show("Error while copying " + resource + " to Nominal online", ex.Message);
            }
        }

        private static JArray ReadRows(string query, JToken id)
        {
            JArray rows = new JArray();
            FbCommand cmd = new FbCommand(query, globalvars.connection);
            // The key comes as a JToken from the header row and is cast to int: RG_ID 40012 binds
            // @id = 40012, while a null or non-numeric key throws.
            if (id != null) cmd.Parameters.AddWithValue("@id", (int)id);
            using (FbDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    JObject row = new JObject();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row.Add(reader.GetName(i).ToUpperInvariant(), reader.IsDBNull(i) ? null : JToken.FromObject(reader.GetValue(i)));
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Sends the changes logged since the last synchronisation, oldest first, then applies on
        /// this file the changes made online that the service sends back. The sent log rows are
        /// removed once the service has taken them.
        /// </summary>
        public void ProcessSynchronisation()
        {
            try
            {
                JArray changes = new JArray();
                // Because the rows are ordered by sy_timestamp, this ends as the newest logged
                // time, or stays at MinValue when the log is empty.
                DateTime last = DateTime.MinValue;
                FbCommand cmd = new FbCommand("select sy_timestamp,sy_recordtype,sy_action,sy_recordid,sy_recorddata from as_synchronise order by sy_timestamp", globalvars.connection);
                using (FbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        last = reader.GetDateTime(0);
                        // NULL or empty record data is sent as JSON null. Otherwise the stored
                        // text must be valid JSON, or JToken.Parse throws and the whole run stops
                        // before anything is sent.
                        string data = reader.IsDBNull(4) ? "" : reader.GetString(4);
                        changes.Add(new JObject
                        {
                            { "SY_TIMESTAMP", last.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
                            { "SY_RECORDTYPE", reader.GetString(1) },
                            { "SY_ACTION", reader.IsDBNull(2) ? "" : reader.GetString(2) },
                            { "SY_RECORDID", reader.IsDBNull(3) ? 0 : reader.GetInt32(3) },
                            { "SY_RECORDDATA", data.Length == 0 ? null : JToken.Parse(data) }
                        });
                    }
                }

                // An empty change list is still posted, and whatever comes back is still applied.
                dynamic answer = ExecuteAPICall("POST", "synchronise/?cdf=" + Uri.EscapeDataString(_filename), changes);
                // Any answer other than a JSON array counts as failure: the log is kept for the
                // next run and no online change is applied.
                if (!(answer is JArray))
                {
                    Answer(answer, "synchronising");
                    return;
                }

                if (changes.Count > 0)
                {
                    // Removes log rows up to and including the newest timestamp that was sent.
                    FbCommand done = new FbCommand("delete from as_synchronise where sy_timestamp<=@last", globalvars.connection);
                    done.Parameters.AddWithValue("@last", last);
                    done.ExecuteNonQuery();
                }

                // Each change runs on the UI thread through Invoke, in the order the service
                // returned them. Invoke passes an exception back here, so one failing change stops
                // the remaining ones and is reported by the catch.
                foreach (JObject change in (JArray)answer)
                    _dispatcher.Invoke(new Action(() => ApplyChange(change)));
            }
            catch (Exception ex)
            {
                Show("Error while synchronising with Nominal online", ex.Message);
            }
        }

        /// <summary>
        /// Applies one change made online: cards, register entries, invoices and purchases are
        /// created, updated or deleted through the same code as when they are entered here.
        /// </summary>
        private void ApplyChange(JObject change)
        {
            // Casting a missing or null token to string gives null, but casting it to int or
            // decimal throws, so SY_RECORDID and the numeric data fields must be present.
            string type = (string)change["SY_RECORDTYPE"];
            string action = (string)change["SY_ACTION"];
            int id = (int)change["SY_RECORDID"];
            // data is null for a change without record data; the delete branches never read it.
            JObject data = change["SY_RECORDDATA"] as JObject;
            switch (type)
            {
                case "card":
                    // A delete needs only the id; the card's other fields keep their defaults.
                    if (action == "delete") { DbAccess.DeleteCard(new Cards() { id = id }); break; }
                    Cards card = new Cards()
                    {
                        id = id, name = (string)data["CA_NAME"], cardType = (string)data["CA_TYPE"], phone = (string)data["CA_PHONE"],
                        altphone = (string)data["CA_ALTPHONE"], fax = (string)data["CA_FAX"], email = (string)data["CA_EMAIL"],
                        website = (string)data["CA_WEBSITE"], contact = (string)data["CA_CONTACT"], altcontact = (string)data["CA_ALTCONTACT"],
                        Notes = (string)data["CA_NOTES"]
                    };
                    // Any action other than "update" or "delete" creates the card under the online
                    // id.
                    if (action == "update") DbAccess.UpdateCardAll(card);
                    else DbAccess.CreateCard(card);
                    // Reloads the card map so that later conversions, such as RG_CARDID in a
                    // following change, see this card.
                    globalvars.loadCardsMap();
                    break;
                case "register":
                    RegisterTx rg = new RegisterTx() { id = id };
                    // The entry is deleted through the same method as a local deletion, together
                    // with its ledger posting.
                    if (action == "delete") { Register.deleteSelectedRegister(rg); break; }
                    rg.isUpdate = action == "update";
                    // The direction comes from the deposit column: RG_DEPOSIT 150.00 makes a
                    // receive entry, and 0 makes a spend entry. A null RG_DEPOSIT throws.
                    rg.type = (decimal)data["RG_DEPOSIT"] > 0 ? RegisterType.Receive : RegisterType.Spend;
                    // Dates arrive as dd.MM.yyyy text, the format addRegisterRecord writes;
                    // ParseExact throws on anything else.
                    rg.dt = DateTime.ParseExact((string)data["RG_DATE"], "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    // Card and account ids are converted back to the names that the record classes
                    // work with.
                    if (data["RG_CARDID"] != null) rg.card = globalvars.convertIdToCard((int)data["RG_CARDID"]);
                    if (data["RG_ACCOUNTID"] != null) rg.account = globalvars.convertIdToAccount((int)data["RG_ACCOUNTID"]);
                    rg.details = (string)data["RG_MEMO"];
                    rg.paydetails = (string)data["RG_PAYDETAILS"];
                    rg.payeeor = (string)data["RG_PAYEEPAYOR"];
                    rg.paymethod = (int)data["RG_PAYMETHOD"];
                    rg.reference = (string)data["RG_REFERENCE"];
                    rg.tags = (string)data["RG_TAGS"];
                    rg.records.Clear();
                    // _lines must be present for a create or update; a line without RG_ACCOUNTID
                    // gets an empty account name.
                    foreach (JObject line in (JArray)data["_lines"])
                        rg.records.Add(new RegisterItem()
                        {
                            account = new StrTuple() { str1 = line["RG_ACCOUNTID"] == null ? "" : globalvars.convertIdToAccount((int)line["RG_ACCOUNTID"]) },
                            note = (string)line["RG_NOTE"], amount = (decimal)line["RG_AMOUNT"], taxCode = (string)line["RG_TAXCODE"]
                        });
                    // Totals are worked out from the lines just added, then the save method
                    // matching the entry's direction writes it.
                    rg.updateTotals();
                    if (rg.type == RegisterType.Receive) rg.SaveReceiveMoneyRecord();
                    else rg.SaveSpendMoneyRecord();
                    break;
                case "invoice":
                case "purchase":
                    // Invoices and purchases share one branch; the type string chooses the record
                    // kind and, later, the delete and save calls.
                    SaleRecord sr = new SaleRecord(type == "purchase" ? SaleRecordType.Purchase : SaleRecordType.Invoice) { invoiceid = id };
                    if (action == "delete")
                    {
                        if (type == "purchase") DbAccess.DeletePurchaseRecord(sr);
                        else DbAccess.DeleteSaleRecord(sr);
                        break;
                    }
                    sr.isUpdate = action == "update";
                    // TYPE and CARDID are optional, but DATE, DUEDATE and SHIPDATE are required as
                    // dd.MM.yyyy text.
                    if (data["TYPE"] != null) sr.type = (string)data["TYPE"];
                    if (data["CARDID"] != null) sr.card = globalvars.convertIdToCard((int)data["CARDID"]);
                    sr.invoiceDate = DateTime.ParseExact((string)data["DATE"], "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    sr.dueDate = DateTime.ParseExact((string)data["DUEDATE"], "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    sr.shipDate = DateTime.ParseExact((string)data["SHIPDATE"], "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    sr.terms = (string)data["TERMS"];
                    sr.shipping = (string)data["SHIPPING"];
                    sr.customerPO = (string)data["CUSTPO"];
                    sr.comment = (string)data["COMMENT"];
                    sr.glmemo = (string)data["GLMEMO"];
                    sr.paymethod = (string)data["PAYMETHOD"];
                    sr.paydetails = (string)data["PAYDETAILS"];
                    sr.totalPaid = (decimal)data["PAID"];
                    sr.tags = (string)data["TAGS"];
                    sr.records.Clear();
                    foreach (JObject line in (JArray)data["_lines"])
                    {
                        // ITEMTYPE 1 maps to "Item", 2 to "Service", and any other value to
                        // "Other".
                        int itemType = (int)line["ITEMTYPE"];
                        SaleItem si = new SaleItem()
                        {
                            type = itemType == 1 ? "Item" : itemType == 2 ? "Service" : "Other",
                            item = (string)line["ITEM"], desc = (string)line["DESC"], quantity = (decimal)line["QTY"],
                            price = (decimal)line["PRICE"], amount = (decimal)line["AMOUNT"], taxCode = (string)line["TAXCODE"]
                        };
                        // This line assumes SaleItem already holds an account object; only its
                        // name is filled in here.
                        si.account.str1 = (string)line["ACCOUNT"];
                        sr.records.Add(si);
                    }
                    sr.updateTotals();
                    if (type == "purchase") sr.SavePurchaseRecord();
                    else sr.SaveInvoiceRecord();
                    break;
            }
        }

        /// <summary>An answer other than a JSON result ("Wrong credentials", an error page) is shown.</summary>
        private void Answer(dynamic answer, string step)
        {
            // A JSON answer is never reported here, whatever it contains.
            if (answer is string)
                Show("Nominal online answered while " + step, (string)answer);
        }

        private void Show(string title, string message)
        {
            // BeginInvoke returns at once, so the background work carries on while the message
            // waits for the UI thread.
            _dispatcher.BeginInvoke(new Action(() => Message.Show(title, message)));
        }
    }
}
