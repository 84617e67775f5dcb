using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Brings a company file made by an earlier version up to the current layout: tables added
    /// since are created from the DDL in DbAccess, the indexes are made, and the file is stamped
    /// with the running version.
    /// </summary>
    public static class Upgrades
    {
        /// <summary>
        /// Each entry is index name, table and column, in that order.
        /// </summary>
        static readonly string[][] indexes =
        {
            new[] { "IDX_LEDGER_REF", "as_ledger", "tx_reference" },
            new[] { "IDX_LEDGER_ID", "as_ledger", "tx_id" },
            new[] { "IDX_LEDGER_DATE", "as_ledger", "tx_date" },
            new[] { "IDX_LEDGER_AC", "as_ledger", "ac_id" },
            new[] { "IDX_SALES_CARD", "as_sales", "sa_cardid" },
            new[] { "IDX_SALES_DATE", "as_sales", "sa_date" },
            new[] { "IDX_SALEITEMS_ID", "as_saleitems", "si_invoiceid" },
            new[] { "IDX_PURCH_CARD", "as_purchases", "po_cardid" },
            new[] { "IDX_PURCHITEMS_ID", "as_purchaseitems", "po_id" },
            new[] { "IDX_REG_ID", "as_register", "rg_id" },
            new[] { "IDX_REG_REF", "as_register", "rg_reference" },
            new[] { "IDX_REG_DATE", "as_register", "rg_date" },
            new[] { "IDX_REGITEMS_ID", "as_registeritems", "rg_id" },
            new[] { "IDX_TIMESHEET", "as_timesheet", "ts_employeeid" },
            new[] { "IDX_PAYSLIPS", "as_payslips", "ps_cycleid" },
        };

        static FbCommand command(string sql)
        {
            FbCommand cmd = new FbCommand(sql, globalvars.connection);
            // Commands join the open DbAccess transaction when there is one; otherwise they run on
            // the connection alone.
            if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
            return cmd;
        }

        static bool exists(string sql, string name)
        {
            FbCommand cmd = command(sql);
            // Firebird keeps unquoted identifiers upper-cased in its system tables, so the name is
            // upper-cased before the lookup.
            cmd.Parameters.AddWithValue("@name", name.ToUpperInvariant());
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        /// <summary>Creates the indexes that are missing.</summary>
        public static void createindexes()
        {
            foreach (string[] index in indexes)
            {
                // Indexes that already exist are skipped, so a repeated run creates nothing twice.
                if (exists("select count(*) from rdb$indices where rdb$index_name=@name", index[0])) continue;
                command("create index " + index[0] + " on " + index[1] + "(" + index[2] + ")").ExecuteNonQuery();
            }
        }

        /// <summary>Creates every table of the current layout that the file lacks.</summary>
        static void createMissingTables()
        {
            // Every public static string field of DbAccess whose name starts with "create" is
            // scanned. Fields whose text holds no "create table" are skipped by the match below.
            foreach (FieldInfo f in typeof(DbAccess).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string) && f.Name.StartsWith("create")))
            {
                string ddl = (string)f.GetValue(null);
                Match m = Regex.Match(ddl, @"create\s+table\s+(\w+)", RegexOptions.IgnoreCase);
                if (!m.Success) continue;
                if (exists("select count(*) from rdb$relations where rdb$relation_name=@name", m.Groups[1].Value)) continue;
                // The DDL is executed as a single statement, so trailing semicolons and spaces are
                // removed first.
                command(ddl.TrimEnd(';', ' ')).ExecuteNonQuery();
            }
        }

        public static void validateVersionandUpgrade()
        {
            if (globalvars.connection == null) return;
            string current = typeof(Upgrades).Assembly.GetName().Version.ToString();
            Version fileVersion;
            // A missing or unparsable stamp counts as 0.0, so such a file is always upgraded.
            if (!Version.TryParse(globalvars.mycompany.FileVersion, out fileVersion)) fileVersion = new Version(0, 0);
            if (fileVersion >= new Version(current)) return;
            try
            {
                // Tables are created before indexes, because an index may sit on a table added
                // here.
                createMissingTables();
                createindexes();
                // The stamp is rewritten only after tables and indexes succeed. After a failure
                // the file keeps its old stamp and is upgraded again at the next start.
                DbAccess.DeleteKey("FileVersion");
                DbAccess.InsertKeyValue("FileVersion", current);
                globalvars.mycompany.FileVersion = current;
            }
            catch (FbException ex)
            {
                Message.Show("Error while upgrading the company file\n", ex.Message);
            }
        }
    }
}
