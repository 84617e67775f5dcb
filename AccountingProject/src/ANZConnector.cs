/*
 * Drives a corporate online banking site through Internet Explorer and turns its statement tables
 * into BasicTransaction records. Login types the stored CRN and password into the sign-on document
 * that the base class last loaded. GetLoggedPage then adopts the browser window whose address
 * contains a marker as the signed-in page. GetAccountTransactions clicks through to an account by
 * its link text and scrapes each page with GetTransactionsFromPage, following the "Next >" span
 * until it is gone. Page reads go through the shared _doc, which only the base class Wait methods
 * refresh, so a wait must follow each navigation before the page is read.
 */
using QifApi.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AccountingProject
{
    class ANZConnector :BankConnector
    {

        public ANZConnector(string loginUrl,string CRN,string password, bool visible=false)
            :base(loginUrl,CRN,password,visible)
        {
            //do nothing 
        }

        public override ResponsePair GetLoggedPage()
        {
            // The fixed marker "empty" is passed, so the first Internet Explorer window whose
            // address contains that text becomes the signed-in page.
            return GetLoggedPage("empty");
        }
        public override ResponsePair Login()
        {
            #region anz specific login

            // Login needs the sign-on document that WaitForPage stores in _doc; without it nothing
            // on the page is touched.
            if (this._doc == null)
            {
                return new ResponsePair(false, "Web page document is empty");
            }
            // All three elements are found and null-checked before any value is typed, so a
            // changed page layout fails with a message naming the missing element rather than
            // leaving a half-filled form.
            mshtml.HTMLInputElement corpid = (mshtml.HTMLInputElement)this._doc.getElementsByName("CorporateSignonCorpId").item(Missing.Value, Missing.Value);
            if (corpid == null)
            {
                return new ResponsePair(false, "Can't find user field: CorporateSignonCorpId");
            }
            mshtml.HTMLInputElement pswd = (mshtml.HTMLInputElement)this._doc.getElementsByName("CorporateSignonPassword").item(Missing.Value, Missing.Value);
            if (pswd == null)
            {
                return new ResponsePair(false, "Can't find password field: CorporateSignonPassword");
            }
            mshtml.HTMLAnchorElement signonbtn = (mshtml.HTMLAnchorElement)this._doc.getElementById("SignonButton");
            if (signonbtn == null)
            {
                return new ResponsePair(false, "Can't find signon button: SignonButton");
            }
            corpid.value = this._crn;
            pswd.value = this._password;
            // The pauses give the page's scripts time to react. Success only means the button was
            // clicked; whether sign-on worked shows later, when GetLoggedPage finds the new
            // window.
            System.Threading.Thread.Sleep(500);//Give it a rest
            signonbtn.click();
            System.Threading.Thread.Sleep(1000);
            #endregion
            return new ResponsePair(true);
        }
        public override ResponsePair Logout()
        {
            if (this._doc == null)
            {
                return new ResponsePair(false, "Web page document is empty");
            }
            mshtml.HTMLInputElement signoffbtn = (mshtml.HTMLInputElement)this._doc.getElementsByName("Action.CorpUser.001.SignoffConfirm").item(0, Missing.Value);
            if (signoffbtn == null)
            {
                return new ResponsePair(false, "Can't find sign off button: Action.CorpUser.001.SignoffConfirm");
            }
            signoffbtn.click();
            System.Threading.Thread.Sleep(1000);
            return new ResponsePair(true);
        }

        /// <summary>
        /// Finding current page for a moment, banks don't like being out of sync with their javascript
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public ResponsePair GetLoggedPage(string page)
        {
            //find the window after login
            SHDocVw.ShellWindows _shellWindows = new SHDocVw.ShellWindows();
            foreach (SHDocVw.InternetExplorer ieCurrent in _shellWindows)
            {
                string filename = System.IO.Path.GetFileNameWithoutExtension(ieCurrent.FullName).ToLower();
                // The address match here is case-sensitive, unlike the base FindLoggedPage, which
                // lowercases the address first.
                if (filename.Equals(@"iexplore") && ieCurrent.LocationURL.Contains(page))
                {
                    
                    // The first matching window wins. _doc is not refreshed here, so
                    // WaitForLoggedPage is still needed before the page is read.
                    this.loggedPage = ieCurrent;
                    this.loggedPage.Visible = this._visible;
                    System.Threading.Thread.Sleep(1000);
                    // The pause lets dialogs raised by the page appear before FindPopupToKill
                    // closes those with the titles it knows.
                    FindPopupToKill();//Close any popup dialogs
                    return new ResponsePair(true);
                }
            }
            return new ResponsePair(false,"Can't find spawned browser for online banking");
        }

        /// <summary>
        /// Transactions are appended to the caller's list, which is not cleared, so rows from
        /// earlier calls stay in it.
        /// </summary>
        public override ResponsePair GetAccountTransactions(string account,List<BasicTransaction> tx)
        {
           
            //Initial navigating to view accounts 
            ResponsePair pr = NavigateLink("View Accounts");
            if (!pr.result)
            {
                return pr;
            }
            // NavigateLink leaves _doc on the old page, so each wait re-reads the document before
            // the next lookup.
            this.WaitForLoggedPage();
            pr = NavigateLink(account);
            if (!pr.result)
            {
                return pr;
            }
            this.WaitForLoggedPage();
            //click on js submit to get the transactions page
            do
            {
                // Each pass waits for the page, clicks a "Transactions" span if one is present,
                // scrapes the rows, then clicks "Next >". The loop ends on the first page without
                // that span. ClickSpanLink does not pause, so the wait at the top of the next pass
                // is what picks up the new page.
                this.WaitForLoggedPage();
                if (this.ClickSpanLink("Transactions").result)
                {
                    this.WaitForLoggedPage();
                }
                
                tx.AddRange(this.GetTransactionsFromPage(account));
            }while(this.ClickSpanLink("Next >").result);
            return new ResponsePair(true);
        }

        /// <summary>
        /// For debugging purposes
        /// </summary>
        /// <returns></returns>
        public List<string> ListAccounts()
        {
            // Needs _doc loaded. Collects, in page order, the text of each link whose parent cell
            // has the class "dataCol colLeft" exactly.
            List<string> accounts = new List<string>();
            foreach (mshtml.IHTMLElement link in this._doc.links)
            {
                if (link.parentElement!=null && link.parentElement.tagName.Equals("TD"))
                {
                    mshtml.HTMLTableCell cell = (mshtml.HTMLTableCell)link.parentElement;
                    string cellname = cell.className;
                    if (cellname.Equals("dataCol colLeft"))
                    {
                        accounts.Add(link.innerText);
                    }
                }
            }
            return accounts;
        }
        
        public override List<BasicTransaction> GetTransactionsFromPage(string account)
        {
            List<BasicTransaction> tx = new List<BasicTransaction>();
            //access rows
            foreach (mshtml.HTMLTableRow row in this._doc.getElementsByTagName("TR"))
            {
                try
                {
                    // Reads rows classed tableCellColoured or tableCellNormal with at least four
                    // cells: date, payee, debit and credit, plus a memo when there are exactly
                    // five.
                    if (row.className == "tableCellColoured" || row.className == "tableCellNormal")
                    {
                        BasicTransaction b = new BasicTransaction();
                        if (row.cells.length >= 4)
                        {
                            string Date, Amount,Credit;
                            //Working row
                            mshtml.HTMLTableCell cell = (mshtml.HTMLTableCell)row.cells.item(0,Missing.Value);
                            Date = cell.innerText;
                            cell = (mshtml.HTMLTableCell)row.cells.item(1, Missing.Value);
                            b.Payee = cell.innerText;
                            cell = (mshtml.HTMLTableCell)row.cells.item(2, Missing.Value);//Debit
                            Amount = cell.innerText;
                            cell = (mshtml.HTMLTableCell)row.cells.item(3, Missing.Value);//Credit
                            Credit = cell.innerText;
                            if (row.cells.length == 5)
                            {
                                cell = (mshtml.HTMLTableCell)row.cells.item(4, Missing.Value);
                                b.Memo = cell.innerText;
                            }
                            // Convert.ToDateTime parses with the current culture. A debit cell
                            // containing "$" makes the row a debit, so "$1,234.50" becomes
                            // -1234.50. Otherwise the credit cell is parsed, and a blank credit
                            // throws, so that row is dropped.
                            b.Date = Convert.ToDateTime(Date);
                            
                            //Determine cr or dr
                            if(Amount.Contains("$"))
                            {
                                //debit
                                b.Amount = -Convert.ToDecimal(Amount.Replace("$", "").Replace(",", ""));
                            }
                            else
                            {
                                //credit
                                b.Amount = Convert.ToDecimal(Credit.Replace("$", "").Replace(",",""));
                            }
                            b.Number = "";
                            // The account name becomes the category, which SaveBasicToTable keeps
                            // because it is not empty.
                            b.Category = account;
                            tx.Add(b);
                        }
                    }
                }catch(Exception)//Ignore exceptions!
                {
                    // A failure on a row, whether a cast, a missing cell or a parse, skips just
                    // that row.
                    continue;
                }
            }
            return tx;

        }


       

    }
}
