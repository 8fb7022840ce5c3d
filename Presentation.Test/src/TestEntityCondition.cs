/*
 * Checks that EntityCondition filters built from PropertyPathInfo paths evaluate correctly in
 * memory through IsTrueFor, against entities loaded from repositories. Each test builds a path,
 * adds an Equal filter whose value is passed as a string along with its declared type, then runs
 * an equivalent LINQ query to pick an entity the filter should or should not match. Paths can
 * continue through a property viewed as a subclass type (Account.Master as Account or
 * IntercoAccount) and through collections. Class setup calls InitCfg on the IModelHelper once, and
 * each test first sets a super current user.
 */
using System.Linq;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;

using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;

namespace Presentation.Test
{
  [TestClass]
  public class TestEntityCondition
  {
    [ClassInitialize]
    public static void MyClassInitialize(TestContext testContext)
    {
      IocContainer.Get<IModelHelper>().InitCfg();
    }

    [TestInitialize]
    public void MyTestInitialize()
    {
      InitTests.SetSuperCurrentUser();
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestSubclassProp()
    {
      var filter = new EntityCondition { FilterParameters = new EntityFilterParameters() };
      // The second lambda starts from Account, so the path continues from c.Account.Master viewed
      // as an Account and then reads Branch.Code.
      var pathFromCshFlow = PropertyPathInfo.Create<CashFlow, long, Account, long>(c => c.Account.Master, a => a.Branch.Code);
      filter.FilterParameters.AddFilter(pathFromCshFlow, FilterOperator.Equal, "QAbranch", typeof(string));
      // Account ids are materialised into a list first so the cash flow query can use Contains on
      // them; First throws InvalidOperationException if the test data holds no matching cash flow.
      var accIdsInBranch = IocContainer.Get<IRepository<Account, long>>().Queryable.Where(a => a.Branch.Code == "QAbranch").Select(c => c.Id).ToList();
      var cashFlow = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(c => accIdsInBranch.Contains(c.Account.Id)).First();

      Assert.IsTrue(filter.IsTrueFor(cashFlow));
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestEntityWithAnotherSubclass()
    {
      var filter = new EntityCondition { FilterParameters = new EntityFilterParameters() };
      // Same path shape as above, but the path continues as IntercoAccount to RelatedCmp.Code; the
      // assertion below expects this filter to reject the cash flow picked.
      var pathFromCshFlow = PropertyPathInfo.Create<CashFlow, long, IntercoAccount, long>(c => c.Account.Master, i => i.RelatedCmp.Code);
      filter.FilterParameters.AddFilter(pathFromCshFlow, FilterOperator.Equal, "CMP1", typeof(string));
      // Every account id is selected here, so the query simply takes the first cash flow that has
      // an account.
      var accIds = IocContainer.Get<IRepository<Account, long>>().Queryable.Select(c => c.Id).ToList();
      var cashFlow = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(c => accIds.Contains(c.Account.Id)).First();

      Assert.IsFalse(filter.IsTrueFor(cashFlow));
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestSubclassColProp()
    {
      var filter = new EntityCondition { FilterParameters = new EntityFilterParameters() };
      // Three segments: Master viewed as an Account, then its Groups collection, then each group's
      // Code. The cash flow below is chosen because its account has some group with that code, and
      // the assertion expects the collection step to match it.
      var pathFromCshFlow =
        PropertyPathInfo.Create<CashFlow, long, Account, long, AccountGroup, long>(
          c => c.Account.Master, a => a.Groups, g => g.Code);
      filter.FilterParameters.AddFilter(pathFromCshFlow, FilterOperator.Equal, "CMP1ACCGRP", typeof(string));
      var accIdsInGrp = IocContainer.Get<IRepository<Account, long>>().Queryable.Where(a => a.Groups.Any(g => g.Code == "CMP1ACCGRP")).Select(c => c.Id).ToList();
      var cashFlow = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(c => accIdsInGrp.Contains(c.Account.Id)).First();

      Assert.IsTrue(filter.IsTrueFor(cashFlow));
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestSubFilter()
    {
      var filter = new EntityCondition { FilterParameters = new EntityFilterParameters() };
      var pathFrCmp = PropertyPathInfo.Create<Company, int, OrganizationIdentifierC, int>(c => c.Identifiers, i => i.Identifier.Type.Code);
      filter.FilterParameters.AddFilter(pathFrCmp, FilterOperator.Equal, "Corp.ID code", typeof(string));
      // AddFilter returns the added filter, which is how IsNot is set; this second filter compares
      // Company.Id with a null value of type int.
      filter.FilterParameters.AddFilter(PropertyPathInfo.New<Company, int>(c => c.Id), FilterOperator.Equal, null, typeof (int)).IsNot = true;
      var pathFrIdFillFromCmp = PropertyPathInfo.Create<Company, int, OrganizationIdentifierC, int>(c => c.Identifiers, i => i.Main);
      // A boolean value is passed as the lowercase string "true" together with typeof(bool).
      filter.FilterParameters.AddFilter(pathFrIdFillFromCmp, FilterOperator.Equal, true.ToString().ToLowerInvariant(), typeof(bool));
      // The company is chosen with both identifier conditions on the same identifier, while the
      // filter states them as two separate paths.
      var cmp = IocContainer.Get<IRepository<Company, int>>().Queryable.First(
        c => c.Identifiers.Any(i => i.Identifier.Type.Code == "Corp.ID code" && i.Main));

      Assert.IsTrue(filter.IsTrueFor(cmp));
    }
  }
}
