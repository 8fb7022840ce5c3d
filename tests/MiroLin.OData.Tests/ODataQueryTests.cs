/*
 * Runs the OData service in memory against a real PostgreSQL database. Init builds the container,
 * prepares the model configuration and maps the OData route with the service's EDM model and batch
 * handler. It also replaces controller selection and activation, so every request reaches
 * NextODataController<ODataNote, int> resolved from the container. The HttpClient wraps an
 * HttpServer, so requests never leave the process. Each test turns off functional-right checks,
 * stores ODataNote rows under a fresh prefix so rows from earlier runs do not match, and checks
 * the status and JSON body of one query.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Microsoft.AspNet.OData.Batch;
using Microsoft.AspNet.OData.Builder;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.OData.Controllers;
using MiroLin.OData.Edm;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using Newtonsoft.Json.Linq;

namespace MiroLin.OData.Tests
{
    /// <summary>Like the batch host's accessor: the tests run outside any ASP.NET request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Stays null unless it is set, since no request exists while the tests run.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Each program brings its security manager; the tests apply no SBy filters.</summary>
    public class NoSBy : MiroLin.BL.Security.SecurityManager
    {
        /// <summary>
        /// Rebuilding the SBy state does nothing, and every context gets token 0.
        /// </summary>
        public override void ReInitializeSBy() { }
        public override int GetTokenForCurrentContext() => 0;
    }

    /// <summary>An entity a module exports to the OData service.</summary>
    [MiroLin.Tools.ClassId("6A1D3E58-9B2C-4F70-8E41-C53B7D0A9F26")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.OData, false, 100)]
    public class ODataNote : Entity<int>
    {
        public virtual string Code { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual decimal? Limit { get; set; }
    }

    /// <summary>The module's builder: its assembly's exported entities go to the model.</summary>
    public class NotesODataBuilder : INextODataBuilder
    {
        public void ConfigureBuilder(ODataConventionModelBuilder builder) { }
    }

    /// <summary>Registers what the OData service's installer does, and the tests' security manager.</summary>
    public class TestInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The open generic controller is handed to Model with a transient lifestyle, so each
            // request gets a fresh controller closed over the entity and key types.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(NextODataController<,>)).LifestyleTransient());
            // The builder is transient; the security manager keeps the container's default
            // lifestyle.
            container.Register(Component.For<INextODataBuilder>().ImplementedBy<NotesODataBuilder>().LifestyleTransient(),
                Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBy>());
        }
    }

    /// <summary>Picks the generic controller for the entity set, as the OData service does.</summary>
    public class EntitySetControllerSelector : DefaultHttpControllerSelector
    {
        private readonly HttpConfiguration _config;
        public EntitySetControllerSelector(HttpConfiguration config) : base(config) { _config = config; }
        /// <summary>
        /// Ignores the request and always returns the descriptor for ODataNoteSet, so that is the
        /// only entity set these tests can reach.
        /// </summary>
        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
            => new HttpControllerDescriptor(_config, "ODataNoteSet", typeof(NextODataController<ODataNote, int>));
    }

    public class ContainerActivator : IHttpControllerActivator
    {
        /// <summary>
        /// Controllers come from the container so that their dependencies are injected, rather than
        /// being created directly from their type.
        /// </summary>
        public IHttpController Create(HttpRequestMessage request, HttpControllerDescriptor descriptor, Type type) => (IHttpController)Model.Components.Resolve(type);
    }

    /// <summary>Needs PostgreSQL on 127.0.0.1:55432 (database postgres; the schema is updated there).</summary>
    [TestClass]
    public class ODataQueryTests
    {
        private static HttpClient _client;

        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,MiroLin.OData");
            Model.InitializeContainer();
            // InitCfg runs once the container exists and before the EDM model is read below.
            IocContainer.Get<IModelHelper>().InitCfg();

            var config = new HttpConfiguration();
            // Turns on $select, $filter, $orderby and $count, and allows $top up to 100, for every
            // route of this configuration.
            config.Select().Filter().OrderBy().MaxTop(100).Count();
            // The batch handler gets its own HttpServer over the same configuration.
            config.MapODataServiceRoute("odata", IocContainer.Get<IEdmModelBuilder>().Model, new DefaultODataBatchHandler(new HttpServer(config)), IocContainer.Get<IODataEntityReferenceLinkMaterializer>());
            // The default selector would look for a controller class named after the entity set,
            // so both services are replaced.
            config.Services.Replace(typeof(IHttpControllerSelector), new EntitySetControllerSelector(config));
            config.Services.Replace(typeof(IHttpControllerActivator), new ContainerActivator());
            // Error details go into the body, and the tests pass that body as the assertion
            // message when the status is not OK.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            _client = new HttpClient(new HttpServer(config));
        }

        [TestMethod]
        public void Query_FilterAndTop_AreAnsweredFromTheDatabase()
        {
            // Eight hex characters from a new GUID set this run's codes apart from rows already in
            // the database.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRepository<ODataNote, int>>();
                foreach (var amount in new[] { 5m, 20m, 30m, 40m })
                    repo.Update(new ODataNote { Code = tag + amount, Amount = amount });

                // Of 5, 20, 30 and 40, the filter keeps 20, 30 and 40; ordering by Amount and
                // taking the top 2 leaves 20 and 30.
                var response = _client.GetAsync($"http://localhost/odata/ODataNoteSet?$filter=startswith(Code,'{tag}') and Amount gt 10&$orderby=Amount&$top=2").Result;
                var body = response.Content.ReadAsStringAsync().Result;

                Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
                // The amounts are read from the value array in the order of the response.
                var values = JObject.Parse(body)["value"].Select(v => (decimal)v["Amount"]).ToArray();
                CollectionAssert.AreEqual(new[] { 20m, 30m }, values);
            }
        }

        [TestMethod]
        public void SavedFilterOnANullableColumn_IsAppliedBeforeTop()
        {
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRepository<ODataNote, int>>();
                foreach (var amount in new[] { 5m, 20m, 30m, 40m })
                    repo.Update(new ODataNote { Code = tag + amount, Amount = amount, Limit = amount });
                var filter = new EntityFilterParameters { Code = "F" + tag, EntityPath = typeof(ODataNote).FullName };
                // The saved filter keeps rows whose Limit is above 25, which are the rows of 30
                // and 40.
                filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New<ODataNote>(n => n.Limit)) { Owner = filter, Operator = FilterOperator.GreaterThan, FilterPropertyValue = "25" });
                IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().Update(filter);

                // filterCode names the saved filter. Applied before $top, it leaves 30 and 40, so
                // the first by Amount is 30; if $top=1 came first, only the row of 5 would remain
                // and the filter would then drop it.
                var response = _client.GetAsync($"http://localhost/odata/ODataNoteSet?filterCode=F{tag}&$filter=startswith(Code,'{tag}')&$orderby=Amount&$top=1").Result;
                var body = response.Content.ReadAsStringAsync().Result;

                Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
                CollectionAssert.AreEqual(new[] { 30m }, JObject.Parse(body)["value"].Select(v => (decimal)v["Amount"]).ToArray(), body);
            }
        }

        [TestMethod]
        public void PropertyOfOneRecord_GoesToGetProperty_AndAMissingRecordIsNotFound()
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Update returns the stored entity, and its generated Id is the key used in the
                // URL.
                var id = IocContainer.Get<IRepository<ODataNote, int>>().Update(new ODataNote { Code = "P", Amount = 7m }).Id;

                // A property path under one key reads just that property, which the body returns
                // under value.
                var response = _client.GetAsync($"http://localhost/odata/ODataNoteSet({id})/Amount").Result;
                var body = response.Content.ReadAsStringAsync().Result;
                Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
                Assert.AreEqual(7m, (decimal)JObject.Parse(body)["value"]);

                // The test expects no stored row to have key -1, so the same path must answer
                // NotFound.
                Assert.AreEqual(HttpStatusCode.NotFound, _client.GetAsync("http://localhost/odata/ODataNoteSet(-1)/Amount").Result.StatusCode);
            }
        }
    }
}
