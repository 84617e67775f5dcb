using System;
using System.Collections.Generic;
using System.Linq;

using mshtml;
using SHDocVw;

using QifApi.Transactions;
using System.Threading;

namespace AccountingProject {
    /// <summary>
    /// National Australia Bank implementation of BankConnector. The browser starts on the home
    /// page, goes to the internet banking login page, and the signed-in pages are found by the
    /// address marker passed to GetLoggedPage.
    /// </summary>
    class NABConnector : BankConnector {
        public NABConnector(string loginUrl, string CRN, string password, bool visible = false)
            : base(loginUrl, CRN, password, visible) {
        }

        /// <summary>
        /// Follows the "Login" link of the home page to the internet banking login form.
        /// </summary>
        public ResponsePair NavigateLogin() {
            ResponsePair rp = NavigateLink("Login");
            if (!rp.result) return rp;
            WaitForPage();
            return new ResponsePair(true);
        }

        public override ResponsePair Login() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            var user = _doc.getElementById("userid") as HTMLInputElement;
            if (user == null) return new ResponsePair(false, "Can't find user field: userid");

            var pass = _doc.getElementById("password") as HTMLInputElement;
            if (pass == null) return new ResponsePair(false, "Can't find password field: password");

            var loginButton = _doc.getElementsByName("login").item() as HTMLInputElement;
            if (loginButton == null) return new ResponsePair(false, "Can't find login button: login");

            user.value = _crn;
            pass.value = _password;
            Thread.Sleep(500);
            loginButton.click();
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        public override ResponsePair Logout() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");
            var res = NavigateLink("Logout");
            Thread.Sleep(1000);
            return res;
        }

        public override ResponsePair GetLoggedPage() {
            return GetLoggedPage("acctInfo_acctBal.ctl");
        }

        /// <summary>
        /// The signed-in page is the browser window whose address contains page. Popups the bank
        /// opens over it are closed.
        /// </summary>
        public ResponsePair GetLoggedPage(string page) {
            ResponsePair rp = FindLoggedPage(page.ToLower());
            if (!rp.result) return new ResponsePair(false, "Can't find spawned browser for NAB banking");
            Thread.Sleep(1000);
            FindPopupToKill();
            return rp;
        }

        /// <summary>
        /// The accounts page lists each account as a link in a cell of class "acctName".
        /// </summary>
        public List<string> ListAccounts() {
            return ListCellLinks("acctName");
        }

        /// <summary>
        /// Transaction rows have 5 cells: date, description, debit, credit and balance.
        /// </summary>
        public override List<BasicTransaction> GetTransactionsFromPage(string account) {
            return ReadDebitCreditRows(account, 5);
        }

        public override ResponsePair GetAccountTransactions(string account, List<BasicTransaction> tx) {
            //1. open the account from the balances page
            ResponsePair rp = NavigateLink(account);
            if (!rp.result) return rp;
            WaitForLoggedPage();

            //2. read every page of transactions
            while (true) {
                tx.AddRange(GetTransactionsFromPage(account));
                if (!ClickSpanLink("Next >").result) break;
                WaitForLoggedPage();
            }
            return new ResponsePair(true);
        }
    }
}
