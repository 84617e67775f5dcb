using System;
using System.Collections.Generic;
using System.Linq;

using mshtml;
using SHDocVw;


using QifApi;
using QifApi.Transactions;
using System.Threading;

namespace AccountingProject {
    /// <summary>
    /// Westpac implementation of BankConnector; the password is entered through an on-screen
    /// keypad, not a text field.
    /// </summary>
    class WBCConnector : BankConnector {
        public WBCConnector(string loginUrl,string CRN,string password, bool visible = false) 
            : base(loginUrl, CRN, password, visible) {
        }

        public override ResponsePair Login() {
            var user = _doc.getElementById("username_temp") as HTMLInputElement;
            if (user == null) return new ResponsePair(false, "Can't find user field: username_temp");

            //Authenticate user by password
            foreach (char p in _password.ToArray()) {
                var passStr = "keypad_0_kp" + p;
                var passBtn = _doc.getElementById(passStr) as HTMLInputButtonElement;
                if (passBtn == null) return new ResponsePair(false, "Can't find digit key field: " + passStr);
                passBtn.click();
                // Clicks sent too quickly can be refused by the page, so each key press is
                // followed by a pause.
                Thread.Sleep(500); //It can throw exception that click is forbidden
            }


            // The user id is set after the keypad entry and just before submit.
            user.value = _crn;

            var loginButton = _doc.getElementsByName("btn-submit").item() as HTMLInputButtonElement;
            if (loginButton == null) return new ResponsePair(false, "Can't find login button: btn-submit");
            loginButton.click();
            Thread.Sleep(1000);

            return new ResponsePair(true);
        }

        public override ResponsePair Logout() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            object signoff_url = "https://online.westpac.com.au/wtwt/logoff";
            object flags = "_self";
            object missing = System.Type.Missing;
            object headers = System.Type.Missing;
            object postData = System.Type.Missing;
            // Sign-off goes directly to the logoff URL in the same frame (_self) rather than
            // clicking a page element.
            loginPage.Navigate2(ref signoff_url, ref missing, ref flags,
                ref headers, ref postData);
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        public ResponsePair NavigateLink(string link) {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");
            var message = "links count:" + _doc.links.length;
            if (_doc.links.length == 0) {
                Thread.Sleep(2000);
            }
            IHTMLElement linkFound = null;
            foreach (IHTMLElement l in _doc.links) {
                if (l.innerText != null) {                
                    // A link matches on trimmed equality or on a prefix, so "Accounts" also
                    // matches longer link text starting with it. Only one link is clicked: the
                    // first exact match, or else the first prefix match.
                    if (l.innerText.Trim() == link) {
                        linkFound = l;
                        break;
                    }
                    if (linkFound == null && l.innerText.StartsWith(link)) {
                        linkFound = l;
                    }
                }
            }

            if (linkFound != null) {
                linkFound.click();
                Thread.Sleep(1000);
                return new ResponsePair(true);
            }else
                return new ResponsePair(false, "can't find link: " + link + "\n" + message);
        }


        public override List<BasicTransaction> GetTransactionsFromPage(string account) {
            List<BasicTransaction> tx = new List<BasicTransaction>();
            foreach (HTMLTableRow tr in _doc.getElementsByTagName("TR")) {
                try {
                    BasicTransaction t = new BasicTransaction();
                    // Only rows with the "row-navigatable" class and five cells are read, which
                    // leaves out headers and other tables on the page.
                    if (tr.className == "row-navigatable" && tr.cells.length == 5) {

                        string date = (tr.cells.item(0) as HTMLTableCell).innerText;
                        t.Date = Convert.ToDateTime(date);

                        string payee = (tr.cells.item(1) as HTMLTableCell).innerText;
                        t.Payee = payee.Replace("\r\n", "");

                        string debit_table = (tr.cells.item(2) as HTMLTableCell).innerText;
                        string credit_table = (tr.cells.item(3) as HTMLTableCell).innerText;
                        // A debit cell with an amount gives a negative amount; a blank one
                        // (null or &nbsp;) leaves the credit cell to give the amount.
                        if (!string.IsNullOrWhiteSpace(debit_table)) {
                            t.Amount = -Convert.ToDecimal(debit_table.Replace("$", "").Replace(",", ""));
                        } else if (credit_table != null) {
                            t.Amount = Convert.ToDecimal(credit_table.Replace("$", "").Replace(",", ""));
                        } else t.Amount = 0;

                        // The fifth column fills Number rather than Memo.
                        t.Number = (tr.cells.item(4) as HTMLTableCell).innerText;
                        t.Category = account;
                        tx.Add(t);
                    }
                } catch (Exception ex) { 
                    //cannot read this transaction line
                    continue;
                }
            }
            return tx;
        }

        public override ResponsePair GetAccountTransactions(string account, List<BasicTransaction> tx) {
            //1. go to Accounts -> [Account] page - available after login
            ResponsePair rp = NavigateLink("Overview");
            if (rp.result == false) {
                rp = NavigateLink("Accounts");
                if (rp.result == false) {
                    return rp;
                }
            }
            
            WaitForPage();

            //2. go to an account statements
            rp = NavigateLink(account);
            if (rp.result == false) {
                return rp;
            }
            WaitForPage();

            //3. iterate over all transactions pages
            do {
                WaitForPage();
                //4. if no transactions found in this page - wait until they appear
                bool isProcessed = true;
                int n = 0;
                do {
                    // The loop polls every half second until the loading text is gone, for at most
                    // ten seconds; text still there after that fails the download.
                    isProcessed = _doc.documentElement.innerText.Contains("Loading transactions...");
                    System.Threading.Thread.Sleep(500);
                    n++;
                } while (isProcessed && n < 20); //just wait, transactions should be loaded especially if this is the second page
                if (isProcessed) return new ResponsePair(false, "Transactions did not finish loading: " + account);
                tx.AddRange(GetTransactionsFromPage(account));

                //navigation - if link "next>" is present - click it else break
            } while (ClickSpanLink("Next >").result); //can click next page button
            return new ResponsePair(true);
        }

        /// <summary>
        /// Westpac Live stays in the window it was started in; its signed-in page is found by address.
        /// </summary>
        public override ResponsePair GetLoggedPage() {
            return FindLoggedPage("westpac");
        }

        //Returns the account names listed on the accounts page
        public List<string> ListAccounts() {
            List<string> accText = new List<string>();

            foreach (HTMLDivElement td in _doc.getElementsByTagName("div")) {
                // Each account is a div with exactly this class string whose first h2 holds the
                // account name; a matching div without an h2 throws.
                if (td.className == "account-info icon-westpac") {
                    IHTMLElement div = td.getElementsByTagName("h2").item() as IHTMLElement;
                    accText.Add(div.innerText.Trim());
                }
            }

            return accText;
        }
    }
}
