/*
 * Integration tests for the account authorization module, run against a live database through the
 * IoC container that Init builds once per class. Each test makes a fresh delegation chain with
 * NewDelegation and then reloads it in new scopes through Do, so every status check reads what was
 * stored rather than an object held in memory. Do and NewDelegation each open a container scope
 * and turn off functional right checks for their whole body. Save opens no scope of its own, so it
 * is only called inside one of them.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.AccAuthorization.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Holds whatever is assigned to it; nothing here assigns it, so it reads as null.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>The Account authorization module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public class AccAuthorizationTests
    {
        /// <summary>
        /// Runs once before any test in the class; IocContainer.Get in every helper below needs the
        /// container this builds.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Assigned before InitializeContainer is called on the next lines.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The comma-separated name parts choose which assemblies Model inspects.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.AccAuthorization.BL");
            Model.InitializeContainer();
            // Like every container use here, configuration loading runs inside a scope.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>
        /// The caller keeps the instance that Update returns (NewDelegation reads its Id), not the
        /// one passed in.
        /// </summary>
        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> =>
            IocContainer.Get<IRepository<T, TId>>().Update(entity);

        /// <summary>A submitted delegation on a new account.</summary>
        private static long NewDelegation()
        {
            // The first 8 hex characters of a dashless GUID make the codes differ between calls
            // and runs against the same database.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Reuses a stored EUR currency, or creates it on the first run.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company " + tag });
                var bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = bank });
                var account = Save<Account, long>(new Account { Code = "A" + tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur });
                // The delegation points at this Account2Auth wrapper, not at the Account itself.
                var acc2Auth = Save<Account2Auth, long>(new Account2Auth { Master = account });
                // Only the Id leaves the scope, so each later step loads the delegation again.
                return IocContainer.Get<IAccAuthRepository>().Update(new AccAuth { Account = acc2Auth, Currency = eur, Status = AccAuthStatus.Submitted }).Id;
            }
        }

        /// <summary>
        /// Returns a value so that lambdas can carry results out of the scope; actions with nothing
        /// to return give back 0, as at 217.
        /// </summary>
        private static T Do<T>(Func<IAccAuthRepository, T> action)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return action(IocContainer.Get<IAccAuthRepository>());
        }

        /// <summary>
        /// EagerLoadingMode.None is enough because only Status is read.
        /// </summary>
        private static AccAuthStatus StatusOf(long id) => Do(r => r.Get(id, EagerLoadingMode.None).Status);

        [TestMethod]
        public void Delegation_IsValidatedRejectedAndCancelled()
        {
            var id = NewDelegation();
            // Traced through the statuses: Submitted, approve gives Validated, disapprove gives
            // Submitted again, cancel gives Cancelled.
            Assert.AreEqual(SR.ValidationResultValidated, Do(r => r.ApproveForUser(null, id)));
            Assert.AreEqual(AccAuthStatus.Validated, StatusOf(id));
            Assert.AreEqual(SR.ValidationResultRejected, Do(r => r.DisapproveForUser(null, id)));
            Assert.AreEqual(AccAuthStatus.Submitted, StatusOf(id));
            Do(r => { r.CancelDelegation(new[] { id }); return 0; });
            Assert.AreEqual(AccAuthStatus.Cancelled, StatusOf(id));
        }

        [TestMethod]
        public void CancelledDelegation_IsNotValidated()
        {
            var id = NewDelegation();
            Do(r => { r.CancelDelegation(new[] { id }); return 0; });
            // The message is the result, a colon, the reason and a closing period; the status
            // stays Cancelled.
            Assert.AreEqual($"{SR.ValidationResultNotValidated}: {SR.ValidationResultCancelledDelegation}.", Do(r => r.ApproveForUser(null, id)));
            Assert.AreEqual(AccAuthStatus.Cancelled, StatusOf(id));
        }

        [TestMethod]
        public void SubmittedDelegation_HasNothingToReject()
        {
            var id = NewDelegation();
            // Unlike the cancelled case, this message has no closing period.
            Assert.AreEqual($"{SR.ValidationResultNotRejected}: {SR.ValidationResultNothingToReject}", Do(r => r.DisapproveForUser(null, id)));
            Assert.AreEqual(AccAuthStatus.Submitted, StatusOf(id));
        }

        [TestMethod]
        public void DeletedDelegation_IsNeitherValidatedNorRejected()
        {
            var id = NewDelegation();
            Do(r => { r.Delete(r.Get(id, EagerLoadingMode.None)); return 0; });
            // Once the delegation is deleted, both calls give the bare result text with no reason.
            Assert.AreEqual(SR.ValidationResultNotValidated, Do(r => r.ApproveForUser(null, id)));
            Assert.AreEqual(SR.ValidationResultNotRejected, Do(r => r.DisapproveForUser(null, id)));
        }

        [TestMethod]
        public void LetterRule_GeneratesAndRegeneratesLettersForDelegationsWithDelegator()
        {
            var id = NewDelegation();
            var ruleId = Do(r =>
            {
                var auth = r.Get(id, EagerLoadingMode.None);
                var position = Save<PositionType, short>(new PositionType { Code = "P" + id, Description = "Position" });
                // Person = { Last = ... } sets Last on the Person object that ContactE already
                // holds; it creates no new Person.
                var employee = Save<Employee, int>(new Employee { Code = "E" + id, Position = position, Contact = new ContactE { Person = { Last = "Smith" } } });
                auth.Delegators.Add(Save<Employee2Auth, int>(new Employee2Auth { Master = employee, Delegator = true }));
                r.Update(auth);
                // The rule's company wraps the account owner that NewDelegation created.
                var company = Save<Company2Auth, int>(new Company2Auth { Master = auth.Account.Master.AccOwner });
                // DeleteDraftLetters is what the check at 266 relies on: the first pack is gone
                // after regeneration.
                return Save<LetterRule, int>(new LetterRule { Code = "R" + id, Description = "Rule", Company = company, DeleteDraftLetters = true }).Id;
            });
            // Looks up the single letter of a pack through the container, so it is only called
            // inside Do.
            Func<long, AccAuthLetter> letterOf = pack => IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Single(l => l.LetterPackCode == pack);
            // The repository argument is unused here; Do only provides the scope and the disabled
            // right check.
            var first = Do(r => LetterGenerator.GenerateLettersByRule(ruleId).Single());
            var second = Do(r => LetterGenerator.RegenerateLettersByRule(letterOf(first)).Single());
            Do(r =>
            {
                Assert.IsFalse(IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Any(l => l.LetterPackCode == first));
                var auth = letterOf(second).Authorisations.Single();
                Assert.AreEqual(id, auth.Id);
                Assert.AreEqual("Smith", auth.Delegators.Single().Master.Contact.Person.Last);
                return 0;
            });
        }

        [TestMethod]
        public void LettersOfTheSameDay_GetDistinctNumbers()
        {
            // Each call builds its own delegation and rule and generates one letter, then returns
            // the text after the last underscore of its Number.
            Func<string> newLetterNumber = () =>
            {
                var id = NewDelegation();
                var ruleId = Do(r =>
                {
                    var auth = r.Get(id, EagerLoadingMode.None);
                    var position = Save<PositionType, short>(new PositionType { Code = "P" + id, Description = "Position" });
                    auth.Delegators.Add(Save<Employee2Auth, int>(new Employee2Auth { Master = Save<Employee, int>(new Employee { Code = "E" + id, Position = position, Contact = new ContactE { Person = { Last = "Smith" } } }), Delegator = true }));
                    r.Update(auth);
                    var company = Save<Company2Auth, int>(new Company2Auth { Master = auth.Account.Master.AccOwner });
                    return Save<LetterRule, int>(new LetterRule { Code = "R" + id, Description = "Rule", Company = company }).Id;
                });
                var pack = Do(r => LetterGenerator.GenerateLettersByRule(ruleId).Single());
                return Do(r => IocContainer.Get<IRepository<AccAuthLetter, long>>().Queryable.Single(l => l.LetterPackCode == pack).Number.Split('_').Last());
            };
            // Two calls in one test run generate letters on the same day.
            Assert.AreNotEqual(newLetterNumber(), newLetterNumber());
        }

        [TestMethod]
        public void SentLetter_IsLapsedWhenItsDelegationIsCancelled()
        {
            var id = NewDelegation();
            // The letter is stored directly as sent and linked to the delegation, without a rule.
            var letterId = Do(r => IocContainer.Get<IRepository<AccAuthLetter, long>>().Update(new AccAuthLetter
                { Description = "Letter", Number = "L" + id, Sent = true, Authorisations = { r.Get(id, EagerLoadingMode.None) } }).Id);
            Func<AccAuthLetter> letter = () => Do(r => IocContainer.Get<IRepository<AccAuthLetter, long>>().Get(letterId, EagerLoadingMode.None));
            Assert.IsTrue(letter().IsSent());
            Do(r => { r.CancelDelegation(new[] { id }); return 0; });
            Assert.IsTrue(letter().IsLapsed());
            // Cancelling the delegation marks the sent letter as lapsed and sets its Notes to
            // SR.InformBank.
            Assert.AreEqual(SR.InformBank, letter().Notes);
        }

        /// <summary>Two predicates written apart, combined by the letters' CombineExpression, compile and hold both.</summary>
        [TestMethod]
        public void TwoPredicates_CombinedFromSeparateLambdas_Compile()
        {
            // Found by name through reflection; the overload with two parameters is closed over
            // int.
            var combine = typeof(LetterRule).Assembly.GetType("BRADEREX.AccAuthorization.BL.Letters.NullExrpessionExtension").GetMethods()
                .Single(m => m.GetParameters().Length == 2).MakeGenericMethod(typeof(int));
            // The two lambdas use different parameter names, x and y, and the combined expression
            // must still compile.
            var both = (System.Linq.Expressions.Expression<Func<int, bool>>)combine.Invoke(null, new object[] {
                (System.Linq.Expressions.Expression<Func<int, bool>>)(x => x > 0), (System.Linq.Expressions.Expression<Func<int, bool>>)(y => y < 5) });
            // 3 meets both x > 0 and y < 5.
            Assert.IsTrue(both.Compile()(3));
            // 7 fails y < 5.
            Assert.IsFalse(both.Compile()(7));
        }
    }
}
