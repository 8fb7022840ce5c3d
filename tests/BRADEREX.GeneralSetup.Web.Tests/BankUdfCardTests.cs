using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A new bank's card posted, as the site's binder takes it, with a value for the user-defined field defined on
        /// Bank: the bank is saved with its field's value (the field's validation read the stored row of a bank not saved yet).</summary>
        [TestMethod]
        public void BankCard_SavesThePostedBankWithItsUserDefinedFieldValue()
        {
            var code = "UB" + DateTime.Now.Ticks.ToString().Substring(8);
            UDFDef def;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var type = IocContainer.Get<IRepository<UDFType, long>>().Update(new UDFType { Code = code, Caption = "Ref", Length = 50 });
                def = IocContainer.Get<IRepository<UDFDef, int>>().Update(new UDFDef { UDFTp = type, Entity = nameof(Bank), EntityPath = "9852dc57-2eb4-4d1a-b0c7-38dd83c492b4", Order = int.Parse(code.Substring(4)) }); // unique on Bank
                UDFManager.Instance.ClearUdfDefStore(); // as the definition's card does after its save
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Bank", "Create");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form; // the fields the card posts
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Bank with a field";
                form["UDFs[0].DefId"] = def.Id.ToString();
                form["UDFs[0].OwnrId"] = "0";
                form["UDFs[0].Ver"] = "0";
                form["UDFs[0].Code"] = code;
                form["UDFs[0].Value"] = "REF-42";
                var posted = Posted<Bank, int>(controller);
                Assert.IsInstanceOfType(Call(controller, "Create", posted), typeof(RedirectToRouteResult));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRepository<Bank, int>>();
                var bank = repo.GetWithExtenders(repo.Queryable.Single(b => b.Code == code).Id, EagerLoadingMode.None);
                Assert.AreEqual("REF-42", bank.GetUDFValueByCode(code));
                repo.Delete(bank); // the field values' audit rows keep no foreign key to the bank or the field
                IocContainer.Get<IRepository<UDFDef, int>>().Delete(def.Id);
                UDFManager.Instance.ClearUdfDefStore();
            }
        }

    }
}
