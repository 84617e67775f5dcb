using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;

namespace AccountingProject.Integrations
{
	/// <summary>
	/// Exports accounts and the general ledger to comma-separated files, and parses IIF files into
	/// a DataSet that ImportData then turns into application records.
	/// </summary>
	class QBHandler
	{
		private DataSet iifSet;

		/// <summary>
		/// export current nominal accounts to QB txt files
		/// </summary>
		public void GenerateAccountsFile(string filename)
		{
			using (StreamWriter file = new StreamWriter(filename))
			{
				// One line per account as "id,name"; accounts whose type is exactly "CONTAINER"
				// are left out, and the comparison is case-sensitive.
				foreach (Account account in ((App)App.Current).accountListObserv)
				{
					//container accounts are of no use to QB
					if (account.type != "CONTAINER")
						file.WriteLine(account.id.ToString() + "," + csvField(account.name)); ;
				}
			}
		}

		/// <summary>
		/// export general ledger to QB .txt format
		/// </summary>
		public void GenerateJournalFile(string filename, DateTime from, DateTime to)
		{
			// The ledger range is passed as dd.MM.yyyy strings, while the file itself uses
			// dd/MM/yyyy.
			List<GLrecord> GLEntries = DbAccess.LoadGeneralLedger(from.ToString("dd.MM.yyyy"), to.ToString("dd.MM.yyyy"), LedgerType.All); ;

			using (StreamWriter file = new StreamWriter(filename))
			{
				file.WriteLine("A"); //A is simply the header, or qb header
				string line;
				foreach (GLrecord l in GLEntries)
				{
					// Each line has fixed columns: "J", date, 0, transaction id, account, signed
					// amount, details, then three fixed trailing fields.
					line = "J," + l.date.ToString("dd/MM/yyyy") + ",0," + l.id + "," + csvField(Convert.ToString(l.account)) + ",";
					// Credits are written positive and debits negative; a line with neither credit
					// nor debit above zero gets an empty amount field.
					if (l.credit > 0)
						line += l.credit;
					else if (l.debit > 0)
						line += "-" + l.debit;
					line += "," + csvField(Convert.ToString(l.details)) + ",0,0.00,0";
					file.WriteLine(line);
				}
				file.WriteLine("X"); //print X to show end transaction
			}
		}

		/// <summary>
		/// Quotes a comma-separated field when it holds a comma, quote or line break
		/// </summary>
		private static string csvField(string value)
		{
			if (value == null)
				return string.Empty;
			if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) == -1)
				return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// parse iif file to DataSet
		/// </summary>
		public DataSet ParseIIF(string file)
		{
			// The parsed set is kept in a field because ImportData works on the result of the last
			// ParseIIF call.
			iifSet = new DataSet();
			string s;
			using (StreamReader _reader = new StreamReader(file))
				s = _reader.ReadToEnd();
			// Splitting only on '\n' leaves a trailing '\r' on each line; createDataRowParams
			// strips it from the last value.
			string[] lines = s.Split('\n');
			// Tables must exist before rows are filled, because fillSet checks each record's first
			// field against the table names.
			createTables(lines, iifSet);
			fillSet(lines, iifSet);
			return iifSet;
		}

