/*
 * Holds the credentials and Internet Explorer session shared by the bank connectors, along with
 * the page helpers they use. StartBrowser opens loginPage at the login address, and a subclass
 * later stores the window it reaches after sign-on in loggedPage. _doc is null until WaitForPage
 * or WaitForLoggedPage polls a window until it has loaded and stores its document. The
 * page-reading helpers work on that stored document, so a wait must follow each navigation.
 * Subclasses supply sign-on, sign-off and scraping through the abstract members.
 */
using QifApi.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AccountingProject
{
    abstract class BankConnector
    {
        protected bool _visible;
        protected string _crn;
        protected string _password;
        protected string _url;
        /// <summary>
        /// Replaced on each Wait call; clicks made through the helpers leave it pointing at the
        /// previous page.
        /// </summary>
        protected mshtml.HTMLDocument _doc;
        protected SHDocVw.InternetExplorer loginPage;
        protected SHDocVw.InternetExplorer loggedPage;
        abstract public ResponsePair Login();
        abstract public ResponsePair Logout();
        abstract public List<BasicTransaction> GetTransactionsFromPage(string account);
        /// <summary>
        /// Implementations append the account's transactions to tx and report failure through the
        /// returned pair.
        /// </summary>
        abstract public ResponsePair GetAccountTransactions(string account,List<BasicTransaction> tx);
        abstract public ResponsePair GetLoggedPage();
        public BankConnector(string loginUrl,string CRN,string password, bool visible=false)
        {
            this._url = loginUrl;
            this._crn = CRN;
            this._password = password;
            this._visible = visible;
        }
        /// <summary>
        /// Each Quit sits in its own try, so a window that has already closed does not stop the
        /// other from being quit; errors are discarded.
        /// </summary>
        public void QuitBrowser()
        {
            try
            {
                if(loginPage!=null)
                {
                    loginPage.Quit();
                }
            }
            catch(Exception){}
            try
            {
                if (loggedPage != null)
                {
                    loggedPage.Quit();
                }
            }
            catch (Exception) { }

        }
        public void WaitForLoggedPage()
        {
            // Polls once a second, with no upper bound, until loggedPage is set, fully loaded and
            // not busy; only then is the document taken.
            while (loggedPage == null || loggedPage.ReadyState != SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE || loggedPage.Busy)
            {
                System.Threading.Thread.Sleep(1000);
            }

            _doc = (mshtml.HTMLDocument)loggedPage.Document;
        }
        public void WaitForPage()
        {
            // loginPage must already exist, so StartBrowser has to run first.
            while (loginPage.ReadyState != SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE || loginPage.Busy)
            {
                System.Threading.Thread.Sleep(1000);
            }

            _doc = (mshtml.HTMLDocument)loginPage.Document;
        }

        public ResponsePair StartBrowser()
        {
            
            try
            {
                // A new Internet Explorer instance is created, and Silent keeps it from showing
                // dialog boxes. Navigate2 returns without waiting, which is why WaitForPage
                // follows.
                loginPage = new SHDocVw.InternetExplorer();
                // The same boxed zero fills all four optional Navigate2 arguments.
                object _empty = 0;
                object url = this._url;
                loginPage.Visible = _visible;
                loginPage.Silent = true;
                loginPage.Navigate2(ref url, ref _empty, ref _empty, ref _empty, ref _empty);
                
                return new ResponsePair(true);
            }
            catch (Exception ex)
            {
                return new ResponsePair(false, "Error starting browser"+ex.Message);
            }
        }
        
        public void FindPopupToKill()
        {
            // FindWindowEx with a zero parent searches top-level windows. Passing the last match
            // as the child-after handle walks each window of the standard dialog class "#32770" in
            // turn until none is left.
            IntPtr iTopLevel = IntPtr.Zero;
            IntPtr iChild = IntPtr.Zero;
            IntPtr iButton = IntPtr.Zero;
            string classToFind = "#32770";
            do
            {
                iChild = NativeWIN32.FindWindowEx(iTopLevel, iChild, classToFind, IntPtr.Zero);
                if (!iChild.Equals(IntPtr.Zero))//Check for popup window!
                {
                    NativeWIN32.STRINGBUFFER lpString;
                    // The title is read into a buffer of up to 256 characters; untitled dialogs
                    // are ignored.
                    NativeWIN32.GetWindowText(iChild, out lpString, 256);
                    String popupTest = lpString.szText;
                    if (popupTest.Length > 0)
                    {
                        if(popupTest=="Windows Internet Explorer" || popupTest=="Message from webpage")//We don't want the file save to be interfered with!
                        {

                            // The dialog is sent a close command and then a click on a Button
                            // child found beneath it.
                            iButton = NativeWIN32.FindWindowEx(iChild, iButton, "Button", IntPtr.Zero);
                            NativeWIN32.SendMessage(iChild, NativeWIN32.WM_SYSCOMMAND, NativeWIN32.SC_CLOSE, IntPtr.Zero);
                            // Note that we must use SendMessage, not PostMessage!
                            NativeWIN32.SendMessage(iButton, NativeWIN32.BM_CLICK, 0, IntPtr.Zero);
                        }

                    }
                }
            }
            while (!iChild.Equals(IntPtr.Zero));
        }
        
        /// <summary>
        /// Takes the first Internet Explorer window whose address contains marker as the
        /// signed-in page, for the banks whose connectors look it up by address.
        /// </summary>
        protected ResponsePair FindLoggedPage(string marker)
        {
            // The address is lowercased before matching, so marker must be lowercase. Unlike
            // ANZConnector.GetLoggedPage, this neither pauses nor closes dialogs.
            foreach (SHDocVw.InternetExplorer ie in new SHDocVw.ShellWindows())
            {
                string filename = System.IO.Path.GetFileNameWithoutExtension(ie.FullName).ToLower();
                if (filename.Equals("iexplore") && ie.LocationURL.ToLower().Contains(marker))
                {
                    loggedPage = ie;
                    loggedPage.Visible = _visible;
                    return new ResponsePair(true);
                }
            }
            return new ResponsePair(false, "Can't find spawned browser for online banking");
        }

        /// <summary>
        /// The text of the first link in each table cell of the given class.
        /// </summary>
        protected List<string> ListCellLinks(string cellClass)
        {
            List<string> accounts = new List<string>();
            foreach (mshtml.HTMLTableCell td in _doc.getElementsByTagName("td"))
            {
                // Class names must match exactly. Cells without an anchor, or whose anchor has no
                // text, add nothing, and the text is trimmed.
                if (td.className == cellClass)
                {
                    var link = td.getElementsByTagName("a").item() as mshtml.IHTMLElement;
                    if (link != null && link.innerText != null) accounts.Add(link.innerText.Trim());
                }
            }
            return accounts;
        }

        /// <summary>
        /// Reads the table rows of exactly cellCount cells whose cells are date, payee, debit and
        /// credit. A debit is stored as a negative amount; header rows and rows that fail to parse
        /// are left out.
        /// </summary>
        protected List<BasicTransaction> ReadDebitCreditRows(string account, int cellCount)
        {
            List<BasicTransaction> tx = new List<BasicTransaction>();
            foreach (mshtml.HTMLTableRow tr in _doc.getElementsByTagName("TR"))
            {
                try
                {
                    // The cell-count filter and the "Date" check are what keep layout and header
                    // rows out.
                    if (tr.cells.length != cellCount) continue;
                    string date = ((mshtml.HTMLTableCell)tr.cells.item(0)).innerText;
                    if (date == null || date == "Date") continue;
                    BasicTransaction t = new BasicTransaction();
                    t.Date = Convert.ToDateTime(date);
                    t.Payee = ((mshtml.HTMLTableCell)tr.cells.item(1)).innerText;
                    string debit = ((mshtml.HTMLTableCell)tr.cells.item(2)).innerText;
                    string credit = ((mshtml.HTMLTableCell)tr.cells.item(3)).innerText;
                    // A non-blank debit cell decides the sign: debit "$1,200.00" gives -1200.00.
                    // With the debit blank, credit "45.10" gives 45.10, and a blank credit throws,
                    // so the row is dropped.
                    if (!string.IsNullOrWhiteSpace(debit))
                        t.Amount = -Convert.ToDecimal(debit.Replace("$", "").Replace(",", ""));
                    else
                        t.Amount = Convert.ToDecimal(credit.Replace("$", "").Replace(",", ""));
                    t.Number = "";
                    t.Category = account;
                    tx.Add(t);
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return tx;
        }

        public ResponsePair NavigateLink(string link)
        {
            if (this._doc == null)
            {
                return new ResponsePair(false, "Web page document is empty");
            }
            // The link count is taken before the pause and goes into the failure message.
            string linklist = "links count:" + _doc.links.length;
            // With no links, one two-second pause is made before the links are read again.
            if(this._doc.links.length==0)//Give it another try!
            {
                System.Threading.Thread.Sleep(2000);
            }
            foreach (mshtml.IHTMLElement navlink in this._doc.links)
            {
                // The first link whose text matches exactly is clicked; after a one-second pause,
                // success is returned without re-reading _doc.
                if (navlink.innerText==link)
                {
                    navlink.click();
                    System.Threading.Thread.Sleep(1000);
                    return new ResponsePair(true);
                }
            }
            return new ResponsePair(false, "can't find link: "+link+"\n"+linklist);
        }

        /// <summary>
        /// Special method for a link hiding within span tags
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        protected ResponsePair ClickSpanLink(string link)
        {

            // Every span is cast and compared by exact text. The first match is clicked with no
            // pause, and the failure message reads "No next page" whatever text was sought.
            foreach (mshtml.HTMLSpanElement navlink in this._doc.getElementsByTagName("span"))
            {
                if (navlink.innerText == link)
                {
                    navlink.click();
                    return new ResponsePair(true);
                }
            }
            return new ResponsePair(false, "No next page");
        }

    }
}
