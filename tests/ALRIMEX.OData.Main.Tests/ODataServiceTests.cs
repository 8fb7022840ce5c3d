using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Microsoft.AspNet.OData.Batch;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.OData.Edm;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.OData.Main.MessageHandlers;
using Newtonsoft.Json.Linq;
using Npgsql;

namespace ALRIMEX.OData.Main.Tests
{
    /// <summary>A module's builder: here the imported files, as a DTO entity set.</summary>
    public class IncomingFilesODataBuilder : MiroLin.OData.INextODataBuilder
    {
        public void ConfigureBuilder(Microsoft.AspNet.OData.Builder.ODataConventionModelBuilder builder) =>
            builder.EntitySet<MiroLin.Tech.BL.OData.IncomingFileDto>(EdmModelBuilder.GetConventionEntitySetName(typeof(MiroLin.Tech.BL.OData.IncomingFileDto)));
    }

    /// <summary>
    /// The OData service's pipeline (authentication, controller selection and activation, the OData route) hosted in
    /// memory as WebApiConfig and Application_Start set it up; needs PostgreSQL on 127.0.0.1:55432 (database w016_odata,
    /// created when missing).
    /// </summary>
    [TestClass]
    public class ODataServiceTests
    {
        private static HttpClient _client;

        [ClassInitialize]
        public static void Init(TestContext _)
        {
            using (var c = new NpgsqlConnection("Host=127.0.0.1;Port=55432;Username=postgres;Database=postgres"))
            {
                c.Open();
                if (new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = 'w016_odata'", c).ExecuteScalar() == null)
                    new NpgsqlCommand("CREATE DATABASE w016_odata", c).ExecuteNonQuery();
            }
            LifeStyleConfigurer.Instance = new WebApiLifeStyleConfigurer();
            Model.AssembliesToInspect = MiroLin.Tools.Utils.CreateFilterBasedOnPredicate(ConfigProvider.TenantsConfig.BLModules, a => true);
            Model.InitializeContainer();
            IocContainer.Get<IModelHelper>().InitCfg();

            var config = new HttpConfiguration();
            config.Select().Filter().OrderBy().MaxTop(100).Count();
            var model = IocContainer.Get<IEdmModelBuilder>().Model;
            config.MapODataServiceRoute(WebApiConfig.ODATA_ROUTE_PREFIX, model, new DefaultODataBatchHandler(new HttpServer(config)), IocContainer.Get<IODataEntityReferenceLinkMaterializer>());
            config.MessageHandlers.Add(new ScopeRegistratorMessageHandler(Model.Components));
            config.MessageHandlers.Add(new AuthenticationMessageHandler());
            config.Services.Replace(typeof(IHttpControllerActivator), new NextControllerActivator(Model.Components));
            config.Services.Replace(typeof(IHttpControllerTypeResolver), new NextControllerTypeResolver(Model.Components.Kernel));
            config.Services.Replace(typeof(IHttpControllerSelector), new NextControllerSelector(config, model));
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            _client = new HttpClient(new HttpServer(config));

            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var users = IocContainer.Get<IUserRepository>();
                var user = users.ByCode("ODATA1", false) ?? new EntityWithExtenders<User, int> { Entity = new User { Code = "ODATA1", Name = "OData user" } };
                NNMembershipProvider.ChangePassword(user, null, "secret-1", false);
                if (user.Entity.PasswordHash == null)
                    throw new InvalidOperationException("The test user has another password.");
                users.Update(user);
            }
        }

        private static HttpResponseMessage Get(string url, string user, string password)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/odata/" + url);
            if (user != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            return _client.SendAsync(request).Result;
        }

        [TestMethod]
        public void SignedInUser_ReadsAnEntitySetThroughItsDtoController()
        {
            var response = Get("IncomingFileDtoSet?$top=1", "ODATA1", "secret-1");
            var body = response.Content.ReadAsStringAsync().Result;

            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
            Assert.IsNotNull(JObject.Parse(body)["value"]);
        }

        [TestMethod]
        public void MissingOrWrongCredentials_AreRefusedWithABasicChallenge()
        {
            foreach (var response in new[] { Get("IncomingFileDtoSet", null, null), Get("IncomingFileDtoSet", "ODATA1", "wrong"), Get("IncomingFileDtoSet", "NOBODY", "secret-1") })
            {
                Assert.AreEqual(HttpStatusCode.Unauthorized, response.StatusCode);
                Assert.AreEqual("Basic", response.Headers.WwwAuthenticate.Single().Scheme);
            }
        }
    }
}
