using System;
using System.Collections.Generic;
using System.Linq;

using mshtml;
using SHDocVw;

using QifApi.Transactions;
using System.Threading;

namespace AccountingProject {
    /// <summary>
    /// St George implementation of BankConnector. Signing in takes the customer access number,
    /// the security number and the password; the bank stays in the window it was started in.
    /// </summary>
    class STGConnector : BankConnector {
        private string _securityNumber;

        public STGConnector(string loginUrl, string CRN, string securityNumber, string password, bool visible = false)
            : base(loginUrl, CRN, password, visible) {
            _securityNumber = securityNumber;
        }

        public override ResponsePair Login() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            var user = _doc.getElementById("accessNumber") as HTMLInputElement;
            if (user == null) return new ResponsePair(false, "Can't find user field: accessNumber");

            var number = _doc.getElementById("securityNumber") as HTMLInputElement;
            if (number == null) return new ResponsePair(false, "Can't find security number field: securityNumber");

            var pass = _doc.getElementById("internetPassword") as HTMLInputElement;
            if (pass == null) return new ResponsePair(false, "Can't find password field: internetPassword");

            var logonButton = _doc.getElementsByName("logonButton").item() as HTMLInputElement;
            if (logonButton == null) return new ResponsePair(false, "Can't find logon button: logonButton");

            user.value = _crn;
            number.value = _securityNumber;
            pass.value = _password;
            Thread.Sleep(500);
            logonButton.click();
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        public override ResponsePair Logout() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");
            var res = NavigateLink("Log Out");
            Thread.Sleep(1000);
            return res;
        }

        public override ResponsePair GetLoggedPage() {
            return FindLoggedPage("stgeorge");
        }

        /// <summary>
        /// The accounts page lists each account as a link in a cell of class "accountName".
        /// </summary>
        public List<string> ListAccounts() {
            return ListCellLinks("accountName");
        }

        /// <summary>
        /// Transaction rows have 4 cells: date, description, debit and credit.
        /// </summary>
        public override List<BasicTransaction> GetTransactionsFromPage(string account) {
            return ReadDebitCreditRows(account, 4);
        }

        public override ResponsePair GetAccountTransactions(string account, List<BasicTransaction> tx) {
            //1. open the account from the accounts page
            ResponsePair rp = NavigateLink(account);
            if (!rp.result) return rp;
            WaitForPage();

            //2. read every page of transactions
            while (true) {
                tx.AddRange(GetTransactionsFromPage(account));
                if (!ClickSpanLink("Next >").result) break;
                WaitForPage();
            }
            return new ResponsePair(true);
        }
    }
}
