/*
 * Opens the user-defined field card from the bank's address, takes the form action the rendered
 * page posts to, and posts the field's values to that address as a browser would, expecting a
 * redirect. A field type is created first, in a scope of its own. A fresh scope then looks up the
 * saved definition by that type, checks that it belongs to Bank, and deletes it. It also empties
 * the in-memory definition store so later runs start clean.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A user-defined field's card opened from the bank (create?entity=Bank) posts its form (the layout's) where its fields,
        /// bound from the request as the site binds them, save the field for the bank (it posted to the page's own address, whose query's
        /// entity took the place of the action's parameter entity: 500).</summary>
        [TestMethod]
        public void UDFDefCard_OpenedFromTheBank_SavesTheFieldForTheBank()
        {
            // The "UC" prefix plus tick digits keeps the type's code unique per run; the code's
            // tail from index 4 on is later reused as the field's order.
            var code = "UC" + DateTime.Now.Ticks.ToString().Substring(8);
            long typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                typeId = IocContainer.Get<IRepository<UDFType, long>>().Update(new UDFType { Code = code, Caption = "Card", DType = UDFDataType.String, Length = 20 }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var card = OnRequest(CreateController("Administration", "UDFDef", "Create"), "/administration/udfdef/create?entity=Bank");
                // The regex takes the first form's action attribute from the rendered card, so the
                // post goes to whatever address the card really renders, query included.
                var action = System.Text.RegularExpressions.Regex.Match(Written(card, (ActionResult)Call(card, "Create")), "<form action=\"([^\"]*)\"").Groups[1].Value;
                // ClassId is the registry's string id for Bank, given alongside the entity's name
                // as the form's fields would carry them.
                var posted = OnRequest(CreateController("Administration", "UDFDef", "Create"), action, new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" },
                    { "Entity.Order", code.Substring(4) }, // unique on Bank
                    { "Entity.UDFTp_SSL_Id", typeId.ToString() }, { "Entity.ClassId", ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Bank)) }, { "Entity.Entity", "Bank" }, { "Entity.ValueMode", "None" } });
                // When the result is not a redirect, the message lists each model-state error as
                // its key, its message and any exception.
                Assert.IsInstanceOfType(Call(posted, "Create", Bound(posted, "entity", typeof(EntityWithExtenders<BRADEREX.Administration.Web.Models.UDFDef.UDFDefVM, int>))), typeof(RedirectResult), string.Join("; ", posted.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
                // HttpContext.Current is cleared so the request set up for the post does not reach
                // the next scope or test.
                System.Web.HttpContext.Current = null;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var defs = IocContainer.Get<IRepository<UDFDef, int>>();
                // Single fails if the post saved no definition for this type or saved more than
                // one.
                var def = defs.Queryable.Single(d => d.UDFTp.Id == typeId);
                Assert.AreEqual(typeof(Bank), ClassesByIdRegistry.GetTypeById(def.GetEntityClassId()));
                defs.Delete(def);
                // The cached definitions are cleared after the delete, so later tests don't see
                // the removed field.
                UDFManager.Instance.ClearUdfDefStore();
            }
        }
    }
}
