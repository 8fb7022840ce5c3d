/*
 * Starts a test server in-process on a free loopback port, then writes the client's configuration
 * so that all three service hosts point at it over plain http. The tests sign in and check that
 * requests carry the session, that a server refusal reaches the caller as an exception with the
 * status text, and that a wrong password is refused.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Sage.fcs.client;
using Sage.fcs.client.Public;

namespace Sage.fcs.client.Tests
{
    [TestClass]
    public class SageFcsClientTests
    {
        static HttpListener s_oServer;

        [ClassInitialize]
        public static void StartServer(TestContext p_oContext)
        {
            // Port 0 lets the system pick a free port. The listener is stopped right away so the
            // server can bind that port.
            TcpListener l_oFree = new TcpListener(IPAddress.Loopback, 0);
            l_oFree.Start();
            int l_iPort = ((IPEndPoint)l_oFree.LocalEndpoint).Port;
            l_oFree.Stop();
            s_oServer = SageFcsServer.Program.Start(l_iPort, "ALICE", "secret", "WG1");
            string l_strUrl = "http://127.0.0.1:" + l_iPort;
            // Only the http hosts are filled in, and securitylevel is "http", so the https entries
            // are left empty.
            new SageFcsClient().SetConfigFile(new ConfigFileReq
            {
                securitylevel = "http", http_servicehost_SCASServer = l_strUrl, http_servicehost_SCPSServer = l_strUrl, http_servicehost_SCDTSServer = l_strUrl,
                https_servicehost_SCASServer = "", https_servicehost_SCPSServer = "", https_servicehost_SCDTSServer = "", autogeneratecertificate = "true",
                serialnumber = "", apifmtresponsetimeout = "900", apifmtbasetimetry = "2", apifmtpdfviewer = "none", apifmtprinter = "none",
            });
        }

        [ClassCleanup]
        public static void StopServer() => s_oServer.Stop();

        static SageFcsClient SignedIn()
        {
            SageFcsClient l_oClient = new SageFcsClient();
            // SignedIn returns a client already logged in through standard authentication.
            l_oClient.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "alice", password = "secret" });
            return l_oClient;
        }

        [TestMethod]
        public void RequestsAfterLoginCarryTheTokenHeaders()
        {
            FunctionRightsRep l_oRep = (FunctionRightsRep)SignedIn().FunctionRights(new FunctionRightsReq { level = FunctionRightsLevel.CURRENTUSER, functions = new[] { "ADMIN" } });

            // The functions come back as an object array, and its first entry is cast to
            // FuncRight.
            FuncRight l_oRight = (FuncRight)((object[])l_oRep.functions)[0];
            Assert.AreEqual("ADMIN", l_oRight.function);
            Assert.IsTrue(l_oRight.right);
        }

        [TestMethod]
        public void ServerRefusalBecomesTheClientError()
        {
            SageFcsClient l_oClient = SignedIn();
            // Disconnect ends the session, so the next session check is refused.
            l_oClient.Disconnect();

            Exception l_oError = Assert.Throws<Exception>(() => l_oClient.CheckSession());
            Assert.AreEqual("403 Forbidden", l_oError.Message);
            // The literal is larger than int.MaxValue, so the unchecked cast wraps it to the
            // negative int that HResult holds.
            Assert.AreEqual(unchecked((int)3221226499), l_oError.HResult);
        }

        [TestMethod]
        public void WrongPasswordIsRefused()
        {
            SageFcsClient l_oClient = new SageFcsClient();

            Exception l_oError = Assert.Throws<Exception>(() => l_oClient.DoLogin(new LoginReq { mode = LoginMode.STANDARD_AUTH, workgroup = "WG1", user = "alice", password = "Secret" }));
            Assert.AreEqual("Invalid user or password.", l_oError.Message);
            // A failed login leaves the client without a token.
            Assert.IsNull(l_oClient.Token);
        }
    }
}
