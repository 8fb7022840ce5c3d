/*
 * Runs the OData service's own Application_Start outside ASP.NET, then sends requests to its Web
 * API server in memory through an HttpClient, wrapping each in an ASP.NET context as the web host
 * would. The class initializer makes a user ODATA1 with password secret-1 and two address types
 * coded with the run's tag, which the tests query and the synchronizer test reuses.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;

namespace ALRIMEX.OData.Main.Tests
{
    /// <summary>The service's own start (Application_Start), called outside ASP.NET.</summary>
    public class TestStartup : Startup
    {
        /// <summary>
        /// Exposes the service's start to the test.
        /// </summary>
        public void Start() => Application_Start();
    }

    /// <summary>
    /// The OData service as Application_Start sets it up (routes, authentication, controller selection), its Web API
    /// server called in memory; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).
    /// </summary>
    [TestClass]
    public partial class ODataServiceTests
    {
        /// <summary>
        /// A T and the clock's ticks from the tenth digit on, about ten characters, unique per run;
        /// other tests take its last digits for codes.
        /// </summary>
        private static readonly string _tag = "T" + DateTime.Now.Ticks.ToString().Substring(9);
        private static HttpClient _client;

        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Once loaded outside ASP.NET, Mono's System.Web reads the configuration as a web application's, from the
            // application folder: the test folder is that folder (Web.config: App.config copied).
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            new TestStartup().Start();
            // The client hands requests straight to Web API's server, with no network.
            _client = new HttpClient(GlobalConfiguration.DefaultServer);

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var session = IocContainer.Get<ISessionHelper>();
                session.BeginTransaction();
                var users = IocContainer.Get<IUserRepository>();
                var user = users.ByCode("ODATA1", false) ?? new EntityWithExtenders<User, int> { Entity = new User { Code = "ODATA1", Name = "OData user" } };
                // The hash is cleared before the password is set, so a user left by an earlier run
                // gets secret-1 again.
                user.Entity.PasswordHash = null;
                NNMembershipProvider.ChangePassword(user, null, "secret-1", false);
                users.Update(user);
                foreach (var code in new[] { _tag + "A", _tag + "B" })
                    IocContainer.Get<IRepository<AddressType, short>>().Update(new AddressType { Code = code, Description = "Address " + code });
                session.CommitTransaction();
            }
        }

        private static HttpResponseMessage Get(string url, string user, string password)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/odata/" + url);
            if (user != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            return Send(request);
        }

        private static HttpResponseMessage Send(HttpRequestMessage request)
        {
            // The ASP.NET request the web host hands Web API along with it (its routes make links through it).
            var context = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest(request.RequestUri.AbsolutePath.TrimStart('/'), request.RequestUri.Query.TrimStart('?'), System.IO.TextWriter.Null)));
            context.Items["MS_HttpRequestMessage"] = request;
            // Links the request and the context both ways under the keys Web API's web host uses.
            request.Properties["MS_HttpContext"] = context;
            return _client.SendAsync(request).Result;
        }

        [TestMethod]
        public void SignedInUser_QueriesAnEntitySetWithFilterOrderAndTop()
        {
            // Of the two address types coded with the tag, ending in A and B, descending order
            // with top 1 leaves only B.
            var response = Get($"AddressTypeSet?$filter=startswith(Code,'{_tag}')&$orderby=Code desc&$top=1", "ODATA1", "secret-1");
            var body = response.Content.ReadAsStringAsync().Result;

            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
            var values = (JArray)JObject.Parse(body)["value"];
            Assert.AreEqual(1, values.Count, body);
            Assert.AreEqual(_tag + "B", (string)values[0]["Code"]);
        }

        [TestMethod]
        public void MissingOrWrongCredentials_AreRefusedWithABasicChallenge()
        {
            // No header, a wrong password and an unknown user must each get 401 with one Basic
            // challenge.
            foreach (var response in new[] { Get("AddressTypeSet", null, null), Get("AddressTypeSet", "ODATA1", "wrong"), Get("AddressTypeSet", "NOBODY", "secret-1") })
            {
                Assert.AreEqual(HttpStatusCode.Unauthorized, response.StatusCode);
                Assert.AreEqual("Basic", response.Headers.WwwAuthenticate.Single().Scheme);
            }
        }
    }
}
