/*
 * Tests the OData client side of synchronization. ODataServer is an HttpListener on a free
 * loopback port that logs each request as text and replies with the status and JSON of a handler
 * the test supplies. The first test points a ClientRepository at it and checks the filter query it
 * sends, how it handles a 404, and its PATCH update. The second test builds the container from
 * MiroLin.BL, swaps the sync log repository for a Moq mock with no earlier runs, and checks
 * Synchronize's log and run record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlreDor.BL;
using AlreDor.BL.ODataService;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;
using AlreDor.BL.ODataService.Default;
using AlreDor.BL.SyncManagement;
using Castle.MicroKernel.Registration;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using Moq;

namespace AlreDor.BL.Tests
{
    /// <summary>A loopback OData service: answers each request with the test's handler and records "METHOD path?query body".</summary>
    internal sealed class ODataServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();

        public ODataServer(Func<HttpListenerRequest, string, (int, string)> answer)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Uri = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/odata/");
            probe.Stop();
            _listener.Prefixes.Add(Uri.ToString());
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // Once Dispose closes the listener, GetContext throws and the thread ends.
                    try { ctx = _listener.GetContext(); } catch { return; }
                    var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    // Unescaping keeps the log readable, so a query reads $filter=((Id eq 'EUR'));
                    // Trim drops the trailing space when the body is empty.
                    lock (Requests) Requests.Add($"{ctx.Request.HttpMethod} {Uri.UnescapeDataString(ctx.Request.Url.PathAndQuery)} {body}".Trim());
                    var (status, json) = answer(ctx.Request, body);
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "application/json";
                    // Disposing the writer closes the output stream, which ends the response.
                    using (var w = new StreamWriter(ctx.Response.OutputStream)) w.Write(json);
                }
            }) { IsBackground = true }.Start();
        }

        public Uri Uri { get; }
        public void Dispose() => _listener.Close();
    }

    [TestClass]
    public class SyncTests
    {
        [TestMethod]
        public void ClientRepository_FiltersGetsAndUpdatesOverOData()
        {
            // PATCH echoes its body with Ver 3 raised to 4 in either JSON spacing; the key 'XXX'
            // gets a 404 error body; every other request gets one EUR currency at version 3.
            using (var server = new ODataServer((req, body) =>
                       req.HttpMethod == "PATCH" ? (200, body.Replace("\"Ver\": 3", "\"Ver\": 4").Replace("\"Ver\":3", "\"Ver\":4"))
                       : req.Url.AbsolutePath.EndsWith("('XXX')") ? (404, "{\"error\":{\"message\":\"not found\"}}")
                       : (200, "{\"value\":[{\"Id\":\"EUR\",\"Ver\":3,\"Description\":\"Euro\",\"DecimalsNumber\":2}]}")))
            {
                var repository = new ClientRepository<Currency, string>(new Container(server.Uri), null);

                var euro = repository.Queryable.Where(c => c.Id == "EUR").AsEnumerable().FirstOrDefault();
                Assert.AreEqual("Euro", euro.Description);
                Assert.AreEqual("GET /odata/CurrencySet?$filter=((Id eq 'EUR'))", server.Requests[0]);

                // The 404 must come back from Get as null, not as an exception.
                Assert.IsNull(repository.Get("XXX"));

                euro.Description = "Euro (EUR)";
                repository.Update(euro);
                // Requests[1] is the lookup of XXX, so the update is the third request.
                StringAssert.StartsWith(server.Requests[2], "PATCH /odata/CurrencySet('EUR')");
                StringAssert.Contains(server.Requests[2], "Euro (EUR)");
                // Ver 4 can only come from the echoed PATCH reply, so Update must read the
                // response back into the entity.
                Assert.AreEqual(4, euro.Ver);
            }
        }

        [TestMethod]
        public void Synchronize_WithoutServiceAddress_LogsTheErrorAndRecordsTheRun()
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL");
            Model.InitializeContainer();
            var runs = new Mock<IRepository<SyncLogInfo, long>>();
            runs.Setup(r => r.Queryable).Returns(new List<SyncLogInfo>().AsQueryable());
            // The mock, registered as default, has an empty run history, which yields the
            // first-launch line, and it counts the Update call that records the run.
            Model.Components.Register(Component.For<IRepository<SyncLogInfo, long>>().Instance(runs.Object).IsDefault());

            var log = Synchronizer.Synchronize();

            StringAssert.Contains(log, "Synchronization started(first launch).");
            StringAssert.Contains(log, "Error: ");
            StringAssert.Contains(log, "Synchronization completed.");
            runs.Verify(r => r.Update(It.IsAny<SyncLogInfo>()), Times.Once);
            Assert.ThrowsException<ArgumentNullException>(() => Synchronizer.Synchronize(true));
        }
    }
}
