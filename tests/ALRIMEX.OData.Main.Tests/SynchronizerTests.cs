using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using AlreDor.BL.SyncManagement;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using Newtonsoft.Json.Linq;

namespace ALRIMEX.OData.Main.Tests
{
    /// <summary>AlreDor.BL's synchronizer through this service (in memory, behind a loopback listener) and the IXNEDOR stand-in.</summary>
    public partial class ODataServiceTests
    {
        [TestMethod]
        public void Synchronizer_CreatesTheIxnedorBanksThroughTheService_AndSkipsThemOnTheNextRun()
        {
            var code = _tag + "K";
            var data = Path.GetTempFileName();
            File.WriteAllText(data, "{\"Bank\":[{\"Code\":\"" + code + "\",\"Description\":\"Bank " + code + "\"}]}");
            var ixnedor = IxnedorServices.Program.Start(58095, data);
            var listener = Bridge("http://127.0.0.1:58080/");
            try
            {
                var first = Synchronize();
                var second = Synchronize();

                StringAssert.Contains(first, "Bank: 1 created, 0 updated.", first);
                StringAssert.Contains(second, "Bank: 0 created, 0 updated.", second);
                var banks = (JArray)JObject.Parse(Get($"BankSet?$filter=Code eq '{code}'", "ODATA1", "secret-1").Content.ReadAsStringAsync().Result)["value"];
                Assert.AreEqual("Bank " + code, (string)banks.Single()["Description"]);
            }
            finally
            {
                listener.Close();
                ixnedor.Close();
                File.Delete(data);
            }
        }

        /// <summary>One run on a thread of its own, in a scope and a transaction, as a job runs.</summary>
        private static string Synchronize()
        {
            string log = null;
            var run = new Thread(() =>
            {
                using (IocContainer.BeginScope())
                {
                    var session = IocContainer.Get<ISessionHelper>();
                    session.BeginTransaction();
                    log = Synchronizer.Synchronize();
                    session.CommitTransaction();
                }
            });
            run.Start();
            run.Join();
            return log;
        }

        /// <summary>Hands each HTTP request on the prefix to the in-memory server and writes back its answer.</summary>
        private static HttpListener Bridge(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                    var request = new HttpRequestMessage(new HttpMethod(ctx.Request.HttpMethod), "http://localhost" + ctx.Request.RawUrl);
                    if (ctx.Request.HasEntityBody)
                        request.Content = new StreamContent(ctx.Request.InputStream);
                    foreach (var name in ctx.Request.Headers.AllKeys.Except(new[] { "Host", "Expect", "Connection" }))
                        if (!request.Headers.TryAddWithoutValidation(name, ctx.Request.Headers[name]))
                            request.Content?.Headers.TryAddWithoutValidation(name, ctx.Request.Headers[name]);
                    var response = Send(request);
                    ctx.Response.StatusCode = (int)response.StatusCode;
                    ctx.Response.ContentType = response.Content?.Headers.ContentType?.ToString();
                    foreach (var challenge in response.Headers.WwwAuthenticate)
                        ctx.Response.AddHeader("WWW-Authenticate", challenge.ToString());
                    response.Content?.CopyToAsync(ctx.Response.OutputStream).Wait();
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
