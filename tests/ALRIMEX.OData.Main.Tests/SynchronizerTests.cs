/*
 * Runs the synchronizer end to end. IxnedorServices.Program is started on port 58095 with a
 * temporary JSON file of setup records, Bridge forwards HTTP on port 58080 to the in-memory OData
 * service, and Synchronize runs one synchronization on its own thread and returns its log. The
 * test first seeds rights, a region and an account format. It then runs twice and expects
 * creations followed by no changes, edits records in the service, runs twice more and expects one
 * update per edited set followed by none. Finally it reads the results back over OData and through
 * the repositories, and in finally it closes both servers and deletes the file.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using AlreDor.BL.SyncManagement;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;

namespace ALRIMEX.OData.Main.Tests
{
    /// <summary>AlreDor.BL's synchronizer through this service (in memory, behind a loopback listener) and the IXNEDOR stand-in.</summary>
    public partial class ODataServiceTests
    {
        [TestMethod]
        public void Synchronizer_CreatesTheIxnedorSetupThroughTheService_AndChangesNothingOnTheNextRun()
        {
            // Each of the tag's last three characters becomes the letter that many places after
            // 'A'; for a tag ending "407", the currency code is "EAH".
            var ccy = new string(_tag.Substring(_tag.Length - 3).Select(c => (char)('A' + c - '0')).ToArray());
            // Each code is the tag plus a letter, so this run's records cannot clash with those of
            // earlier runs.
            var (cty, bank, branch, company, format, account) = (_tag + "Y", _tag + "K", _tag + "R", _tag + "C", _tag + "F", _tag + "N");
            // The same address and contact objects are inserted into both the branch and the
            // company records.
            var address = "{\"StreetAddress1\":\"1 Main St\",\"StreetAddress2\":\"\",\"City\":\"Paris\",\"ZipCode\":\"75001\",\"Area\":\"\",\"CountryCode\":\"" + cty + "\"}";
            var contact = "{\"Name\":\"Ann\",\"Department\":\"\",\"Email\":\"ann@example.org\",\"Phone\":\"123\",\"Fax\":\"\"}";
            var data = Path.GetTempFileName();
            // The format's ID is the number formed by the tag's last eight characters, so a tag
            // ending "00012345" gives 12345, and its Code matches the account format seeded below.
            File.WriteAllText(data, "{\"Currency\":[{\"Code\":\"" + ccy + "\",\"Description\":\"Currency " + ccy + "\",\"DecimalPlaces\":2}]," +
                "\"Country\":[{\"Code\":\"" + cty + "\",\"CountryName\":\"Country " + cty + "\",\"CurrencyCode\":\"" + ccy + "\"}]," +
                "\"Bank\":[{\"Code\":\"" + bank + "\",\"Description\":\"Bank " + bank + "\"}]," +
                "\"Branch\":[{\"Code\":\"" + branch + "\",\"Description\":\"Branch " + branch + "\",\"BankCode\":\"" + bank + "\",\"BicCode\":\"BNPAFRPP\",\"Address\":" + address + ",\"Contact\":" + contact + "}]," +
                "\"Company\":[{\"Code\":\"" + company + "\",\"Description\":\"Company " + company + "\",\"CorpIDCode\":\"\",\"DIN_Code\":\"D" + _tag + "\",\"OtherIdentifier\":\"\",\"WebAddress\":\"\",\"Address\":" + address + ",\"Contact\":" + contact + "}]," +
                "\"BankAccount\":[{\"AccountCode\":\"" + account + "\",\"Description\":\"Account " + account + "\",\"BranchCode\":\"" + branch + "\",\"CompanyCode\":\"" + company + "\",\"CurrencyCode\":\"" + ccy +
                "\",\"BankAccountIDs\":[{\"IsDefault\":true,\"Items\":[{\"ItemType\":\"Iban\",\"ElectronicValue\":\"FR7630004ABC12345678\"},{\"ItemType\":\"Local\",\"ElectronicValue\":\"30004ABC12345678\"}]," +
                "\"BafFormat\":{\"ID\":" + int.Parse(_tag.Substring(_tag.Length - 8)) + ",\"Code\":\"" + format + "\",\"Description\":\"Format " + format + "\",\"CountryCode\":\"" + cty + "\"}}]}]}");
            // As the user sets them up: the region the synchronizer gives IXNEDOR's companies, the account format (with its
            // IBAN and BBAN formulas, which IXNEDOR's formats do not carry) that IXNEDOR's format is linked to by code, and the service's user's
            // rights on the setup entities (a role of every default policy, as ALRIMEX.Web.Main's run.sh gives its first user).
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var session = IocContainer.Get<ISessionHelper>();
                // All the seeding runs in one transaction; each flush writes the previous step so
                // that the next step's queries can read it.
                session.BeginTransaction();
                IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
                session.Flush();
                var policies = IocContainer.Get<ISecurityPoliciesRepository>();
                policies.SynchronizeDefaultSecPoliciesWithDB();
                session.Flush();
                var role = new UserRole { Code = "SYNC" + _tag, Description = "Synchronization" };
                // The role receives every security policy found after the sync, which gives the
                // service's user its rights on the setup entities.
                role.SecurityPolicies.UnionWith(policies.Queryable.ToList());
                IocContainer.Get<IRepository<UserRole, int>>().Update(role);
                // ODATA1 is the user whose credentials the OData reads below use.
                var user = IocContainer.Get<IUserRepository>().ByCode("ODATA1", false);
                user.Entity.UserRoles.Add(role);
                IocContainer.Get<IUserRepository>().Update(user);
                var regions = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.CountryRegion, short>>();
                // The region is created only when no DEFAULT region exists, so repeated runs do
                // not add a duplicate.
                if (!regions.Queryable.Any(r => r.Code == "DEFAULT"))
                    regions.Update(new BRADEREX.GeneralSetup.BL.CountryRegion { Code = "DEFAULT", Description = "Default region" });
                // This format has the same code as the JSON's format, so the first run updates it
                // rather than creating one.
                IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.AccountFormat, short>>().Update(new BRADEREX.GeneralSetup.BL.AccountFormat
                    { Code = format, Description = "Format " + format, IBANFormat = "ISO[2,'FR']CD[2,N]BC[5,N]AN[11,NU]", BBANFormat = "BC[5,N]AN[11,NU]" });
                session.CommitTransaction();
            }
            var ixnedor = IxnedorServices.Program.Start(58095, data);
            var listener = Bridge("http://127.0.0.1:58080/");
            try
            {
                // Two runs back to back: the first must create every set, and the second must find
                // nothing to do.
                var first = Synchronize();
                var second = Synchronize();

                // Any "Error:" in either log fails the test, and the message shows both logs.
                StringAssert.DoesNotMatch(first + second, new System.Text.RegularExpressions.Regex("Error:"), first + second);
                foreach (var set in new[] { "Currency", "Country", "Bank", "BankBranchDto", "BankBranchContactDto", "CompanyDto", "Account" })
                {
                    // Every set must log exactly "1 created, 0 updated" on the first run and "0
                    // created, 0 updated" on the second.
                    StringAssert.Contains(first, set + ": 1 created, 0 updated.", first);
                    StringAssert.Contains(second, set + ": 0 created, 0 updated.", second);
                }
                StringAssert.Contains(first, "AccountFormat: 0 created, 1 updated.", first); // linked by code (not to IXNEDOR's country: an update sends no navigation property)
                StringAssert.Contains(second, "AccountFormat: 0 created, 0 updated.", second);
                // Changed in the service (as on the site), each record with lists is updated back by the next run, what its mapping leaves out (the branch's
                // net address) kept as stored (the branch's update sent its lists as null: refused); the run after changes nothing.
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    // These edits are made through the service's repositories; Currency, Country
                    // and Account are left unchanged, so they are not in the list checked after
                    // the next runs.
                    Change<BRADEREX.GeneralSetup.BL.Bank, int>(b => b.Code == bank, b => b.Description = "Changed");
                    // The net address added here is checked at the end to confirm that updating
                    // the branch keeps it.
                    Change<BRADEREX.GeneralSetup.BL.BankBranch, int>(b => b.Code == branch, b => { b.Description = "Changed"; b.NetAddresses.Add(new BRADEREX.GeneralSetup.BL.NetAddressBB
                        { Owner = b, Address = "www.example.org", Type = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.NetAddressType, short>>().Queryable.First() }); });
                    Change<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(c => c.Branch.Code == branch, c => c.Contact.Department = "Changed");
                    Change<BRADEREX.GeneralSetup.BL.Company, int>(c => c.Code == company, c => c.Description = "Changed");
                    Change<BRADEREX.GeneralSetup.BL.AccountFormat, short>(f => f.Code == format, f => f.Description = "Changed");
                }
                // After the edits, the third run must update each edited set once and the fourth
                // must change nothing.
                var (third, fourth) = (Synchronize(), Synchronize());
                StringAssert.DoesNotMatch(third + fourth, new System.Text.RegularExpressions.Regex("Error:"), third + fourth);
                foreach (var set in new[] { "Bank", "BankBranchDto", "BankBranchContactDto", "CompanyDto" })
                {
                    StringAssert.Contains(third, set + ": 0 created, 1 updated.", third);
                    StringAssert.Contains(fourth, set + ": 0 created, 0 updated.", fourth);
                }
                StringAssert.Contains(third, "AccountFormat: 0 created, 1 updated.", third); // its record has no IXNEDOR version
                StringAssert.Contains(fourth, "AccountFormat: 0 created, 0 updated.", fourth);
                // Each filter lacks its closing quote, which the URL below adds. Currency and
                // Country are filtered on Id because their Id is the code, as the company check
                // further down shows.
                foreach (var (set, filter, description) in new[] { ("Currency", "Id eq '" + ccy, "Currency " + ccy), ("Country", "Id eq '" + cty, "Country " + cty),
                    ("Bank", "Code eq '" + bank, "Bank " + bank), ("BankBranchDto", "Code eq '" + branch, "Branch " + branch), ("CompanyDto", "Code eq '" + company, "Company " + company) })
                {
                    // The set is read over HTTP as ODATA1, and the "value" array of the JSON
                    // answer is parsed.
                    var items = (JArray)JObject.Parse(Get($"{set}Set?$filter={filter}'", "ODATA1", "secret-1").Content.ReadAsStringAsync().Result)["value"];
                    // The description must be the JSON's text again, not "Changed", which shows
                    // that the third run wrote the JSON's values back.
                    Assert.AreEqual(description, (string)items.Single()["Description"], set);
                }
                using (IocContainer.BeginScope())
                {
                    var saved = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Company, int>>().Queryable.Single(c => c.Code == company);
                    // The company must be linked to the JSON's country and currency, to the seeded
                    // DEFAULT region and to one identifier built from the JSON's DIN_Code.
                    Assert.AreEqual((cty, ccy, "DEFAULT", "D" + _tag), (saved.Country.Id, saved.Country.Currency.Id, saved.CountryRegion.Code, saved.Identifiers.Single().Identifier.IdentifierCode));
                    var acc = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Account, long>>().Queryable.Single(a => a.Code == account);
                    Assert.AreEqual((company, branch, ccy, format), (acc.AccOwner.Code, acc.Branch.Code, acc.Currency.Id, acc.Format.Code));
                    // Both of the account's identifier items from the JSON must be stored, in any
                    // order.
                    CollectionAssert.AreEquivalent(new[] { "FR7630004ABC12345678", "30004ABC12345678" }, acc.Identifiers.Select(i => i.Value).ToArray());
                    // The net address added in the service must survive the branch's update.
                    Assert.AreEqual("www.example.org", IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BankBranch, int>>().Queryable.Single(b => b.Code == branch).NetAddresses.Single().Address);
                }
            }
            finally
            {
                // This cleanup runs even when an assert fails, so a later run can open the same
                // ports again.
                listener.Close();
                ixnedor.Close();
                File.Delete(data);
            }
        }

        /// <summary>
        /// Single throws unless exactly one entity matches; the change is saved in the caller's
        /// scope.
        /// </summary>
        private static void Change<T, TId>(System.Linq.Expressions.Expression<System.Func<T, bool>> which, System.Action<T> change) where T : class, IEntity<TId> where TId : System.IEquatable<TId>
        {
            var repository = IocContainer.Get<IRepository<T, TId>>();
            var entity = repository.Queryable.Single(which);
            change(entity);
            repository.Update(entity);
        }

        /// <summary>One run on a thread of its own, in a scope and a transaction, as a job runs.</summary>
        private static string Synchronize()
        {
            string log = null;
            // Running on a separate thread gives the synchronization its own scope, apart from the
            // test thread's.
            var run = new Thread(() =>
            {
                using (IocContainer.BeginScope())
                {
                    var session = IocContainer.Get<ISessionHelper>();
                    session.FlushMode = NHibernate.FlushMode.Auto; // the mapping reads the version records the run has just saved
                    session.BeginTransaction();
                    log = Synchronizer.Synchronize();
                    session.CommitTransaction();
                }
            });
            run.Start();
            // Join waits until the thread ends, so log holds the run's result when it is returned.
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
                // The loop stops when listener.Close makes GetContext throw HttpListenerException,
                // which ends the thread.
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                    // The raw URL keeps both path and query, so an OData query such as $filter
                    // reaches the in-memory server unchanged.
                    var request = new HttpRequestMessage(new HttpMethod(ctx.Request.HttpMethod), "http://localhost" + ctx.Request.RawUrl);
                    if (ctx.Request.HasEntityBody)
                        request.Content = new StreamContent(ctx.Request.InputStream);
                    // Host, Expect and Connection are left out. A header the request refuses, such
                    // as Content-Type, goes to the content, and it is dropped when the request has
                    // no body.
                    foreach (var name in ctx.Request.Headers.AllKeys.Except(new[] { "Host", "Expect", "Connection" }))
                        if (!request.Headers.TryAddWithoutValidation(name, ctx.Request.Headers[name]))
                            request.Content?.Headers.TryAddWithoutValidation(name, ctx.Request.Headers[name]);
                    var response = Send(request);
                    ctx.Response.StatusCode = (int)response.StatusCode;
                    ctx.Response.ContentType = response.Content?.Headers.ContentType?.ToString();
                    // The authentication challenges are copied so that the client sees the same
                    // 401 answer the service gave.
                    foreach (var challenge in response.Headers.WwwAuthenticate)
                        ctx.Response.AddHeader("WWW-Authenticate", challenge.ToString());
                    response.Content?.CopyToAsync(ctx.Response.OutputStream).Wait();
                    // Closing the response sends it to the client; the loop then waits for the
                    // next request.
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }
    }
}
