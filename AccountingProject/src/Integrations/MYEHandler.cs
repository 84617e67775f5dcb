/*
 * Reads and writes a tab-separated, bracket-sectioned accounting export that holds company
 * details, accounts and journal lines. The path-taking constructor fills Accounts, Transactions
 * and Company by walking the file line by line and routing each line by the most recent section
 * header. SaveSettings writes those three properties back in the same layout, with field counts
 * that match what the constructor accepts, so a saved file can be read again. The parameterless
 * constructor leaves all three properties null, so callers must assign them before SaveSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AccountingProject.Integrations
{
    public class MYEHandler
    {
        public List<Account> Accounts { get; set; }
        public List<GLrecord> Transactions { get; set; }
        public CompanyInfo Company { get; set; }

        public MYEHandler() { }

        /// <summary>
        /// Throws FileNotFoundException before reading anything if the path does not exist;
        /// otherwise all three collections start empty and are filled as the file is read.
        /// </summary>
        public MYEHandler(string iniPath)
        {
            //try to parse the ini file
            Accounts = new List<Account>();
            Transactions = new List<GLrecord>();
            Company = new CompanyInfo();
            TextReader tr = null;
            if (File.Exists(iniPath))
            {
                try
                {
                    tr = new StreamReader(iniPath);
                    string line = tr.ReadLine();
                    // Lines that appear before any header have an empty section, match no case
                    // below and are ignored.
                    string currentsection = string.Empty;
                    while (line != null)
                    {
                        // Blank lines, including the separators SaveSettings writes between
                        // journal entries, are skipped.
                        if (line != "")
                        {
                            if (line.StartsWith("[") && line.EndsWith("]"))
                            {
                                // For example "[JOURNAL]" becomes "JOURNAL"; section names are
                                // then matched case-sensitively.
                                currentsection = line.Substring(1, line.Length - 2);
                            }
                            else
                            {
                                string[] parts = line.Split('\t');
                                switch (currentsection)
                                {
                                    case "ACCOUNTS":
                                        // Account rows need exactly four fields; only the first
                                        // (numeric id) and third (name) are kept, and any other
                                        // count is silently skipped.
                                        if (parts.Length == 4)
                                        {
                                            //accounts
                                            Account acc = new Account();
                                            acc.id = Convert.ToInt32(parts[0]);
                                            acc.name = parts[2];
                                            Accounts.Add(acc);
                                        }
                                        break;
                                    case "JOURNAL":
                                        if (parts.Length == 5)
                                        {
                                            //transactions
                                            GLrecord trans = new GLrecord();
                                            trans.date = Convert.ToDateTime(parts[0]);
                                            trans.id = Convert.ToInt32(parts[1]);
                                            trans.account = parts[2];
                                            // The sign picks the side: "250.00" becomes credit
                                            // 250, while "-150.00" becomes debit 150.
                                            decimal amt = Convert.ToDecimal(parts[3]);
                                            if (amt > 0)
                                            {
                                                trans.credit = amt;
                                            }
                                            else
                                                trans.debit = Math.Abs(amt);
                                            trans.details = parts[4];
                                            Transactions.Add(trans);
                                        }
                                        break;
                                    case "MYOB2000.05":
                                        // The company row needs six fields; only name, address and
                                        // ABN are read, and the two trailing dates written by
                                        // SaveSettings are ignored.
                                        if (parts.Length == 6)
                                        {
                                            //company info
                                            Company.companyName = parts[0];
                                            Company.companyAddress1 = parts[1];
                                            Company.companyABN = parts[2];
                                        }
                                        break;
                                }
                            }
                        }
                        line = tr.ReadLine();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Runs on both success and failure, so the reader is closed even when a
                    // conversion throws.
                    if (tr != null)
                        tr.Close();
                }
            }
            else
            {
                throw new FileNotFoundException("Unable to locate " + iniPath);
            }
        }

        /// <summary>
        /// Builds the whole file in memory, then writes it to newFilePath; min and max only appear
        /// as the two trailing dates of the company row.
        /// </summary>
        public void SaveSettings(string newFilePath, DateTime min, DateTime max)
        {
            //generate file
            string toFile = string.Empty;
            toFile += "[MYOB2000.05]\r\n";
            // Six fields in total: name, address and city joined by a space, ABN, an empty field,
            // then the two dates as dd/MM/yyyy. Reading it back stores the joined address and city
            // in companyAddress1.
            toFile += Company.companyName + '\t' + Company.companyAddress1 + " " + Company.companyCity + '\t' + Company.companyABN + '\t' + '\t' + min.ToString("dd/MM/yyyy") + '\t' + max.ToString("dd/MM/yyyy") + "\r\n";
            toFile += "[ACCOUNTS]\r\n";
            foreach (Account acc in Accounts)
            {
                // Four fields (id, empty, name, empty), matching the count the constructor
                // requires for account rows.
                toFile += acc.id + "\t\t" + acc.name + "\t\r\n";
            }
            toFile += "[JOURNAL]\r\n";
            // -1 marks that no journal line has been written yet, so the first line gets no
            // separator.
            int curr = -1;
            foreach (GLrecord gt in Transactions)
            {
                // Lines sharing an id are separated by one blank line and a new id by two;
                // grouping relies on lines of one entry being adjacent in the list.
                if (curr != -1 && curr == gt.id)
                    toFile += "\r\n";
                else if (curr != -1 && curr != gt.id)
                {
                    toFile += "\r\n\r\n";
                }
                toFile += gt.date.ToString("dd/MM/yyyy") + "\t";
                toFile += gt.id + "\t";
                toFile += gt.account + "\t";
                // A credit of 0 falls through to the debit branch and is written with a leading
                // minus, which the reader turns back into a debit.
                if (gt.credit > 0)
                {
                    toFile += gt.credit + "\t";
                }
                else
                {
                    toFile += "-" + gt.debit + "\t";
                }
                toFile += gt.details + "\r\n";
                curr = gt.id;
            }
            toFile += "\r\n\r\n";
            //save File
            TextWriter tw = null;
            try
            {
                // Creates the file or overwrites an existing one.
                tw = new StreamWriter(newFilePath);
                tw.Write(toFile);
                tw.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
