/*
 * Drives an online banking session in Internet Explorer through the mshtml document model: it
 * fills the logon form, clicks links whose trimmed text matches, and reads five-cell rows from the
 * transactions table body into BasicTransaction objects. GetAccountTransactions clicks "My home",
 * then the account's link, then reads page after page while ClickSpanLink("Next >") succeeds,
 * appending to the caller's list. A page that yields no rows ends the download with a failure.
 * GetLoggedPage hands the address search to the base class's FindLoggedPage with "netbank".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using mshtml;
using SHDocVw;


using QifApi;
using QifApi.Transactions;
using System.Threading;

namespace AccountingProject {
    class CBAConnector : BankConnector {
        public CBAConnector(string loginUrl, string CRN, string password, bool visible = false) 
            : base(loginUrl, CRN, password, visible) {
        }

        /// <summary>
        /// Returns a failure if any of the three inputs is missing. The half-second pause between
        /// filling the fields and clicking gives the page time to register the values.
        /// </summary>
        public override ResponsePair Login() {
            var user = _doc.getElementById("txtMyClientNumber_field") as HTMLInputElement;
            if (user == null) return new ResponsePair(false, "Can't find user field: txtMyClientNumber_field");

            var pass = _doc.getElementById("txtMyPassword_field") as HTMLInputElement;
            if (pass == null) return new ResponsePair(false, "Can't find password field: txtMyPassword_field");

            var signOnButton = _doc.getElementById("btnLogon_field") as HTMLInputElement;
            if (signOnButton == null) return new ResponsePair(false, "Can't find login button : btnLogon_field");

            user.value = _crn;
            pass.value = _password;
            Thread.Sleep(500);
            signOnButton.click();
            Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        /// <summary>
        /// Clicks the header log-off anchor when it is there, then always also looks for a link
        /// reading "LOG OFF". The returned result is that lookup's result, so the call can report
        /// failure even after the header link was clicked.
        /// </summary>
        public override ResponsePair Logout() {
            if (_doc == null) return new ResponsePair(false, "Web page document is empty");

            var logOff = _doc.getElementById("ctl00_HeaderControl_LogOffLink") as HTMLAnchorElement;
            if(logOff!=null)
                logOff.click();

            var res = NavigateLink("LOG OFF");
            Thread.Sleep(1000);
            return res;
        }

        /// <summary>
        /// Links with null text are skipped, and text is trimmed before the exact comparison. Every
        /// matching link is clicked. Any exception raised while reading the links becomes a failure
        /// carrying the exception's message, so a COM error does not reach the caller.
        /// </summary>
        public ResponsePair NavigateLink(string link) {
            try {
                if (_doc == null) return new ResponsePair(false, "Web page document is empty");
                var message="links count:"+_doc.links.length;
                if (_doc.links.length == 0) {
                    Thread.Sleep(2000);
                }
                bool linkFound = false;
                foreach (IHTMLElement l in _doc.links) {
                    if (l.innerText != null && l.innerText.Trim() == link) {
                        var type = (l as IHTMLElement).GetType().Name;
                        {
                            l.click();
                            Thread.Sleep(1000);
                            linkFound = true;
                        }
                    }
                }

                if (linkFound) {
                    return new ResponsePair(true);
                } else
                    return new ResponsePair(false, "can't find link: " + link + "\n" + message);
            } catch (Exception ex) {
                return new ResponsePair(false, "can't find link: " + link + "\n" + ex.Message);
            }
        }

        public override List<BasicTransaction> GetTransactionsFromPage(string account) {
            List<BasicTransaction> tx = new List<BasicTransaction>();
            // The table body may not exist yet right after navigation, so it is looked up once
            // more after one second; if it is still missing, an empty list is returned.
            var content = _doc.getElementById("transactionsTableBody") as HTMLTableSection;
            if (content == null) {
                Thread.Sleep(1000);
                content = _doc.getElementById("transactionsTableBody") as HTMLTableSection;
            }
            if (content == null) return tx;
            foreach (HTMLTableRow tr in content.rows) {
                try {
                    BasicTransaction t = new BasicTransaction();
                    // Cell 0 is the date, 2 the payee, 3 a signed amount and 4 the memo; cell 1 is
                    // not read. For example, "-$1,234.50" becomes "-1234.50" and then -1234.50, so
                    // debits keep their sign. Line breaks in the payee become spaces. A row that
                    // fails to convert is dropped by the catch.
                    if (tr.cells.length == 5) {

                        string date = (tr.cells.item(0) as HTMLTableCell).innerText;
                        string payee = (tr.cells.item(2) as HTMLTableCell).innerText;
                        string amount = (tr.cells.item(3) as HTMLTableCell).innerText;

                        string memo = (tr.cells.item(4) as HTMLTableCell).innerText;
                        t.Memo = memo;
                        t.Payee = payee.Replace("\r\n", " ");
                        t.Date = Convert.ToDateTime(date);
                        t.Amount = Convert.ToDecimal(amount.Replace("$", "").Replace(",", ""));
                        t.Number = "";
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
            //1. go to My Home - accounts list page
            ResponsePair rp = NavigateLink("My home");
            if (rp.result == false) return rp;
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
                //4. Get transactions from the page
                var extracted = GetTransactionsFromPage(account);
                // An empty page fails the whole call, but rows already added from earlier pages
                // stay in tx.
                if (extracted.Count == 0) {
                    return new ResponsePair(false, "No records found on account table");
                }
                tx.AddRange(extracted);

                //navigation - if link "next>" is present - click it else break
            } while (ClickSpanLink("Next >").result);
                //can click next page button
            return new ResponsePair(true);
        }

        /// <summary>
        /// NetBank stays in the window it was started in; its signed-in page is found by address.
        /// </summary>
        public override ResponsePair GetLoggedPage() {
            return FindLoggedPage("netbank");
        }

        //Returns the account nicknames listed on the accounts page
        public List<string> ListAccounts() {
            // Only cells whose class is exactly "NicknameField FirstCol" count. The div is taken
            // as the cell's second child node, a div with no children is skipped, and the trimmed
            // text of the first anchor inside it is kept.
            List<string> accText = new List<string>();

            foreach (HTMLTableCell td in _doc.getElementsByTagName("td")) {
                if (td.className == "NicknameField FirstCol") {
                    HTMLDivElement div = td.firstChild.nextSibling as HTMLDivElement;
                    if (div.firstChild != null) {
                        var anchElement = div.getElementsByTagName("a").item() as HTMLAnchorElementClass;
                        accText.Add(anchElement.innerText.ToString().Trim());
                    }
                }
            }

            return accText;
        }
    }
}
