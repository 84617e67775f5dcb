/*
 * Moves records between outside sources and the task-result store. Each Execute method logs in
 * with the task's Param1 and Param2, fetches records, turns each one into an XML string with
 * SerializeRecord and saves it through DbAccess.CreateTaskResult stamped with the current time.
 * Each Execute method catches exceptions and returns a status message instead of throwing. The
 * GetLoaded methods read the stored strings back for a given name and type and deserialize them
 * into typed lists, so each record class must round-trip through XmlSerializer. ExecuteANZ
 * differs: it drives a browser session step by step and saves transactions through BankingHelpers,
 * not the task-result store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using shoebox;

namespace AccountingProject.Helpers
{
    public static class TaskWorker
    {
        #region Serialization/Deserialization
        /// <summary>
        /// Builds the serializer from the runtime type of obj, not the declared Object, so fields
        /// of the concrete class are written; obj must not be null. The namespace set adds one
        /// declaration under the prefix MyNs.
        /// </summary>
        public static string SerializeRecord(Object obj)
        {
            var writer = new StringWriter();
            var x = new XmlSerializer(obj.GetType());
            var ns = new XmlSerializerNamespaces();
            ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
            x.Serialize(writer, obj, ns);
            writer.Close();
            // StringWriter keeps its buffer after Close, so ToString still returns the whole XML
            // text.
            return writer.ToString();
        }

        /// <summary>
        /// One serializer is reused for every stored string, in the order LoadTaskResults returns
        /// them. A string that is not valid Receipt XML throws out of this method. No stored
        /// results give an empty list.
        /// </summary>
        public static List<Receipt> GetLoadedReceipts(string name, string type)
        {
            var records = new List<Receipt>();
            var x = new XmlSerializer(typeof(Receipt));
            var results = DbAccess.LoadTaskResults(name, type);
            foreach (var res in results)
            {
                records.Add(x.Deserialize(new StringReader(res)) as Receipt);
            }
            return records;
        }

        /// <summary>
        /// Same pattern as GetLoadedReceipts, for the Category records stored by
        /// ExecuteShoeboxCategories.
        /// </summary>
        public static List<Category> GetLoadedCategories(string name, string type)
        {
            var records = new List<Category>();
            var x = new XmlSerializer(typeof(Category));
            var results = DbAccess.LoadTaskResults(name, type);
            foreach (var res in results)
            {
                records.Add(x.Deserialize(new StringReader(res)) as Category);
            }
            return records;
        }

        /// <summary>
        /// Same pattern as GetLoadedReceipts, for Bill records.
        /// </summary>
        public static List<Bill> GetLoadedBills(string name, string type)
        {
            var records = new List<Bill>();
            var x = new XmlSerializer(typeof(Bill));
            var results = DbAccess.LoadTaskResults(name, type);
            foreach (var res in results)
            {
                records.Add(x.Deserialize(new StringReader(res)) as Bill);
            }
            return records;
        }
        /// <summary>
        /// Same pattern as GetLoadedReceipts, for BusinessCard records.
        /// </summary>
        public static List<BusinessCard> GetLoadedBusinessCards(string name,string type)
        {
            var records = new List<BusinessCard>();
            var x = new XmlSerializer(typeof(BusinessCard));
            var results = DbAccess.LoadTaskResults(name,type);
            foreach (var res in results)
            {
                records.Add(x.Deserialize(new StringReader(res)) as BusinessCard);
            }
            return records;
        }

        #endregion


        #region RunTask
        /// <summary>
        /// Gets receipts from Shoeboxed since the last run
        /// </summary>
        public static string ExecuteShoeboxReceipts(Task tsk)
        {
            // Any exception from login, listing or storage becomes the returned message, so the
            // caller always gets a string.
            try
            { 
                shoebox.ShoeBoxAPI sa = new ShoeBoxAPI();
            string token = sa.GetLoginCall(tsk.Param1, tsk.Param2);
            // The login call reports failure as a token beginning with ERROR rather than by
            // throwing, so it is checked before the token is used.
            if (token.StartsWith("ERROR"))
            {
                return "Cannot get data from Shoeboxed, possible cause wrong credentials or empty data";
            }
                // Only receipts newer than tsk.LastRun are requested, so a task with a recent
                // LastRun fetches only what came after it.
                var records = sa.ListReceipt(token, tsk.LastRun);
                foreach (var record in records)
                {
                    // Each record becomes its own result row. If storing fails part-way, earlier
                    // rows stay saved and the catch returns the error text.
                    DbAccess.CreateTaskResult(tsk, DateTime.Now, SerializeRecord(record));
                }
                return "Loaded " + records.Count.ToString() + " receipts from Shoeboxed";
            }
            catch (Exception ex)
            {
                return "Error while querying Shoeboxed " + ex.Message;
            }
        }

        /// <summary>
        /// Gets data from ANZ
        /// </summary>
        public static string ExecuteANZ(Task tsk)
        {
            try
            {
                // Credentials come from Param1 and Param2. The steps below depend on each other
                // and run in order: start browser, wait, log in, reach the logged-in page, list
                // accounts, fetch transactions.
                var anzConnector = new ANZConnector("https://www.anz.com/INETBANK/login.asp", tsk.Param1, tsk.Param2, false);
                var res = anzConnector.StartBrowser();
                if (!res.result)
                {
                    return res.message;
                }
                
                anzConnector.WaitForPage();
                
                res = anzConnector.Login();
                
                if (!res.result)
                {
                    return res.message;
                }
                
                // Polls for the logged-in page up to 11 times, sleeping one second after each try.
                // cnt reaches 11 on the last try, and 11 <= 10 is false, which ends the loop.
                var cnt = 0;
                do
                {
                    res = anzConnector.GetLoggedPage("BANKAWAY");
                    cnt++;
                    System.Threading.Thread.Sleep(1000);
                } while (!res.result && cnt <= 10);
                if (!res.result)
                    return res.message;
                anzConnector.WaitForLoggedPage();
                
                // If no accounts are listed, the method stops here and returns the message from
                // the last successful step.
                var accounts = anzConnector.ListAccounts();
                
                if (accounts.Count == 0)
                {
                    return res.message;
                }
                
                var records = new List<QifApi.Transactions.BasicTransaction>();
                
                // Param4 picks the account to read, and transactions are appended into records
                // rather than returned.
                res = anzConnector.GetAccountTransactions(tsk.Param4, records);
                
                if (!res.result)
                {
                    return res.message;
                }
                
                if (records.Count > 0)
                {
                    // Param5 is looked up in globalvars.accounts and the value is converted to the
                    // integer account id passed to the save call.
                    var accId = Convert.ToInt32(globalvars.accounts[tsk.Param5]);
                    res.message = BankingHelpers.SaveBasicToTable(records, accId, "", true);
                }
                else
                {
                    res.message = "No transactions were found for account: " + tsk.Param5;
                }
                
                // The session is ended and the browser closed once the result message has been
                // set.
                anzConnector.Logout();
                anzConnector.QuitBrowser();
                
                return res.message;
            }
            catch (Exception ex)
            {
                return "Error while querying ANZ " + ex.Message;
            }
        }


        /// <summary>
        /// Gets business cards from Shoeboxed since the last run
        /// </summary>
        public static string ExecuteShoeboxCards(Task tsk)
        {
            // Same flow as ExecuteShoeboxReceipts, with its own status text.
            try
            {
                shoebox.ShoeBoxAPI sa = new ShoeBoxAPI();
            string token = sa.GetLoginCall(tsk.Param1, tsk.Param2);
            if (token.StartsWith("ERROR"))
            {
                return "Cannot get data from Shoeboxed, possible cause wrong credentials or empty data";
            }
                // Business cards are filtered by tsk.LastRun in the same way as receipts.
                var records = sa.ListBusinessCard(token, tsk.LastRun);
                foreach (var record in records)
                {
                    DbAccess.CreateTaskResult(tsk, DateTime.Now, SerializeRecord(record));
                }
                return "Loaded " + records.Count.ToString() + " business cards from Shoeboxed";
            }
            catch (Exception ex)
            {
                return "Error while querying Shoeboxed " + ex.Message;
            }
        }
        /// <summary>
        /// Gets categories from Shoeboxed
        /// </summary>
        public static string ExecuteShoeboxCategories(Task tsk)
        {
            try
            {
                // Login and the ERROR-prefix check follow the same sequence as the other list
                // methods.
                shoebox.ShoeBoxAPI sa = new ShoeBoxAPI();
            string token = sa.GetLoginCall(tsk.Param1, tsk.Param2);
            if (token.StartsWith("ERROR"))
            {
                return "Cannot get data from Shoeboxed, possible cause wrong credentials or empty data";
            }
                // Categories are listed with no LastRun filter, so each run stores the full set
                // again.
                var records = sa.ListCategory(token);
                foreach (var record in records)
                {
                    DbAccess.CreateTaskResult(tsk, DateTime.Now, SerializeRecord(record));
                }
                return "Loaded " + records.Count.ToString() + " categories from Shoeboxed";
            }
            catch(Exception ex)            
            {
                return "Error while querying Shoeboxed " + ex.Message;
            }
        }

        /// <summary>
        /// Gets bills from Shoeboxed since the last run
        /// </summary>
        public static string ExecuteShoeboxBills(Task tsk)
        {
            try
            {
                shoebox.ShoeBoxAPI sa = new ShoeBoxAPI();
            string token = sa.GetLoginCall(tsk.Param1, tsk.Param2);
            if (token.StartsWith("ERROR"))
            {
                return "Cannot get data from Shoeboxed, possible cause wrong credentials or empty data";
            }
                // Bills are filtered by tsk.LastRun, and each one is stored as a separate result
                // row.
                var records = sa.ListBills(token, tsk.LastRun);
                foreach (var record in records)
                {
                    DbAccess.CreateTaskResult(tsk, DateTime.Now, SerializeRecord(record));
                }
                return "Loaded " + records.Count.ToString() + " bills from Shoeboxed";
            }
            catch(Exception ex)
            {
                return "Error while querying Shoeboxed " + ex.Message;
            }
        }

        #endregion
    }
}
