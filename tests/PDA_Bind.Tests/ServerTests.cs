/*
 * Starts an HTTP listener on a free local port and writes its address into url.ini. It then checks
 * the request ExecSQL sends and how the reply is parsed. Reply answers a single request on a
 * worker thread and returns what it received, so the test awaits it only after getrs returns.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace PDA_Bind.Tests
{
    /// <summary>ExecSQL asks the server named in url.ini, here a listener on this machine.</summary>
    public class ServerTests
    {
        /// <summary>
        /// GetContext blocks until one request arrives, so it runs inside Task.Run. The returned
        /// string is the URL query and the body, joined by a space.
        /// </summary>
        private static Task<string> Reply(HttpListener listener, string text)
        {
            return Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                string asked = ctx.Request.Url.Query + " " + new StreamReader(ctx.Request.InputStream).ReadToEnd();
                byte[] body = Encoding.UTF8.GetBytes(text);
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
                return asked;
            });
        }

        [Fact]
        public async Task GetrsReadsTheTableOfAnOkAnswerOnlyAndAnEmptyNumberAsNull()
        {
            // Binding to port 0 lets the system pick a free port, which is released at once so
            // HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string ini = Path.Combine(LormeLor.GetAppPath(), "url.ini");
            File.WriteAllText(ini, "127.0.0.1:" + port + "\n");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                string fields = "name\u0003code\u0002dataType\u0003string\u0002columnType\u0003string\u0001name\u0003count\u0002dataType\u0003int\u0002columnType\u0003number";
                // The OK reply carries three rows. B3 has an empty count, which is expected to
                // come back as DBNull.
                Task<string> asked = Reply(listener, "OK\u0006DataTable\u0007dtb1\u0007" + fields + "\u0007B1\u000210\u0001B2\u000220\u0001B3\u0002");
                ExecSQL ok = new ExecSQL("code=T1", "query", "tray");
                ok.getrs();
                // The process and action types go into the query string, and the first constructor
                // argument goes into the body.
                Assert.Equal("?processType=query&actionType=tray code=T1", await asked);
                Assert.True(ok.res);
                Assert.Equal(3, ok.xdt.Rows.Count);
                Assert.Equal("B2", ok.xdt.Rows[1]["code"]);
                Assert.Equal(20, ok.xdt.Rows[1]["count"]);
                Assert.Equal(DBNull.Value, ok.xdt.Rows[2]["count"]);

                // A reply that starts with ERR instead of OK must leave res false.
                Task<string> again = Reply(listener, "ERR\u0006text\u0007msg\u0007no");
                ExecSQL refused = new ExecSQL("code=T1", "query", "tray");
                refused.getrs();
                await again;
                Assert.False(refused.res);
            }
            finally
            {
                // In finally, so the listener closes and url.ini is removed even when an assertion
                // fails.
                listener.Close();
                File.Delete(ini);
            }
        }
    }
}
