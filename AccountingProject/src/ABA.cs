/*
 * Builds a fixed-width ABA payment file as one string of CRLF-terminated lines: a header line, one
 * detail line per payment, then a closing totals line. ABACreator holds the state: setHeader must
 * run first, addRecord then queues ABAdetail objects, and generateABA joins their text and sums
 * their amounts into an ABAtotals line. Each record class formats all its fields once in its
 * constructor by padding or cutting strings to fixed widths, and its get method only concatenates
 * them in declaration order. With inputs inside their widths, the detail and totals fields add up
 * to 120 characters, and the header's to 117 plus the length of the institution text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AccountingProject
{
	class ABACreator
	{
		/// <summary>
		/// Set by setHeader; addRecord and generateABA throw while it is still false.
		/// </summary>
		bool started = false;

		ABAheader header;
		List<ABAdetail> records = new List<ABAdetail>();

		// call this function FIRST when creating an ABA file
		public void setHeader(string institution, string username,int APCAnumber,string ABAdescription,DateTime processDate)
		{
			// A second call replaces the header and keeps every record already added.
			header = new ABAheader(institution, username, APCAnumber, ABAdescription, processDate);
			started = true;
		}

		// call this function SECOND and MULTIPLE times to add all required records
		public void addRecord(string payBSB, string payAccountNumber, int payAmountCents , string payAccountTitle, string payReference, string yourBSB, string yourAccountNumber, string yourName)
		{
			if(!started)throw new Exception("addRecord, must call setHeader before adding records to ABA file");
			records.Add(new ABAdetail(payBSB,payAccountNumber,payAmountCents,payAccountTitle,payReference,yourBSB,yourAccountNumber,yourName));
		}

		public string generateABA()
		{
			if(!started)throw new Exception ("GenerateABA, must call setHeader before generating ABA file");
			if(records.Count==0)throw new Exception("Must include at least one record to generate file");

			// The header line comes first, then the detail lines in the order addRecord queued
			// them.
			string output = header.getHeader();

			int totalCents = 0;

			for(int i=0 ; i<records.Count() ; i++)
			{
				output+= records[i].getDetails();
				// Reads the zero-padded amount text back as a number, e.g. "0000012345" becomes
				// 12345 cents.
				totalCents += Convert.ToInt32(records[i]._6amount);
			}

			// Net and credit totals both get the detail sum and the debit total is 0; the count
			// covers detail lines only, not the header or totals line.
			ABAtotals totals = new ABAtotals(totalCents,totalCents,0,records.Count);
			output+= totals.getTotals();

			return output;

		}

	}

	class ABAheader
	{
		string _1recordType=""; // lenght 1, part of specification, same in every instance of this type.
		string _2blank="";
		string _3reelSequence = "";		// lenght 2, part of specification, same in every instance of this type.
		string _4financialInstitution = "";
		string _5blank="";
		string _6userName = ""; //26 producers financial institution asigned name
		string _7userNumber = ""; // 6, producers APCA allocated number
		string _8description = ""; // 12, description of files function
		string _9processDate = ""; // 6, PROCESSING ---->>
		string _10blank="";

		public ABAheader(string institution, string username,int usernumber,string desc,DateTime processDate)
		{
			_1recordType = "0";
			// Padding an empty string yields that many spaces, here 17.
			_2blank = _2blank.PadLeft(17, ' ');
			_3reelSequence = "01";
			// Inserted as given, with no padding or cutting, so its length sets the header width.
			_4financialInstitution = institution;
			_5blank = _5blank.PadLeft(7, ' ');
			// Padding and then cutting makes the name exactly 26 characters; a longer name is cut.
			_6userName = username.PadRight(26, ' ').Substring(0, 26);
			// Zero-padded to at least 6 digits, e.g. 1234 becomes 001234; larger numbers are not
			// cut.
			_7userNumber =usernumber.ToString().PadLeft(6, '0');
			// Padded to 12 but not cut, so a longer description widens the line.
			_8description = desc.PadRight(12, ' ');
			// Written as DDMMYY, so day 5 and month 3 of a year ending in 07 give 050307.
			_9processDate = processDate.Day.ToString().PadLeft(2, '0') + 
				processDate.Month.ToString().PadLeft(2, '0') + (processDate.Year % 100).ToString().PadLeft(2, '0');
			_10blank = _10blank.PadLeft(40, ' ');
		}

		public string getHeader()
		{
			string output = "";
			output+= _1recordType + _2blank + _3reelSequence + _4financialInstitution + _5blank + _6userName + _7userNumber
				+ _8description + _9processDate + _10blank;

			output += "\r\n";
			return output;
		}
	}

	class ABAdetail
	{
		string _1recordType="";//length 1, always 1 in a detail record
		string _2bsbNumber="";// length 7
		string _3accountNumber=""; // 9, max 18, padded with blanks on the left
		string _4indicator = "";//PROCESSING----->
		string _5transactionCode = "";
		/// <summary>
		/// Public so generateABA can sum the amounts from the formatted text.
		/// </summary>
		public string _6amount = "";
		string _7accountTitle = "";
		string _8lodgeReference = "";
		string _9bsbTrace = "";
		string _10accountTrace = "";
		string _11remitterName = "";
		string _12taxWitheld = "";

		public ABAdetail
			(string bsb, string account, int amount, string accTitle, string reference, string bsbTrace, string accTrace, string remitter)
		{
			// The length test runs first, so indexing position 3 never goes out of range; only the
			// length and the dash at position 3 are checked, so "123-456" passes.
			if (bsb.Length != 7 || bsbTrace.Length != 7 || bsb.ToCharArray()[3] != '-' || bsbTrace.ToCharArray()[3] != '-')
				throw new Exception("BSB must be exactly 7 digits long (XXX-XXX)");
			_1recordType = "1";
			_2bsbNumber = bsb;
			// Right-aligned in 9 characters, e.g. "1234567" gets two leading spaces; a longer
			// number is kept whole.
			_3accountNumber = account.PadLeft(9,' ');
			_4indicator = " ";
			_5transactionCode = "53";
			// Cents as at least 10 zero-padded digits, e.g. 12345 becomes 0000012345.
			_6amount =amount.ToString().PadLeft(10,'0');
			_7accountTitle = accTitle.PadRight(32, ' ').Substring(0, 32);
			_8lodgeReference = reference.PadRight(18, ' ').Substring(0, 18);
			_9bsbTrace = bsbTrace;
			_10accountTrace = accTrace.PadLeft(9, ' ');
			_11remitterName = remitter.PadRight(16, ' ').Substring(0, 16);
			// Padding the empty field with '0' gives eight zeros.
			_12taxWitheld = _12taxWitheld.PadLeft(8, '0');
		}

		public string getDetails()
		{
			string output = "";
			output +=  _1recordType + _2bsbNumber + _3accountNumber + _4indicator + _5transactionCode + _6amount + _7accountTitle + _8lodgeReference 
				+ _9bsbTrace + _10accountTrace + _11remitterName + _12taxWitheld;
			output += "\r\n";
			return output;
		}
	}

	class ABAtotals
	{
		string _1recordType = "";//length 1, always 7 in a totals record
		string _2bsbFiller = "";//length 7, always 999 - 999 in a totals record
		string _3blank = ""; // 12
		string _4netTotal = ""; // 10
		string _5creditTotal = ""; //10
		string _6debitTotal = "";// 10
		string _7blank = ""; // length 24
		string _8recordCount = ""; //6
		string _9blank = ""; //length 40

		public ABAtotals(int netTotal, int creditTotal, int debitTotal, int records)
		{
			_1recordType = "7";
			// Fixed filler text in place of a BSB.
			_2bsbFiller = "999-999";
			_3blank = _3blank.PadLeft(12, ' ');
			_4netTotal = netTotal.ToString().PadLeft(10, '0');
			_5creditTotal = creditTotal.ToString().PadLeft(10, '0');
			_6debitTotal = debitTotal.ToString().PadLeft(10, '0');
			_7blank = _7blank.PadLeft(24, ' ');
			_8recordCount = records.ToString().PadLeft(6, '0');
			_9blank = _9blank.PadLeft(40, ' ');
		}

		public string getTotals()
		{
			string output = "";
			output += _1recordType + _2bsbFiller + _3blank + _4netTotal + _5creditTotal + _6debitTotal + _7blank + _8recordCount 
				+ _9blank;
			output += "\r\n";
			return output;
		}
	}

}
