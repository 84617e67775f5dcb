/*
 * Stores each bank's sign-on details in a per-user encrypted file and imports scraped transactions
 * into the AS_BANKREGISTER table over globalvars.connection. SaveBasicToTable asks before
 * importing unless run in the background. It then checks each transaction against the table with
 * isTxExistInDb, and against the rows inserted in this run with isTxExistWithinCurrentList, before
 * inserting it. In the background, failures are returned as text instead of shown in message
 * boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QifApi.Transactions;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;


namespace AccountingProject
{
    static class BankingHelpers
    {
        /// <summary>
        /// Writes an XML list holding the protected CRN and then the password to
        /// login_details_&lt;bankname&gt;.bin in an application-data subfolder, replacing any
        /// earlier file. That subfolder must already exist, and any failure is shown as a message.
        /// </summary>
        public static void SaveLoginDetails(string crn, string password, string bankname)
        {
            try
            {
                string outFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string secretfile = outFile + @"\Nominal\login_details_" + bankname + ".bin";
                Stream stream = new FileStream(secretfile,FileMode.Create);
                XmlSerializer formatter = new XmlSerializer(typeof(List<string>));
                List<string> logindetails = new List<string>();
                logindetails.Add(ProtectValue(crn));
                logindetails.Add(ProtectValue(password));
                formatter.Serialize(stream, logindetails);
                stream.Close();
            }catch(Exception ex)
            {
                Message.Show(ex.Message,"Error while saving login details to file");
            }
            
        }
        /// <summary>
        /// Returns the CRN and password in the order SaveLoginDetails wrote them. A missing or
        /// unreadable file yields an empty list, so callers must check the count before indexing.
        /// </summary>
        public static List<string> LoadSavedLoginDetails(string bank)
        {
            try
            {
                string outFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string secretfile = outFile + @"\Nominal\login_details_" + bank + ".bin";
                Stream stream = new FileStream(secretfile, FileMode.Open);
                XmlSerializer formatter = new XmlSerializer(typeof(List<string>));
                List<string> logindetails = (List<string>)formatter.Deserialize(stream);
                stream.Close();
                return logindetails.Select(UnprotectValue).ToList();
            }
            catch (Exception)
            {
            }
            return new List<string>();
        }
        private static string ProtectValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // DPAPI with CurrentUser scope ties the value to the signed-in Windows account, and
            // Base64 makes the bytes storable as XML text; null stays null.
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }
        private static string UnprotectValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Values that are not Base64, or that this user cannot decrypt, come back unchanged,
            // so files written in plain text still load.
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return value;//Stored before values were protected
            }
            catch (CryptographicException)
            {
                return value;//Stored before values were protected
            }
        }
        public static bool isTxExistWithinCurrentList(BasicTransaction bt, List<BasicTransaction> txs, int index)
        {
            // Only the first index entries are scanned. Reference inequality keeps bt from
            // matching itself, and Payee, Amount and the full Date including time must all be
            // equal.
            for (int i = 0; i < index; i++)
            {
                BasicTransaction temp = txs[i];
                if (bt != temp && bt.Payee == temp.Payee && bt.Amount == temp.Amount && bt.Date == temp.Date)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool isTxExistInDb(BasicTransaction bt)
        {
            bool result = false;
            string selectquery;
            // Matches on the date part only, and on an empty payee when Payee is null, so a hit
            // means the register already holds such a row.
            selectquery = @"select * from AS_BANKREGISTER where bt_amount=@amount and bt_payer=@payer and bt_date=@date";
            try
            {
                FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand(selectquery, globalvars.connection);
                cmd.Parameters.AddWithValue("@amount", bt.Amount);
                cmd.Parameters.AddWithValue("@payer", bt.Payee ?? "");
                cmd.Parameters.AddWithValue("@date", bt.Date.Date);
                FirebirdSql.Data.FirebirdClient.FbDataReader fr = cmd.ExecuteReader();

                if (fr.Read())
                {
                    return true;
                }

            }
            catch (FirebirdSql.Data.FirebirdClient.FbException ex)
            {
                // A database error is shown and the transaction counts as absent, so the caller
                // goes on to insert it.
                Message.Show("Error while trying to insert to bank register table\n", ex.Message);
            }
            return result;
        }
        public static string SaveBasicToTable(List<BasicTransaction> txs, int accountId, string category, bool background = false)
        {
            string returnMsg = "";
            try
            {
                // Background runs skip the prompt; answering No returns an empty string with
                // nothing saved.
                if (background || Message.ShowInfo("Loaded: " + txs.Count + " transactions, would you like to import them now?", "Import", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    int skippedrecords = 0;
                    List<BasicTransaction> added = new List<BasicTransaction>();
                    for (int i = 0; i < txs.Count; i++)//Dump to the database
                    {
                        BasicTransaction b = txs[i];
                        try
                        {
                            // The payee edit and the category fallback change the caller's objects
                            // and happen before the duplicate checks, so those checks compare the
                            // edited values.
                            b.Payee = b.Payee.Replace("'", "");//fix quote needed some where
                            if (b.Category == null || b.Category.Length == 0)
                            {
                                b.Category = category;
                            }
                            //filter out by exsisting entries from db
                            // A repeat of a row inserted earlier in this import is a transaction of
                            // its own; a repeat of a row that was already there is skipped as well.
                            if (!isTxExistInDb(b) || isTxExistWithinCurrentList(b, added, added.Count))
                            {
                                // Example: with two identical rows in txs and none in the table,
                                // the first is inserted. For the second, isTxExistInDb is now true
                                // but added holds the first, so it is inserted as well. The values
                                // are positional, so the table's columns must run amount,
                                // category, cleared, date, memo, number, payee, account.
                                string q = @"insert into AS_BANKREGISTER values (@amount,@category,@cleared,@date,@memo,@number,@payee,@account)";
                                FirebirdSql.Data.FirebirdClient.FbCommand cmd2 = new FirebirdSql.Data.FirebirdClient.FbCommand(q, globalvars.connection);
                                cmd2.Parameters.AddWithValue("@amount", b.Amount);
                                cmd2.Parameters.AddWithValue("@category", b.Category ?? "");
                                // Appending "" turns the cleared status into its string form.
                                cmd2.Parameters.AddWithValue("@cleared", b.ClearedStatus + "");
                                cmd2.Parameters.AddWithValue("@date", b.Date.Date);
                                cmd2.Parameters.AddWithValue("@memo", b.Memo ?? "");
                                cmd2.Parameters.AddWithValue("@number", b.Number ?? "");
                                cmd2.Parameters.AddWithValue("@payee", b.Payee);
                                cmd2.Parameters.AddWithValue("@account", accountId);
                                cmd2.ExecuteNonQuery();
                                added.Add(b);
                            }
                            else
                            {
                                skippedrecords++;
                            }

                        }
                        catch (FirebirdSql.Data.FirebirdClient.FbException ex)
                        {
                            // In the foreground the error is shown and the loop goes on; in the
                            // background the import stops, and rows already inserted stay.
                            if (!background)
                            {
                                Message.Show("Error while trying to insert to bank register table\n", ex.Message);
                            }
                            else
                            {
                                return "Error while trying to insert to bank register table " + ex.Message;
                            }
                        }

                    }
                    // Example: 10 loaded with 3 already in the table gives "Number of records
                    // imported: 7 skipped existing records:3".
                    returnMsg = "Number of records imported: " + (txs.Count - skippedrecords).ToString() + " skipped existing records:" + skippedrecords;
                    if (!background)
                    {
                        Message.ShowInfo(returnMsg);
                    }


                }
                return returnMsg;
            }
            catch (Exception ex)
            {
                // Any other exception ends the import; rows inserted before it stay.
                if (!background)
                {
                    Message.ShowInfo("Error while saving to bank records", ex.Message);
                }
                return "Error while saving to bank records " + ex.Message;

            }
        }
    }
}
