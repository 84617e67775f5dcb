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
    /// The St George download as WinIBanking runs it, through the browser stand-in, against a bank
    /// served on 127.0.0.1: sign in, list the accounts, read a statement of two pages.
    /// </summary>
    public class BankDownloadTests
    {
        const string Rows = "<table><tr><td>Date</td><td>Description</td><td>Debit</td><td>Credit</td></tr>{0}</table>";

        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            ["/stgeorge/welcome.jsp"] = "<form method='post' action='/stgeorge/logon'><input id='accessNumber' name='accessNumber'>" +
                "<input id='securityNumber' name='securityNumber'><input id='internetPassword' name='internetPassword' type='password'>" +
                "<input name='logonButton' type='submit' value='Log on'></form>",
            ["/stgeorge/logon"] = "<table><tr><td class='accountName'><a href='/stgeorge/statement?page=1'> Complete Freedom </a></td></tr></table>",
            ["/stgeorge/statement?page=1"] = string.Format(Rows, "<tr><td>2024-03-05</td><td>Coffee</td><td>$12.50</td><td></td></tr>" +
                "<tr><td>2024-03-06</td><td>Salary</td><td></td><td>$1,200.00</td></tr>") +
                "<a href='/stgeorge/statement?page=2'><span>Next &gt;</span></a>",
            ["/stgeorge/statement?page=2"] = string.Format(Rows, "<tr><td>2024-03-07</td><td>Rent</td><td>$400.00</td><td></td></tr>"),
        };

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, args.Select(a => a.GetType()).ToArray()).Invoke(o, args);
        }

        static bool Result(object pair) { return (bool)pair.GetType().GetField("result").GetValue(pair); }

        [Fact]
        public void StGeorgeStatementOfTwoPagesIsReadToItsEnd()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/stgeorge/");
            server.Start();
            Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext c;
                    try { c = server.GetContext(); } catch (HttpListenerException) { return; }
                    string body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
                    string page;
                    // Signing in answers the accounts page only for the credentials the connector was given.
                    if (!Pages.TryGetValue(c.Request.Url.PathAndQuery, out page) || (c.Request.HttpMethod == "POST") !=
                        (body == "accessNumber=12345678&securityNumber=4321&internetPassword=s3cret&logonButton=Log+on"))
                        page = "";
                    byte[] html = Encoding.UTF8.GetBytes("<html><body>" + page + "</body></html>");
                    c.Response.ContentType = "text/html";
                    c.Response.OutputStream.Write(html, 0, html.Length);
                    c.Response.Close();
                }
            });
            Type type = typeof(AccountingProject.globalvars).Assembly.GetType("AccountingProject.STGConnector");
            object stg = Activator.CreateInstance(type, "http://127.0.0.1:" + port + "/stgeorge/welcome.jsp", "12345678", "4321", "s3cret", false);
            try
            {
                Assert.True(Result(Call(stg, "StartBrowser")));
                Call(stg, "WaitForPage");
                Assert.True(Result(Call(stg, "Login")));
                Call(stg, "WaitForPage");
                Assert.Equal(new[] { "Complete Freedom" }, (List<string>)Call(stg, "ListAccounts"));

                var tx = new List<BasicTransaction>();
                var read = Task.Run(() => Call(stg, "GetAccountTransactions", "Complete Freedom", tx));
                Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "the statement's paging never ended");
                Assert.True(Result(read.Result));
                Assert.Equal(new[] { "Coffee", "Salary", "Rent" }, tx.Select(t => t.Payee));
                Assert.Equal(new[] { -12.50m, 1200m, -400m }, tx.Select(t => t.Amount));
                Assert.Equal(new DateTime(2024, 3, 7), tx[2].Date);
            }
            finally
            {
                Call(stg, "QuitBrowser");
                server.Stop();
            }
        }
    }
}
