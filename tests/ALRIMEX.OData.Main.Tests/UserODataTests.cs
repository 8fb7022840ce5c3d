/*
 * Signs in as ODATA1 and looks that user up in the OData UserSet by code. It then calls the bound
 * AccessPermissions function on the Id from that first reply, so the two requests must run in this
 * order.
 */
using System.Linq;
using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace ALRIMEX.OData.Main.Tests
{
    public partial class ODataServiceTests
    {
        /// <summary>The users' set through the service (UserODataController): the signed-in user in it, and its access permissions.</summary>
        [TestMethod]
        public void UserSet_AnswersUsersAndTheirAccessPermissions()
        {
            var response = Get("UserSet?$filter=Code eq 'ODATA1'", "ODATA1", "secret-1");
            var body = response.Content.ReadAsStringAsync().Result;
            // The body is the assert message, so a failed status shows the server's reply.
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
            // "value" holds the matching entities; Single fails the test unless exactly one user
            // has the code ODATA1.
            var user = (JObject)((JArray)JObject.Parse(body)["value"]).Single();
            Assert.AreEqual("OData user", (string)user["Name"]);

            // The key comes from the first reply, e.g. Id 5 gives
            // UserSet(5)/Default.AccessPermissions(), the function being named through the Default
            // namespace.
            response = Get("UserSet(" + (int)user["Id"] + ")/Default.AccessPermissions()", "ODATA1", "secret-1");
            body = response.Content.ReadAsStringAsync().Result;
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, body);
            Assert.AreEqual("ODATA1", (string)JObject.Parse(body)["UserCode"], body);
        }
    }
}
