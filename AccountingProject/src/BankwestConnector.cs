/*
 * Drives a bank's internet banking pages in Internet Explorer through the mshtml document model:
 * it fills the sign-on form, clicks links by their visible text and turns statement table rows
 * into BasicTransaction objects. GetAccountTransactions chains these steps: it points the
 * signed-in browser window (loggedPage, set by GetLoggedPage) at the balances page, clicks the
 * account's link, then reads each statement page and keeps clicking "Next >" while that succeeds.
 * Results are appended to the list the caller passes in. The waits between steps are fixed sleeps,
 * so a slow page can still be mid-load when it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using mshtml;
using SHDocVw;
using System.IO;


using QifApi;
using QifApi.Transactions;
using System.Threading;

namespace AccountingProject {
    class BankwestConnector : BankConnector {
        public BankwestConnector(string loginUrl,string CRN,string password, bool visible = false) 
            : base(loginUrl, CRN, password, visible)
        {
        }

        /// <summary>
        /// Returns a failure before filling anything if any of the three elements is missing, so a
        /// half-loaded page never gets partial input. Success only means the button was clicked and
        /// one second passed; it does not confirm that sign-in worked.
        /// </summary>
        public override ResponsePair Login() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            var user = _doc.getElementById("AuthUC_txtUserID") as HTMLInputElement;
            if (user == null) return new ResponsePair(false, "Can't find user field: CorporateSignonCorpId");

            var pass = _doc.getElementById("AuthUC_txtData") as HTMLInputElement;
            if (pass == null) return new ResponsePair(false, "Can't find password field: CorporateSignonPassword");

            var signOnButton = _doc.getElementById("AuthUC_btnLogin") as HTMLAnchorElement;
            if (signOnButton == null) return new ResponsePair(false, "Can't find signon button: SignonButton");

            user.value = _crn;
            pass.value = _password;
            signOnButton.click();
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        public override ResponsePair Logout() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            // The `as` cast gives null when the first element with this name is not an input
            // element, and that leads to the failure return below.
            var signOffButton = _doc.getElementsByName("Action.CorpUser.001.SignoffConfirm").item() as HTMLInputElement;
            if (signOffButton == null) return new ResponsePair(false, "Can't find sign off button: Action.CorpUser.001.SignoffConfirm");

            signOffButton.click();
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        /// <summary>
        /// Link text must match exactly, with no trimming, and every matching link is clicked, not
        /// just the first, with a one-second pause after each click. If the page has no links yet
        /// it waits two seconds once; the count in the failure message is the one taken before that
        /// wait.
        /// </summary>
        public ResponsePair NavigateLink(string link) {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");
            var message = "links count:" + _doc.links.length;
            if (_doc.links.length == 0) {
                Thread.Sleep(2000);
            }
            bool linkFound = false;
            foreach (IHTMLElement l in _doc.links) {
                if (l.innerText == link) {
                    var type = (l as IHTMLElement).GetType().Name;
                    {
                        l.click();
                        Thread.Sleep(1000);
                        linkFound=true;
                    }
                }
            }

            if (linkFound) {
                return new ResponsePair(true);
            }else
                return new ResponsePair(false, "can't find link: " + link + "\n" + message);
        }


        /// <summary>
        /// Scans every TR in the document and keeps only six-cell rows: cell 0 is the date, 1 the
        /// payee, 3 the debit, 4 the credit and 5 the memo; cell 2 is not read. Any row whose date
        /// or amount fails to convert throws and is dropped by the catch.
        /// </summary>
        public override List<BasicTransaction> GetTransactionsFromPage(string account) {
            List<BasicTransaction> tx = new List<BasicTransaction>();
            foreach (HTMLTableRow tr in _doc.getElementsByTagName("TR")) {
                try {
                    BasicTransaction t = new BasicTransaction();
                    if (tr.cells.length == 6) {
                        string date = (tr.cells.item(0) as HTMLTableCell).innerText;
                        if (date == "Date") continue;
                        // Convert.ToDateTime parses with the current culture, so the accepted date
                        // format depends on the machine's settings.
                        t.Date = Convert.ToDateTime(date);

                        string payee = (tr.cells.item(1) as HTMLTableCell).innerText;
                        t.Payee = payee;

                        string debit_table = (tr.cells.item(3) as HTMLTableCell).innerText;
                        string credit_table = (tr.cells.item(4) as HTMLTableCell).innerText;
                        // A debit cell containing "$" wins. For example, "$1,234.50" becomes
                        // "1234.50" and is stored as -1234.50. Otherwise the credit cell is parsed
                        // as a positive amount, and an empty credit cell throws, which drops the
                        // row.
                        if (debit_table != null && debit_table.Contains("$")) {
                            t.Amount = -Convert.ToDecimal(debit_table.Replace("$", "").Replace(",", ""));
                        } else {
                            t.Amount = Convert.ToDecimal(credit_table.Replace("$", "").Replace(",", ""));
                        }
                        t.Category = account;
                        t.Number = "";
                        t.Memo = (tr.cells.item(5) as HTMLTableCell).innerText;
                        tx.Add(t);
                    }
                } catch (Exception ex) { 
                    //cannot read this transaction line
                    continue;
                }
            }
            return tx;
        }

        /// <summary>
        /// When the account link is missing, the NavigateLink failure is returned and nothing is
        /// added to tx. Pages that yield no rows are still accepted, and the loop ends only when
        /// ClickSpanLink reports failure.
        /// </summary>
        public override ResponsePair GetAccountTransactions(string account, List<BasicTransaction> tx) {
            //1. go to Account Information -> Account Balances - available after login
            object nevigatePage = "https://ibs.bankwest.com.au/CmWeb/AccountInformation/AI/Balances.aspx";
            loggedPage.Navigate2(ref nevigatePage);
            WaitForLoggedPage();

            //2. go to an account statements
            ResponsePair rp = NavigateLink(account);
            if (rp.result == false) {
                return rp;
            }
            WaitForLoggedPage();

            //3. iterate over all transactions pages
            do {
                WaitForLoggedPage();
                 tx.AddRange(GetTransactionsFromPage(account));

                //navigation - if link "next>" is present - click it else break
            } while (ClickSpanLink("Next >").result); //can click next page button
            return new ResponsePair(true);
        }

        //Returns: "Account Name", "Available balance" (internal table on accounts page)
        public List<string[]> ListAccounts() {
            List<string[]> accText = new List<string[]>();
            HTMLTable tbl = _doc.getElementById("_ctl0_ContentMain_grdBalances") as HTMLTable;

            foreach (HTMLTableRow tr in tbl.rows) {
                string[] text = new string[2];
                // Rows with class "total" and the header row whose first cell reads "Account Name"
                // are skipped. Each remaining row gives its first two cells' text.
                if (tr.className != "total") {
                    text[0] = (tr.cells.item(0) as HTMLTableCell).innerText;
                    text[1] = (tr.cells.item(1) as HTMLTableCell).innerText;
                    if (text[0] == "Account Name") continue;
                    accText.Add(text);
                }
            }

            return accText;
        }

        /// <summary>
        /// Takes the first shell window run by iexplore whose address contains "cmweb" in any
        /// letter case. It applies the _visible setting to that window and pauses a second before
        /// reporting success.
        /// </summary>
        public override ResponsePair GetLoggedPage() {
            SHDocVw.ShellWindows shellWindows = new SHDocVw.ShellWindows();
            foreach (SHDocVw.InternetExplorer ie in shellWindows) {
                string filename = Path.GetFileNameWithoutExtension(ie.FullName).ToLower();
                if (filename.Equals("iexplore") && ie.LocationURL.ToLower().Contains("cmweb")) {
                    loggedPage = ie;
                    loggedPage.Visible = _visible;
                    System.Threading.Thread.Sleep(1000);
                    return new ResponsePair(true);
                }
            }
            return new ResponsePair(false, "Can't find spawned browser for bankwest banking");
        }
    }
}