		/// <summary>
		/// Goes over the accounts sheet and creates new accounts
		/// </summary>
		/// <param name="accounts">Data Table of accounts from QuickBooks</param>
		private void ImportAccounts(DataTable accounts)
		{
			Dictionary<string, Account> roots = new Dictionary<string, Account>();

			//each account can be an (main) account, detail account, container or other

			//we need to create the root folders if they dont exist then, for each qb account create an account
			//according to type - rename the account with a prefix too (for ease of management)
			//for the id, the id will be by the QB record, for the main accounts the id exists in the gl table - get from there

			//QB	Internal
			//Assets	Asset 2
			//Cost Of Sales	Cost of Sales 5
			//Equity	Equity 3
			//Expenses	Expense 6
			//Income	Revenue 4
			//Liabilities	Liabilities 1
			string[] accountroots = { "Assets", "Cost Of Sales", "Equity", "Expenses", "Income", "Liabilities" };

			// A "QB: " container is made under each internal root account found by name; when the
			// container already exists it is reused, and when the root is missing that group gets
			// no container.
			foreach (string root in accountroots)
			{
				//create a root container under the main account
				Account a = new Account();
				a.name = "QB: " + root;
				if (globalvars.accounts.ContainsKey(a.name)) //was imported before
				{
					a = GLedger.getAccountById(Convert.ToInt32(globalvars.accounts[a.name]));
					// Containers are keyed by group, so imported accounts find their parent
					// through the group set in the switch below.
					roots[a.group] = a;
				} else if (globalvars.accounts.ContainsKey(root))	//first import
				{
					a.parent = Convert.ToInt32(globalvars.accounts[root]);
					Account parent = GLedger.getAccountById(a.parent);
					a.group = parent.group;
					a.type = "Container";
					a.id = globalvars.getNewAccountId(parent);
					//register in nomvars DB and incremement account counter
					GLedger.createNewAccountInParent(a, parent);
					//register in local hash for redundancy, not really necessary but saves roundtrips to DB
					roots[a.group] = a;
				}
			}

			//now load the accounts into our structure
			foreach (DataRow account in accounts.Rows)
			{
				Account newAccount = new Account();
				newAccount.name = Convert.ToString(account["NAME"]);
				string accType = Convert.ToString(account["ACCNTTYPE"]);
				// "Detail" is the default type; bank and credit card accounts are the only ones
				// that become "Cheque".
				newAccount.type = "Detail";
				switch (accType)
				{
					case "BANK":
					case "CCARD":
						newAccount.type = "Cheque";
						newAccount.group = "ASSET";
						break;
					case "COGS":
						newAccount.group = "COS";
						break;
					case "EQUITY":
						newAccount.group = "EQUITY";
						break;
					case "EXEXP":
					case "EXP":
						newAccount.group = "EXPENSE";
						break;
					case "EXINC":
					case "INC":
						newAccount.group = "INCOME";
						break;
					case "AR":
					case "FIXASSET":
					case "OASSET":
					case "OCASSET":
						newAccount.group = "ASSET";
						break;
					case "OCLIAB":
					case "LTLIAB":
					case "AP":
						newAccount.group = "LIABILITY";
						break;
					// Unknown account types get an empty group, which never matches a container
					// key, so such accounts are not created.
					default:
						newAccount.group = string.Empty;
						break;
				}
				if (roots.ContainsKey(newAccount.group))
				{
					newAccount.parent = roots[newAccount.group].id;
					newAccount.id = globalvars.getNewAccountId(roots[newAccount.group]);
					GLedger.createNewAccountInParent(newAccount, roots[newAccount.group]);
				}
			}
		}

