// Stand-in for the QifApi library (not served by any registry): reads a Quicken Interchange
// Format file into lists of transactions. Nominal uses the bank register (!Type:Bank).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using QifApi.Transactions;

namespace QifApi
{
    public class QifDom
    {
        /// <summary>The records of the !Type:Bank sections, in file order.</summary>
        public List<BasicTransaction> BankTransactions { get; set; } = new List<BasicTransaction>();

        /// <summary>
        /// Reads the file. Each record is a run of lines whose first letter names the field
        /// (D date, T/U amount, C cleared, N number, P payee, M memo, L category), closed by "^".
        /// Records of other account types (!Type:Cash, !Type:CCard, ...) and option lines are skipped.
        /// Dates are read with the current culture, after the "'" of two-digit years is turned into "/".
        /// </summary>
        public void Import(string fileName)
        {
            BankTransactions.Clear();
            bool bank = false;
            BasicTransaction current = null;
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                if (line[0] == '!')
                {
                    bank = line.StartsWith("!Type:Bank", StringComparison.OrdinalIgnoreCase);
                    current = null;
                    continue;
                }
                if (!bank) continue;
                if (line[0] == '^')
                {
                    if (current != null) BankTransactions.Add(current);
                    current = null;
                    continue;
                }
                if (current == null) current = new BasicTransaction();
                string value = line.Substring(1).Trim();
                switch (line[0])
                {
                    case 'D': current.Date = ParseDate(value); break;
                    case 'T':
                    case 'U': current.Amount = decimal.Parse(value.Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture); break;
                    case 'C': current.ClearedStatus = value; break;
                    case 'N': current.Number = value; break;
                    case 'P': current.Payee = value; break;
                    case 'M': current.Memo = value; break;
                    case 'L': current.Category = value; break;
                }
            }
            if (current != null) BankTransactions.Add(current);
        }

        static DateTime ParseDate(string value)
        {
            string d = value.Replace(" ", "");
            int apostrophe = d.IndexOf('\'');
            if (apostrophe >= 0)
            {
                // 1/05'98 is 1998, 1/05'08 is 2008
                int year = int.Parse(d.Substring(apostrophe + 1));
                d = d.Substring(0, apostrophe) + "/" + (year < 100 ? (year < 50 ? 2000 + year : 1900 + year) : year);
            }
            return DateTime.Parse(d, CultureInfo.CurrentCulture);
        }
    }
}
