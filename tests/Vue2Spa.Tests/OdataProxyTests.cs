using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http.Testing;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Vue2Spa.Tests {
	[TestClass]
	public sealed class OdataProxyTests {
		/// <summary>
		/// Shared by all tests: it is created in Init and disposed in Cleanup.
		/// </summary>
		private static WebApplicationFactory<Program> _factory;

		[ClassInitialize]
		public static void Init(TestContext _) {
			// Not Development: that branch needs the webpack front end; HTTPS keeps the redirection out of the way.
			_factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseEnvironment("Production"));
			_factory.Server.PreserveExecutionContext = true; // lets Flurl's HttpTest see the controller's call
		}

		[ClassCleanup]
		public static void Cleanup() => _factory.Dispose();

		private static HttpClient Client(string authorization = null) {
			// Each call makes a fresh client, so headers added for one test do not leak into
			// another.
			var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { BaseAddress = new System.Uri("https://localhost") });
			if (authorization != null) client.DefaultRequestHeaders.Add("Authorization", authorization);
			return client;
		}

		[TestMethod]
		public async Task AuthorizedCallIsForwardedWithQueryAndHeaders() {
			using var http = new HttpTest();
			http.RespondWith("{\"value\":[1]}");
			var client = Client("Bearer abc");
			client.DefaultRequestHeaders.Add("Accept-Language", "fr");
			// The query string is expected to reach the back end unchanged, encoded space
			// included.
			var response = await client.GetAsync("/odata/Accounts?$top=2&$filter=Id%20eq%201");
			Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
			Assert.AreEqual("application/json", response.Content.Headers.ContentType.MediaType);
			Assert.AreEqual("{\"value\":[1]}", await response.Content.ReadAsStringAsync());
			http.ShouldHaveCalled("http://127.0.0.1:8080/odata/Accounts?$top=2&$filter=Id%20eq%201")
				.WithHeader("Authorization", "Bearer abc").WithHeader("Accept-Language", "fr").Times(1);
		}

		[TestMethod]
		public async Task CallWithoutAuthorizationGetsExceptionHandlerAnswer() {
			var response = await Client().GetAsync("/odata/Accounts");
			Assert.AreEqual(HttpStatusCode.InternalServerError, response.StatusCode);
			// Without an Authorization header the request ends in the exception handler, whose
			// text is the body; Trim allows for surrounding whitespace.
			Assert.AreEqual("UnAuthorized access", (await response.Content.ReadAsStringAsync()).Trim());
		}

		[TestMethod]
		public async Task UpstreamFailureAnswerHasAddressesCutOut() {
			using var http = new HttpTest();
			http.RespondWith("down", 503);
			var response = await Client("Bearer abc").GetAsync("/odata/Accounts");
			var body = await response.Content.ReadAsStringAsync();
			Assert.AreEqual(HttpStatusCode.InternalServerError, response.StatusCode);
			StringAssert.Contains(body, "503");
			// The upstream 503 must show up in the body, but the back end's address must not.
			Assert.IsFalse(body.Contains("http://") || body.Contains("127.0.0.1"), body);
		}

		[TestMethod]
		public async Task PathLeavingODataRootGets400() {
			using var http = new HttpTest();
			// %5C is an encoded backslash, so this path climbs two levels out of /odata; it must
			// be refused before any call goes out.
			var response = await Client("Bearer abc").GetAsync("/odata/..%5C..%5Cadmin");
			Assert.AreEqual(HttpStatusCode.BadRequest, response.StatusCode);
			http.ShouldNotHaveMadeACall();
		}
	}
}