		/// <summary>
		/// Import payment methods
		/// </summary>
		/// <param name="payMethod"></param>
		private void ImportPayMethod(DataTable paymethod)
		{
			foreach (DataRow method in paymethod.Rows)
			{
				PayMethod p = new PayMethod();
				try
				{
					// A failure for one row is swallowed so the remaining payment methods still
					// import.
					p.id = globalvars.getNewPayMethod();
					p.desc = Convert.ToString(method["NAME"]);
					((MainWindow)App.Current.MainWindow).createnewPayMethodItem(p);
				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Import terms
		/// </summary>
		/// <param name="payMethod"></param>
		private void ImportTerms(DataTable terms)
		{
			foreach (DataRow term in terms.Rows)
			{
				Term p = new Term();
				try
				{
					p.id = globalvars.getNewTermId();
					p.desc = Convert.ToString(term["NAME"]);
					((MainWindow)App.Current.MainWindow).createnewTermItem(p);
				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Import Inventory Items
		/// </summary>
		/// <param name="costs"></param>
		private void ImportItems(DataTable items)
		{
			foreach (DataRow item in items.Rows)
			{
				ItemClass newitem = new ItemClass();
				try
				{
					newitem.id = globalvars.getNewItemId();
				}
				catch (Exception)
				{
				}
				// Only "STOCK" items are tracked with a quantity; a quantity that fails to convert
				// leaves stock at its default.
				string type = Convert.ToString(item["INVITEMTYPE"]);
				if (type == "STOCK")
				{
					newitem.tracking = true;
					try
					{
						newitem.stock = Convert.ToInt32(item["QNTY"]);
					}
					catch (Exception)
					{

					}
				}
				// The cast assumes string columns, which createTable always creates; an empty cost
				// or price leaves buying or selling off.
				if (!string.IsNullOrEmpty((string)item["COST"]))
				{
					newitem.buying = true;
					newitem.buyprice = Convert.ToDecimal(item["COST"]);
				}
				if (!string.IsNullOrEmpty((string)item["PRICE"]))
				{
					newitem.selling = true;
					try
					{
						newitem.sellprice = Convert.ToDecimal(item["PRICE"]);
					}
					catch (Exception)
					{
					}
				}
				newitem.code = Convert.ToString(item["REFNUM"]);
				newitem.name = Convert.ToString(item["NAME"]);
				newitem.taxcode = Convert.ToString(item["TAXCODE"]);
				globalvars.createNewItem(newitem); // create qb item
			}
		}

		/// <summary>
		/// Import customer, supplier or employee cards
		/// </summary>
		/// <param name="vendor"></param>
		private void ImportCards(DataTable vendor, CardType type)
		{
			foreach (DataRow customer in vendor.Rows)
			{
				Cards newcard = new Cards();
				try
				{
					newcard.id = globalvars.getNewCardId();
				}
				catch (Exception) { }
				newcard.cardType = type.ToString();
				newcard.altphone = Convert.ToString(customer["PHONE2"]);
				newcard.phone = Convert.ToString(customer["PHONE1"]);
				newcard.email = Convert.ToString(customer["EMAIL"]);
				newcard.name = Convert.ToString(customer["NAME"]);
				newcard.Notes = Convert.ToString(customer["NOTEPAD"]);
				newcard.locations = new System.ComponentModel.BindingList<Location>();
				// Contact fields are read only for non-employee tables, because only those tables
				// are expected to have CONT1 and CONT2.
				if (type != CardType.Employee)
				{
					newcard.altcontact = Convert.ToString(customer["CONT2"]);
					newcard.contact = Convert.ToString(customer["CONT1"]);
				}
				newcard.fax = Convert.ToString(customer["FAXNUM"]);
				// Customers get a billing and a shipping address, other-name cards only a billing
				// address, and suppliers and employees a single address from their own column
				// names.
				if (type == CardType.Customer || type == CardType.Personal)
				{
					//billing address
					Location l1 = new Location();
					l1.cardId = newcard.id;
					l1.name = "Billing";
					l1.address = Convert.ToString(customer["BADDR1"]) + " " + Convert.ToString(customer["BADDR2"]);
					l1.city = Convert.ToString(customer["BADDR3"]);
					l1.state = Convert.ToString(customer["BADDR4"]);
					l1.postcode = Convert.ToString(customer["BADDR5"]);
					newcard.locations.Add(l1);
					//shipping address
					if (type == CardType.Customer)
					{
						Location l2 = new Location();
						l2.cardId = newcard.id;
						l2.name = "Shipping";
						l2.address = Convert.ToString(customer["SADDR1"]) + " " + Convert.ToString(customer["SADDR2"]);
						l2.city = Convert.ToString(customer["SADDR3"]);
						l2.state = Convert.ToString(customer["SADDR4"]);
						l2.postcode = Convert.ToString(customer["SADDR5"]);
						newcard.locations.Add(l2);
					}
				}
				else if (type == CardType.Supplier)
				{
					//supplier address only
					Location l1 = new Location();
					l1.cardId = newcard.id;
					l1.name = "Vendor";
					l1.address = Convert.ToString(customer["ADDR1"]) + " " + Convert.ToString(customer["ADDR2"]);
					l1.city = Convert.ToString(customer["ADDR3"]);
					l1.state = Convert.ToString(customer["ADDR4"]);
					l1.postcode = Convert.ToString(customer["ADDR5"]);
					newcard.locations.Add(l1);
				}
				else if (type == CardType.Employee)
				{
					//employee address only
					Location l1 = new Location();
					l1.cardId = newcard.id;
					l1.name = "Home";
					l1.address = Convert.ToString(customer["ADDR1"]) + " " + Convert.ToString(customer["ADDR2"]);
					l1.city = Convert.ToString(customer["CITY"]);
					l1.state = Convert.ToString(customer["STATE"]);
					l1.postcode = Convert.ToString(customer["POST"]);
					newcard.locations.Add(l1);
				}
				((MainWindow)App.Current.MainWindow).createnewCardItem(newcard);
			}
		}

		/// <summary>
		/// import everything in the IIFset
		/// </summary>
		public void ImportData()
		{
			// Does nothing until ParseIIF has run.
			if (iifSet == null)
				return;
			foreach (DataTable set in iifSet.Tables) //go over each table and get list of associated objects
			{
				switch (set.TableName)
				{
					case "INVITEM":
						ImportItems(set);
						break;
					case "PAYMETH":
						ImportPayMethod(set);
						break;
					case "TERMS":
						ImportTerms(set);
						break;
					case "ACCNT":
						ImportAccounts(set);
						break;
					case "CUST":
						ImportCards(set, CardType.Customer);
						break;
					case "VEND":
						ImportCards(set, CardType.Supplier);
						break;
					case "EMP":
						ImportCards(set, CardType.Employee);
						break;
					case "OTHERNAME":
						ImportCards(set, CardType.Personal);
						break;
				}
			}
		}

		#region internal methods for parsing IIF to dataSet

		/// <summary>
		/// Fill the dataSet with our records from the read lines of QB
		/// </summary>
		private void fillSet(string[] lines, DataSet set)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				// Header lines, blank lines and lines containing ";__IMPORTED__" are skipped.
				if (!isTableHeader(lines[i]) && lines[i] != "" && lines[i] != "\r" && lines[i] != "\n\r" && lines[i] != "\n" && lines[i].IndexOf(";__IMPORTED__") == -1) //not empty line nor table header nor comments
				{
					StringBuilder tempLine = new StringBuilder(lines[i]); //Should use a StringBuilder, we recieved a big file
					// A record with fewer fields than its table's columns is assumed to continue
					// on the next line, so lines are joined until enough fields are present.
					while (!isFullLine(tempLine.ToString(), set))
					{
						i++;
						tempLine.Append(lines[i]);
					}
					parseRecord(tempLine.ToString(), set);
				}
			}
		}

		/// <summary>
		/// Parses the given line and adds it to the given table
		/// </summary>
		private void parseRecord(string line, DataSet set)
		{
			string[] raw = line.Split('\t');
			string tableName = raw[0];
			// The first field names the table; records for unknown tables are dropped, and a bad
			// row shows a message instead of stopping the parse.
			string[] paramArr = createDataRowParams(line, raw);
			try
			{
				if (set.Tables.Contains(tableName))
					set.Tables[tableName].Rows.Add((object[])paramArr);
			}
			catch (Exception ex)
			{
				Message.Show(ex.Message, "");
			}
		}

		/// <summary>
		/// validates if the record is a full complete row in the DataTable
		/// </summary>
		private bool isFullLine(string line, DataSet set)
		{
			string[] raw = line.Split('\t');
			// Throws for a record whose first field is not a known table, which aborts the whole
			// parse.
			if (raw.Length > 0 && set.Tables.Contains(raw[0]))
			{
				if (raw.Length < set.Tables[raw[0]].Columns.Count) //data is not complete
					return false;
				//records should never exceed DataTable record count
				return true; //data is valid (compatible and complete)
			}
			else
				throw new Exception("Empty table name or table does not exist in set while checking line content");
		}

		/// <summary>
		/// Initialize the tables accordingly with the beginning lines of the file
		/// </summary>
		/// <param name="lines"></param>
		private void createTables(string[] lines, DataSet set)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				if (isTableHeader(lines[i]))
				{
					DataTable newTable = createTable(lines[i]);
					if (!set.Tables.Contains(newTable.TableName))
						set.Tables.Add(newTable);
				}
			}
		}

		private bool isTableHeader(string tab)
		{
			if (tab.StartsWith("!"))
				return true;
			return false;
		}

		private bool isNewLine(string p)
		{
			if (p.StartsWith("!"))
				return true;
			if (iifSet.Tables[p.Split('\t')[0]] != null)
				return true;
			return false;
		}

		/// <summary>
		/// Creates a table from a header line, one string column per header field
		/// </summary>
		private DataTable createTable(string line)
		{
			string[] headers = line.Split('\t');
			// Header lines start with "!" followed by the table name, e.g.
			// "!ACCNT\tNAME\tACCNTTYPE" gives table ACCNT with columns NAME and ACCNTTYPE.
			headers[0] = headers[0].Substring(1);
			DataTable table = new DataTable(headers[0]);
			headers[0] = null;
			foreach (string header in headers)
			{
				if (header != null && header != "")
				{
					DataColumn column = new DataColumn(header, typeof(string));
					try
					{
						table.Columns.Add(column);
					}
					catch (DuplicateNameException)
					{
						// A repeated header gets a suffix with the current column count, so the
						// column count still matches the record's fields.
						column = new DataColumn(header + "_duplicateCol" + table.Columns.Count.ToString());
						table.Columns.Add(column);
					}
				}
			}
			return table;
		}

		private string getTableName(string line)
		{
			string[] raw = line.Split('\t');
			if (raw[0].StartsWith("!"))
				raw[0] = raw[0].Substring(1);
			return raw[0];
		}

		/// <summary>
		/// Takes the record values (without the table name) and strips the trailing line break
		/// </summary>
		private string[] createDataRowParams(string line, string[] raw)
		{
			string[] values = new string[raw.Length - 1];
			if (values.Length == 0)
				return values;
			Array.Copy(raw, 1, values, 0, values.Length);
			int last = values.Length - 1;
			// The "\n\r" branch is never reached, since a value ending in "\n\r" also ends in "\r"
			// only after the first test has already failed.
			if (values[last].EndsWith("\n"))
				values[last] = values[last].Substring(0, values[last].LastIndexOf('\n'));
			else if (values[last].EndsWith("\n\r"))
				values[last] = values[last].Substring(0, values[last].LastIndexOf("\n\r"));
			else if (values[last].EndsWith("\r"))
				values[last] = values[last].Substring(0, values[last].LastIndexOf('\r'));
			return values;
		}

		#endregion internal methods for parsing IIF to dataSet
	}
}
