using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A bank account posted on its card with the contact left on the select's empty option ("-1") is saved with no contact.</summary>
        [TestMethod]
        public void AccountCard_SavesAnAccountPostedWithNoContact()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int companyId, branchId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                if (IocContainer.Get<IRepository<Currency, string>>().Get("EUR") == null)
                    IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                companyId = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "AC" + tag, Description = "Owner" }).Id;
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "AB" + tag, Description = "Bank" });
                branchId = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "AR" + tag, Description = "Branch", Bank = bank }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Account", "Create");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var account = new Account { Code = "AA" + tag, Description = "No contact", AccOwner = IocContainer.Get<IRepository<Company, int>>().Get(companyId),
                    Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), Branch = IocContainer.Get<IRepository<BankBranch, int>>().Get(branchId) };
                // the contact's select as the card's descriptor binds it: its empty option, converted to the long id
                new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement.ChildIdDynamicPropertyDescriptor(
                    System.ComponentModel.TypeDescriptor.GetProperties(typeof(Account))["Contact"], typeof(Account), "Contact_DDL_Id").SetValue(account, -1L);
                var posted = new EntityWithExtenders<Account, long> { Entity = account };
                Call(controller, "Create", posted);
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Where(kv => kv.Value.Errors.Count > 0).Select(kv => kv.Key + ": " + string.Join(", ", kv.Value.Errors.Select(e => e.ErrorMessage + e.Exception)))));
            }
            using (IocContainer.BeginScope())
                Assert.IsNull(IocContainer.Get<IRepository<Account, long>>().Queryable.Single(a => a.Code == "AA" + tag).Contact);
        }
    }
}
