/*
 * Keeps general ledger rows in the Firebird tables as_ledger and as_accounts in step with the
 * account list cached in the App's accountListObserv. Posting a transaction validates its lines,
 * inserts each one and moves the account's running balance by its group's sign rule: ASSET,
 * EXPENSE and COS grow on debit, while LIABILITY, INCOME and EQUITY grow on credit. The new
 * balance is written both to the cached Account and to ac_balance; deleting reverses the same rule
 * before removing rows. Dated balances are rebuilt from the stored balance minus later ledger
 * rows, and Container accounts sum their leaf descendants through the main window's account tree.
 * Database errors are shown through Message.Show and become false, zero or partial results.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace AccountingProject
{
	public static class GLedger
	{
		
		/// <summary>
		/// Sums each non-Container account tagged with the BAS field over the period, signed by its
		/// group. For example, an EXPENSE account with debits 500 and credits 100 adds 400, and an
		/// INCOME account with credits 900 and no debits adds 900. Accounts in any other group add
		/// nothing. Each account costs one cache lookup and one query.
		/// </summary>
		public static float getBASAccountsBalanceForPeriod(string BASfield, DateTime begin, DateTime end)
		{
			float total = 0;
			
			List<int> accounts = getAccountsForBASField(BASfield);

			foreach (int acct in accounts)
			{
				float debit = 0, credit = 0;
				// getAccountById throws when the id is not in the cached list, which ends the
				// whole sum with an exception.
				Account act = getAccountById(acct);

				getAccountDebitCreditInRange(acct, begin, end, out debit, out credit);
				
				string group = act.group;
				
				//balance = debit - credit
				if (group == "ASSET" || group == "EXPENSE" || group == "COS")
				{
					total += debit - credit;
				}

				//balance = credit - debit
				else if (group == "LIABILITY" || group == "INCOME" || group == "EQUITY")
				{
					total += credit - debit;
				}
			}
			
			return total;
		}

		/// <summary>
		/// An id of -1 is replaced by one derived from the parent before the duplicate-name check,
		/// so act.id can change even when false is returned. Names must be unique in
		/// globalvars.accounts, which is keyed by name; a duplicate returns false without touching
		/// the database.
		/// </summary>
		public static bool createNewAccountInParent(Account act, Account parent)
		{
			if (act.id == -1)
			{
				act.id = globalvars.getNewAccountId(parent);
			}
			
			if (globalvars.accounts.ContainsKey(act.name))
			{
				return false;
			}

			try
			{
				string query = "insert into as_accounts(ac_id,ac_parent,ac_name,ac_type,ac_group,ac_balance) " +
					"values(" + act.id + "," + act.parent + ",@name,@type,@group," + act.balance + ")";

				FbCommand x = new FbCommand(query, globalvars.connection);
				x.Parameters.AddWithValue("@name", act.name ?? "");
				x.Parameters.AddWithValue("@type", act.type ?? "");
				x.Parameters.AddWithValue("@group", act.group ?? "");
				x.ExecuteNonQuery();
			}
			catch (FbException ex)
			{
				Message.Show("Error while inserting into as_accounts\n", ex.Message);
				return false;
			}
			((App)Application.Current).accountListObserv.Add(act);
			globalvars.accounts[act.name] = act.id.ToString();

			return true;
		}

		/// <summary>
		/// A null field is matched as the empty string. On an error the ids read so far are
		/// returned, possibly none.
		/// </summary>
		public static List<int> getAccountsForBASField(string BASfield)
		{
			List<int> accts = new List<int>();
			try
			{
				string query = "select ac_id from as_accounts where ac_type!='Container' and ac_bas=@bas";
				FbCommand x = new FbCommand(query, globalvars.connection);
				x.Parameters.AddWithValue("@bas", BASfield ?? "");
				FbDataReader r = x.ExecuteReader();

				while (r.Read())
				{
					accts.Add(Convert.ToInt32(r[0]));
				}
			}
			catch (Exception ex)
			{
				Message.Show("Error while getting account list for BAS field", ex.Message);
			}

			return accts;
		}
		
	  
		/// <summary>
		/// Undoes each line's effect on its account, in both the cache and as_accounts, before
		/// deleting every as_ledger row with this tx_id. It is the mirror of insertLedgerRecord: an
		/// ASSET debit of 50 lowers the balance by 50. A line's credit is reversed only when its
		/// debit is not positive.
		/// </summary>
		public static void deleteGLedgerById(int txId)
		{
			//need to revert account balance 
			//load up the gl records and calculate back
		 	List<GLrecord> glRecords = loadLedgerById(txId);
			
			for (int i = 0; i < glRecords.Count; ++i)
			{
				string accountid;
				
				// Loaded records carry the account name, so the id comes from the name-to-id map;
				// the indexer throws if the name is absent.
				accountid = globalvars.accounts[glRecords[i].account];
					
				{
					Account act = getAccountById(Convert.ToInt32(accountid));
					decimal debit = glRecords[i].debit;
					decimal credit = glRecords[i].credit;
					string group = act.group;
					decimal balance = act.balance;
					
					//balance = debit - credit
					if (group == "ASSET" || group == "EXPENSE" || group == "COS")
					{
						if (debit > 0)
						{
							balance -= debit;
						}
						else if (credit > 0)
						{
							balance += credit;
						}
					}

					//balance = credit - debit
					else if (group == "LIABILITY" || group == "INCOME" || group == "EQUITY")
					{
						if (debit > 0)
						{
							balance += debit;
						}
						else if (credit > 0)
						{
							balance -= credit;
						}
					}
					
					setAccountBalanceById(act.id, balance);
					setAccountBalanceInFile(act.id, balance);
				}
			}
			
			try
			{
				FbCommand fbCommand;
				// Joining an open DbAccess transaction makes the delete commit or roll back
				// together with the caller's work.
				if(DbAccess.transaction == null)
				{
				fbCommand = new FbCommand("delete from as_ledger where tx_id=" + txId, globalvars.connection);
				}
				else
				{
					fbCommand = new FbCommand("delete from as_ledger where tx_id=" + txId, globalvars.connection,DbAccess.transaction);
				}
				fbCommand.ExecuteNonQuery();
			}
			catch (FbException e)
			{
				Message.Show("Error while deleting as_ledger\n", e.Message);
				return;
			}
		}

		/// <summary>
		/// Both dates are inclusive and are sent as dd.MM.yyyy literals. An account with no rows in
		/// range yields 0 for both outputs, and so does any error. Both out parameters must be set
		/// on every path, hence the assignments in else and catch.
		/// </summary>
		public static void getAccountDebitCreditInRange(int accountId, DateTime begin, DateTime end, out float debit, out float credit)
		{
			try
			{
				string query = "SELECT sum(TX_DEBIT) ,sum(TX_CREDIT) " +
				"FROM AS_ACCOUNTS A " +
				"JOIN AS_LEDGER L ON (A.AC_ID = L.AC_ID) " +
				" where (tx_credit>0 or tx_debit>0) and tx_date>='" + begin.ToString("dd.MM.yyyy") + "' "+
				"and tx_date<='"+end.ToString("dd.MM.yyyy")+"' " +
				"and A.AC_ID=" + accountId + " " +
					"GROUP BY A.AC_ID";

				FbCommand x = new FbCommand(query, globalvars.connection);

				FbDataReader r = x.ExecuteReader();

				if (r.Read())
				{
					debit = Convert.ToSingle(r[0]);
					credit = Convert.ToSingle(r[1]);
				}
				else
				{
					debit = credit = 0;
				}
			}
			catch (Exception ex)
			{
				Message.Show("Error while calculating debit credit by date range\n", ex.Message);
				debit = credit = 0;
			}
		}
		// updates details for entry with match reference
		public static void updateGledgerDetailsbyRef(string refe,string details)
		{

			try
			{
				string query = "update as_ledger set tx_details=@details " +
								"where tx_reference=@ref";

				FbCommand cmd = new FbCommand(query, globalvars.connection);
				// Attaching the open transaction keeps this update inside the caller's unit of
				// work.
				if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
				cmd.CommandText = query;
				cmd.Parameters.AddWithValue("@details", details ?? "");
				cmd.Parameters.AddWithValue("@ref", refe ?? "");
				cmd.ExecuteNonQuery();

			}
			catch (Exception ex)
			{
				Message.Show("Error while trying to update GLedger\n", ex.Message);
				return;
			}
		}
		//deletes the entries with match reference
		public static void deleteGLedgerbyRef(string refe)
		{
			//need to revert account balance 
			//load up the gl records and calculate back
			try
			{
				string query = "select tx_id from as_ledger " +
								"where tx_reference=@ref";

				FbCommand cmd = new FbCommand(query, globalvars.connection);
				if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
				cmd.CommandText = query;
				cmd.Parameters.AddWithValue("@ref", refe ?? "");

				
			// Each tx_id found is handed to deleteGLedgerById, which reverses balances and deletes
			// all lines of that transaction.
			FbDataReader r = cmd.ExecuteReader();

            while (r.Read())
			{
				int txid = Convert.ToInt32(r["tx_id"]);
                deleteGLedgerById(txid);
			}
			}
			catch (Exception ex)
			{
				Message.Show("Error while trying to delete GLedger\n", ex.Message);
				return;
			}
		}

		/// <summary>
		/// True when the date lies in any locked period, both ends inclusive; a null list means
		/// nothing is locked.
		/// </summary>
		static bool validateLockedPeriods(DateTime date)
		{
			if (globalvars.LockedPeriods != null)
			{
				foreach (LockedPeriod period in globalvars.LockedPeriods)
				{
					if (date >= period.periodStart && date <= period.periodEnd)
					{
						return true;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// A record needs at least two lines, non-zero totals, and debit and credit totals within
		/// 0.01 of each other. Debits 100.00 against credits 99.995 pass (difference 0.005), while
		/// 100.00 against 99.98 fail. A locked period only raises a notice and does not block the
		/// record.
		/// </summary>
		public static bool validateLedgerRecord(List<GLrecord> records,DateTime dt)
		{
			decimal credit = 0, debit = 0;
			if (records.Count < 2)
			{
				Message.ShowInfo("General Ledger record must include at least two items");
				return false;
			}
			
			if (validateLockedPeriods(dt))
			{
				Message.ShowInfo("Note the record is within a Locked BAS date range");
			}
			//validate debit credit
			for (int i = 0; i < records.Count; ++i)
			{
				GLrecord rec = records[i];
				debit += rec.debit;
				credit += rec.credit;
			}
			
			if (credit == 0 && debit == 0)
			{
				Message.ShowInfo("Total debit and credit must not be empty for the transaction");
				return false;
			}
			
			if (Math.Abs(credit - debit) > new decimal(0.01))
			{
				Message.ShowInfo("Transaction must be balanced, debit amount must be equel to credit");
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Validates first, then inserts one as_ledger row per line, with every row sharing the
		/// given id, date, memo, reference, source and tags, and updates each account's balance. If
		/// no transaction is open, this call opens one and commits or rolls it back itself;
		/// otherwise ending it is left to the caller. Amounts are rounded to 4 places before use.
		/// </summary>
		public static bool insertLedgerRecord(string tags, List<GLrecord> records,  DateTime dt,string id, string memo, string refernce,string src)
		{
			if (!validateLedgerRecord(records, dt))
				return false;

			// True means the caller owns the transaction, so this method must neither commit nor
			// roll it back.
			bool Istransaction = true;
			// Cached balances as they were before this call, put back when the lines are not saved.
			Dictionary<int, decimal> oldBalances = new Dictionary<int, decimal>();
			try
			{
			  if(DbAccess.transaction == null)
				{
				  Istransaction = false;
					DbAccess.transaction = globalvars.connection.BeginTransaction();
				}
				//loop trough records
				for (int i = 0; i < records.Count(); ++i)
				{
					//insert 
					int accountId = globalvars.convertAccountToId(records[i].account);
					// An unknown account name aborts the call. Rows inserted earlier are rolled
					// back only when this call owns the transaction, while cached balances are
					// always restored.
					if (accountId == -1)
					{
						if (Istransaction == false)
						{
							DbAccess.RollbackTransaction();
						}
						foreach (KeyValuePair<int, decimal> old in oldBalances) setAccountBalanceById(old.Key, old.Value);
						return false;
					}
					
					decimal debit = Math.Round(records[i].debit, 4);
					decimal credit = Math.Round(records[i].credit, 4);

					string query = ("insert into as_ledger values(@id,@src,'" + dt.ToString("dd.MM.yyyy") + "'," + accountId.ToString() + ",@memo," +
					"@ref," + debit.ToString() + "," + credit.ToString() + "," + "NULL,@tags) ");

					FbCommand command = new FbCommand(query, globalvars.connection) { Transaction = DbAccess.transaction };
					command.Parameters.AddWithValue("@id", id.ToString());
					command.Parameters.AddWithValue("@src", src ?? "");
					command.Parameters.AddWithValue("@memo", memo ?? "");
					command.Parameters.AddWithValue("@ref", refernce ?? "");
					command.Parameters.AddWithValue("@tags", tags ?? "");
					command.ExecuteNonQuery();
					//update balance
					Account act = getAccountById(accountId);
					decimal balance = act.balance;
					string group = act.group;
					// TryAdd keeps only the first balance seen, so an account hit by two lines is
					// restored to its value before the call, not an intermediate one.
					oldBalances.TryAdd(accountId, balance);

					//balance = debit - credit
					if (group == "ASSET" || group == "EXPENSE" || group == "COS")
					{
						// Example: an ASSET at 1000 with a debit of 200 becomes 1200, and a
						// LIABILITY at 500 with a credit of 50 becomes 550. When a line has both
						// amounts positive, only the debit is applied.
						if (debit > 0)
						{
							balance += debit;
						}
						else if (credit > 0)
						{
							balance -= credit;
						}
					}

					//balance = credit - debit
					else if (group == "LIABILITY" || group == "INCOME" || group == "EQUITY")
					{
						if (debit > 0)
						{
							balance -= debit;
						}
						else if (credit > 0)
						{
							balance += credit;
						}
					}
					
					setAccountBalanceById(accountId, balance);
					setAccountBalanceInFile(accountId, balance);
				}

				MainWindow win = Application.Current.MainWindow as MainWindow;
				if (win != null)
				{
					// Recomputes the balances shown in the account tree, starting from its root
					// item.
					globalvars.calcBalancesInTree((TreeViewItem)win.accountsTree.Items[0]);
				}
				
				if(Istransaction == false)
				DbAccess.EndTransaction();
				
				return true;
				
			}
			catch (FbException ex)
			{
				if(Istransaction == false)
				DbAccess.RollbackTransaction();
				foreach (KeyValuePair<int, decimal> old in oldBalances) setAccountBalanceById(old.Key, old.Value);
				Message.Show("Error while inserting to as_ledger\n", ex.Message);
				return false;
			}
		 
		}
		
		//get ACCOUNT BALANCE past current date
		
		public static decimal getAccountBalanceAtDate(int acct, DateTime dt)
		{
			// the ledger is always adjusted, so the actual balance = ledger balance - past ledger transactoions
			// so to know balance at a date, we can do actual balance + transaction - transaction
			// we check next date up because we want to ger balance at the date inclusive
			// select old transactions keep adding from last transaction to date
			// then debit - credit
			Account account = getAccountById(acct);
			string group = account.group;
			
			string query = "";
			// Example: an ASSET whose stored balance is 1000 and whose rows dated after dt total
			// debits 300 and credits 100 yields 1000 - 300 + 100 = 800 at dt.
			if (group == "ASSET" || group == "EXPENSE" || group == "COS")
			{
				query = "SELECT  A.AC_BALANCE - sum(L.TX_DEBIT) + sum(L.TX_CREDIT) " +
				"FROM  AS_ACCOUNTS A " +
				"JOIN AS_LEDGER L ON (A.AC_ID = L.AC_ID) " +
				" WHERE  TX_DATE > '" + dt.ToString("dd.MM.yyyy") + "' " +
				"and A.AC_ID=" + acct + " " +
				"group by AC_BALANCE " ;
			}
			else if (group == "LIABILITY" || group == "INCOME" || group == "EQUITY")
			{
				query = "SELECT  A.AC_BALANCE + sum(L.TX_DEBIT) - sum(L.TX_CREDIT) " +
				"FROM  AS_ACCOUNTS A " +
				"JOIN AS_LEDGER L ON (A.AC_ID = L.AC_ID) " +
				" WHERE  TX_DATE > '" + dt.ToString("dd.MM.yyyy") + "' " +
				"and A.AC_ID=" + acct + " "+
				"group by AC_BALANCE ";
			}
			else
			{
				// Accounts outside the six known groups report 0.
				return 0;
			}
			// This query is not wrapped in a try, so an FbException reaches the caller.
			FbCommand fb = new FbCommand(query, globalvars.connection);

			FbDataReader read = fb.ExecuteReader();

			// With no rows after dt the query returns no row, and the cached balance is returned
			// as is.
			if(read.Read())
			{
				return Math.Round(Convert.ToDecimal(read[0]),2);
			}
			
			return account.balance;
		}
		/// <summary>
		/// Only valid for Container accounts; any other type shows a message and returns 0. It runs
		/// the tree search and then reads the tree's SelectedItem, so the total is for whatever
		/// item the search leaves selected, and the UI selection changes as a side effect.
		/// </summary>
		public static decimal getHeaderAccountBalanceAtDate(int acct, DateTime dt)
		{
			decimal total = 0;
			Account account = getAccountById(acct);
			
			if (account.type != "Container" )
			{
				Message.Show("Called get Header function with a non header account"
								, account.name + " is a " + account.type);
				return 0;
			}
			//select account in treeview
			MainWindow.searchTreeForAccount(((MainWindow)Application.Current.MainWindow).accountsTree.Items[0] as TreeViewItem, account.id);
			total = getChildAccountsFromTree(((MainWindow)Application.Current.MainWindow).accountsTree.SelectedItem as TreeViewItem , dt);
			return total;
		}
		
		/// <summary>
		/// Leaves return their dated balance, while Containers sum their children recursively. A
		/// Container with no children gives 0.
		/// </summary>
		static decimal getChildAccountsFromTree(TreeViewItem item,DateTime dt)
		{
			Account account = (Account)item.Tag;
			
			if (account.type != "Container")
			{
				return getAccountBalanceAtDate(account.id, dt);
			}

			decimal total = 0;
			for (int i = 0; i < item.Items.Count; ++i)
			{
				total += getChildAccountsFromTree(item.Items[i] as TreeViewItem, dt);
			}
			return total;
		}

		/// <summary>
		/// Applies the BAS field to the item itself and every descendant, Containers included.
		/// </summary>
		public static void setBASfieldInDescendentaAccounts(TreeViewItem item, string basField)
		{
			Account account = (Account)item.Tag;

			List<int> t = getListChildrenIds(item, new List<int>());

			foreach (int a in t)
			{
				setBASfieldInAccount(a, basField);
			}
		}
		
		/// <summary>
		/// Writes ac_bas to the database first, then updates the first cached account with this id
		/// by assigning it back into the list at the same index. A database error skips the cache
		/// update.
		/// </summary>
		static void setBASfieldInAccount(int actId, string basField)
		{
			try
			{
				FbCommand command = new FbCommand("update as_accounts set ac_bas=@bas where ac_id=" + actId, globalvars.connection);
				command.Parameters.AddWithValue("@bas", basField ?? "");
				command.ExecuteNonQuery();

				for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; ++i)
				{
					Account account = ((App)Application.Current).accountListObserv.ElementAt(i);
					if (((App)Application.Current).accountListObserv.ElementAt(i).id == actId)
					{
						account._BASfield = basField;
						((App)Application.Current).accountListObserv[i] = account;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Message.Show("Error while updating account BAS field", ex.Message);
			}
		}

		/// <summary>
		/// Collects ids in pre-order (node before children) into the list passed in, which is also
		/// the list returned.
		/// </summary>
		static List<int> getListChildrenIds(TreeViewItem item, List<int> childrens)
		{
			Account account = (Account)item.Tag;

			childrens.Add(account.id);

			for (int i = 0; i < item.Items.Count; ++i)
			{
				childrens = getListChildrenIds(item.Items[i] as TreeViewItem, childrens);
			}
			return childrens;
		}
		//gets last ledger ID in db
		public static int getTransactionId()
		{
			// Returns the next tx_id to use: the current maximum plus one, but never below
			// minLedger. With minLedger 1000, a maximum of 57 gives Math.Max(58, 1000) = 1000, and
			// a maximum of 1200 gives 1201. An empty table returns NULL, and that case and errors
			// both yield minLedger + 1.
			int max = globalvars.minLedger;
			try
			{
				FbCommand x = new FbCommand("select max(tx_id) as tx_id from as_ledger", globalvars.connection);

				if (DbAccess.transaction != null) x.Transaction = DbAccess.transaction;

				FbDataReader r = x.ExecuteReader();
				if (r.HasRows)
				{
					r.Read();

					if (r["tx_id"].GetType() != typeof(DBNull))
					{
						max = Convert.ToInt32(r["tx_id"]);
					}
					else max = globalvars.minLedger;
				}
			}
			catch (FbException ex)
			{
				Message.Show("Error while selecting max as_ledger\n", ex.Message);
			}
			
			return Math.Max(max + 1, globalvars.minLedger);
		}

		/// <summary>
		/// Persists a balance to ac_balance, inside the open transaction if there is one. Errors
		/// are reported, not thrown, so the cache and the table can then differ.
		/// </summary>
		public static void setAccountBalanceInFile(int id, decimal balance)
		{
			try
			{
				FbCommand fbCommand2;
				if(DbAccess.transaction != null)
				{
					fbCommand2 = new FbCommand("", globalvars.connection, DbAccess.transaction);
					
				}
				else
				{
					fbCommand2 = new FbCommand("", globalvars.connection);
					
				}
				// The statement text goes through globalvars.quote before it is run.
				fbCommand2.CommandText = globalvars.quote("update as_accounts set ac_balance=" + balance.ToString() + " where ac_id=" + id.ToString());
				fbCommand2.ExecuteNonQuery();
			}
			catch (FbException e)
			{
				Message.Show("Error while updating account balance in as_accounts\n", e.Message);
			}
		}

		/// <summary>
		/// Updates the first cached account with this id and writes it back at the same index. It
		/// throws when no account matches.
		/// </summary>
		public static void setAccountBalanceById(int id, decimal balance)
		{
			for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; ++i)
			{
				Account account = ((App)Application.Current).accountListObserv.ElementAt(i);

				if (((App)Application.Current).accountListObserv.ElementAt(i).id == id)
				{
					account.balance = balance;
					((App)Application.Current).accountListObserv[i] = account;
					return;
				}
			}

			throw new Exception("Couldn't find account:" + id + " while trying to set balance");
		}

		/// <summary>
		/// Linear scan of the cached list; it throws rather than returning null when the id is
		/// absent.
		/// </summary>
		public static Account getAccountById(int id)
		{
			for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; ++i)
			{
				if (((App)Application.Current).accountListObserv.ElementAt(i).id == id)
				{
					return ((App)Application.Current).accountListObserv.ElementAt(i);
				}
			}

			throw new Exception("Couldn't find account:" + id + " while trying to get account");
		}
		//Load ledger from database into a list
		public static List<GLrecord> loadLedgerById(int id)
		{
			// Joins as_accounts so each record carries the account name, which deleteGLedgerById
			// maps back to an id. NULL amounts become 0, every record takes the id parameter, and
			// no rows or an FbException give an empty or partial list.
			List<GLrecord> records = new List<GLrecord>();

			try
			{
				string query = "select tx_source,tx_id,tx_date,a.ac_id,ac_name,tx_details,tx_reference, tx_debit,tx_credit,tx_taxcode,tx_tags from as_ledger l, as_accounts a where l.ac_id=a.ac_id and tx_id=" + id;
				
				FbCommand command = new FbCommand(query, globalvars.connection);
				if (DbAccess.transaction != null)
				{
					command.Transaction = DbAccess.transaction;
				}
				
				FbDataReader reader = command.ExecuteReader();

				while (reader.Read())
				{
					decimal debit = 0;
					decimal credit = 0;
					string source = reader["tx_source"].ToString();
					DateTime date = Convert.ToDateTime(reader["tx_date"]);
					int accountid = Convert.ToInt32(reader["ac_id"]);
					string account = reader["ac_name"].ToString();
					string details = reader["tx_details"].ToString();
					string reference = reader["tx_reference"].ToString();
					
					if (reader["tx_debit"].GetType() != typeof(DBNull))
					{
						debit = Convert.ToDecimal(reader["tx_debit"]);
					}

					if (reader["tx_credit"].GetType() != typeof(DBNull))
					{
						credit = Convert.ToDecimal(reader["tx_credit"]);
					}

					string tags = reader["tx_tags"].ToString();
					
					GLrecord record = new GLrecord { id = id, date = date, account = account,source=source,
					details = details, reference = reference, debit = debit, credit = credit,  tags = tags };
					
					records.Add(record);
				}
				return records;
			}
			catch (FbException ex)
			{
				Message.Show("Error while loading general ledger record\n", ex.Message);
				return records;
			}
		}

		/// <summary>
		/// Reads the cached balance, not ac_balance in the database. It throws when the id is
		/// absent.
		/// </summary>
		public static decimal getAccountBalanceById(int id)
		{
			for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; ++i)
			{
				Account account = ((App)Application.Current).accountListObserv.ElementAt(i);
				if (account.id == id)
				{
					return account.balance;
				}
			}

			throw new Exception("Couldn't find account:" + id + " while trying to retrieve balance");
		}
	}
}
