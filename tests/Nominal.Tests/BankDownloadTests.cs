/*
 * Serves a handful of fixed HTML pages from an HttpListener on a loopback port and drives the St
 * George and CommBank connectors of the AccountingProject assembly against them, entirely through
 * reflection. Serve answers each request from Pages by exact path and query. Connector builds a
 * connector from its class name and constructor arguments, and Call and Result invoke its public
 * methods and unpack the result field of their answers. ReadStatement runs the statement download
 * on a pool thread under a 60-second limit, so paging that never stops fails the test instead of
 * hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using QifApi.Transactions;
using Xunit;

namespace Nominal.Tests
{
    /// <summary>
    /// Bank downloads as WinIBanking runs them, through the browser stand-in, against banks served
    /// on 127.0.0.1: statements of two pages are read to their end, and once.
    /// </summary>
    public class BankDownloadTests
    {
        /// <summary>
        /// Statement table template: {0} takes the row markup, which follows a header row of Date,
        /// Description, Debit and Credit.
        /// </summary>
        const string Rows = "<table><tr><td>Date</td><td>Description</td><td>Debit</td><td>Credit</td></tr>{0}</table>";

        /// <summary>
        /// Keyed by path and query exactly as requested. Each bank's page 1 links to page 2 through
        /// a "Next &gt;" span, and page 2 has no such link, which is where paging must stop. St
        /// George rows put the amount in a debit or a credit column, so Coffee's $12.50 debit is
        /// expected as -12.50, and Interest's blank (&amp;nbsp;) debit with a $3.10 credit as 3.10;
        /// NetBank rows carry a signed amount.
        /// </summary>
        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            ["/stgeorge/welcome.jsp"] = "<form method='post' action='/stgeorge/logon'><input id='accessNumber' name='accessNumber'>" +
                "<input id='securityNumber' name='securityNumber'><input id='internetPassword' name='internetPassword' type='password'>" +
                "<input name='logonButton' type='submit' value='Log on'></form>",
            ["/stgeorge/logon"] = "<table><tr><td class='accountName'><a href='/stgeorge/statement?page=1'> Complete Freedom </a></td></tr></table>",
            ["/stgeorge/statement?page=1"] = string.Format(Rows, "<tr><td>2024-03-05</td><td>Coffee</td><td>$12.50</td><td></td></tr>" +
                "<tr><td>2024-03-06</td><td>Salary</td><td></td><td>$1,200.00</td></tr><tr><td>2024-03-06</td><td>Interest</td><td>&nbsp;</td><td>$3.10</td></tr>") +
                "<a href='/stgeorge/statement?page=2'><span>Next &gt;</span></a>",
            ["/stgeorge/statement?page=2"] = string.Format(Rows, "<tr><td>2024-03-07</td><td>Rent</td><td>$400.00</td><td></td></tr>"),
            // NetBank's accounts page, reached after signing in, and a statement that pages with a "Next >" span.
            ["/netbank/home"] = "<a href='/netbank/home'>My home</a><a href='/netbank/statement?page=1'>Smart Access</a>",
            ["/netbank/statement?page=1"] = "<table><tbody id='transactionsTableBody'><tr><td>2024-03-05</td><td></td><td>Coffee</td><td>-12.50</td><td></td></tr>" +
                "<tr><td>2024-03-06</td><td></td><td>Salary</td><td>1,200.00</td><td>March</td></tr></tbody></table><a href='/netbank/statement?page=2'><span>Next &gt;</span></a>",
            ["/netbank/statement?page=2"] = "<table><tbody id='transactionsTableBody'><tr><td>2024-03-07</td><td></td><td>Rent</td><td>-400.00</td><td></td></tr></tbody></table>",
        };

        static object Call(object o, string method, params object[] args)
        {
            // The method is chosen by name and by the arguments' runtime types, so no argument may
            // be null.
            return o.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, args.Select(a => a.GetType()).ToArray()).Invoke(o, args);
        }

        /// <summary>
        /// Reads a public field named result from the returned object and casts it to bool.
        /// </summary>
        static bool Result(object pair) { return (bool)pair.GetType().GetField("result").GetValue(pair); }

        /// <summary>Serves Pages on a free port of 127.0.0.1 and returns its address.</summary>
        static string Serve(HttpListener server)
        {
            // Binding port 0 and reading the endpoint back finds a port that is free at that
            // moment; the TcpListener is stopped so HttpListener can take the port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext c;
                    // GetContext throws HttpListenerException once the listener is stopped, which
                    // ends the loop.
                    try { c = server.GetContext(); } catch (HttpListenerException) { return; }
                    string body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
                    string page;
                    // Signing in answers the accounts page only for the credentials the connector was given.
                    if (!Pages.TryGetValue(c.Request.Url.PathAndQuery, out page) || (c.Request.HttpMethod == "POST") !=
                        (body == "accessNumber=12345678&securityNumber=4321&internetPassword=s3cret&logonButton=Log+on"))
                        page = "";
                    // Every answer, even a blank one, is wrapped in html and body elements.
                    byte[] html = Encoding.UTF8.GetBytes("<html><body>" + page + "</body></html>");
                    c.Response.ContentType = "text/html";
                    c.Response.OutputStream.Write(html, 0, html.Length);
                    c.Response.Close();
                }
            });
            return "http://127.0.0.1:" + port;
        }

        static List<BasicTransaction> ReadStatement(object connector, string account)
        {
            var tx = new List<BasicTransaction>();
            // The connector fills tx on a pool thread, and the wait limits the read to 60 seconds.
            var read = Task.Run(() => Call(connector, "GetAccountTransactions", account, tx));
            Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "the statement's paging never ended");
            // The call's own result flag must also be true.
            Assert.True(Result(read.Result));
            return tx;
        }

        static object Connector(string name, params object[] args)
        {
            // Looks the class up by name in the assembly that defines AccountingProject.globalvars
            // and picks the constructor that matches args.
            return Activator.CreateInstance(typeof(AccountingProject.globalvars).Assembly.GetType("AccountingProject." + name), args);
        }

        [Fact]
        public void StGeorgeStatementOfTwoPagesIsReadToItsEnd()
        {
            var server = new HttpListener();
            // The access number, security number and password are the ones Serve's logon check
            // accepts.
            object stg = Connector("STGConnector", Serve(server) + "/stgeorge/welcome.jsp", "12345678", "4321", "s3cret", false);
            try
            {
                Assert.True(Result(Call(stg, "StartBrowser")));
                Call(stg, "WaitForPage");
                Assert.True(Result(Call(stg, "Login")));
                Call(stg, "WaitForPage");
                // The spaces around the link text are dropped from the account name.
                Assert.Equal(new[] { "Complete Freedom" }, (List<string>)Call(stg, "ListAccounts"));

                var tx = ReadStatement(stg, "Complete Freedom");
                // Three rows from page 1 and one from page 2, in page order, each read once.
                Assert.Equal(new[] { "Coffee", "Salary", "Interest", "Rent" }, tx.Select(t => t.Payee));
                // Debits come back negative and credits positive, including the comma-grouped
                // $1,200.00.
                Assert.Equal(new[] { -12.50m, 1200m, 3.10m, -400m }, tx.Select(t => t.Amount));
                Assert.Equal(new DateTime(2024, 3, 7), tx[3].Date);
            }
            finally
            {
                // Stopping the listener makes GetContext throw, which ends Serve's loop.
                Call(stg, "QuitBrowser");
                server.Stop();
            }
        }

        [Fact]
        public void CommBankStatementPagedWithASpanIsReadOnce()
        {
            var server = new HttpListener();
            // The CommBank run starts on the accounts page and has no login step; the home page
            // also links to itself.
            object cba = Connector("CBAConnector", Serve(server) + "/netbank/home", "12345678", "s3cret", false);
            try
            {
                Assert.True(Result(Call(cba, "StartBrowser")));
                Call(cba, "WaitForPage");
                // Three payees, each once: page 2 is fetched a single time, and paging stops
                // there.
                Assert.Equal(new[] { "Coffee", "Salary", "Rent" }, ReadStatement(cba, "Smart Access").Select(t => t.Payee));
            }
            finally
            {
                Call(cba, "QuitBrowser");
                server.Stop();
            }
        }
    }
}
