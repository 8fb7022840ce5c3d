/*
 * Checks that user-defined field values posted through the currency, bank branch contact, bank and
 * company cards are stored, validated or refused as expected, and that the definitions' list
 * refuses to delete a definition whose field holds a value. SaveField stores a field type and its
 * definition for an entity, then clears the UDF definition store so the next card sees the new
 * field. PostCard fills a controller's form with the entity's fields plus one UDF row and calls
 * its Create or Edit action. Each test builds its codes from the clock's ticks and runs every step
 * in its own IoC scope with functional right checks disabled, reading results back in a later
 * scope.
 */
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
        /// <summary>The field of the given type on the entity of the class id (its order unique on it), made as its card makes it.</summary>
        private static UDFDef SaveField(string code, UDFDataType dataType, string entity, string classId, string validationScript = null)
        {
            // The scope and the disabled right check last only for these two saves, so the
            // definition is committed before any card is posted.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var type = IocContainer.Get<IRepository<UDFType, long>>().Update(new UDFType { Code = code, Caption = "Field", DType = dataType, Length = 12 });
                // The order comes from the code's digits: ticks "638412345678901234" give code
                // "UC5678901234" (ticks from index 8), and Substring(4) gives 78901234, which fits
                // an int and differs from test to test.
                var def = IocContainer.Get<IRepository<UDFDef, int>>().Update(new UDFDef { UDFTp = type, Entity = entity, EntityPath = classId, Order = int.Parse(code.Substring(4)), ValidationScript = validationScript });
                // Drops UDFManager's stored definitions so the next read includes this one;
                // without it the card would not know the new field.
                UDFManager.Instance.ClearUdfDefStore();
                return def;
            }
        }

        /// <summary>The card of the controller's action posted with the fields given and a value for the field (its owner's id as the card draws it).</summary>
        private static (Controller, object) PostCard<T, TId>(string name, string action, UDFDef def, string value, params (string, string)[] fields) where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            var controller = CreateController("Common", name, action);
            // MVC reads the Namespaces data token to limit controller lookup to the listed
            // namespaces, so only the GeneralSetup controllers match the name.
            controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
            // The caller's fields come first, then UDF row 0 with the definition's id, version 0,
            // code and the value; callers add UDFs[0].OwnrId themselves because it differs between
            // create (empty) and edit (the entity's id).
            foreach (var (key, field) in fields.Concat(new[] { ("UDFs[0].DefId", def.Id.ToString()), ("UDFs[0].Ver", "0"), ("UDFs[0].Code", def.UDFTp.Code), ("UDFs[0].Value", value) }))
                controller.Request.Form[key] = field;
            // Posted builds the action's model from the form, so every form key must be set before
            // this call.
            var posted = Posted<T, TId>(controller);
            // Create takes only the posted model, while Edit also takes the entity's id as its
            // first argument.
            return (controller, action == "Create" ? Call(controller, action, posted) : Call(controller, action, posted.Entity.Id, posted));
        }

        /// <summary>A currency (its id typed in) created with a value in its text field is stored with the value.</summary>
        [TestMethod]
        public void CurrencyCard_CreatedWithAFieldValue_StoresIt()
        {
            // The two-letter prefix keeps codes from different tests apart; SaveField relies on
            // the digits starting at index 4.
            var code = "UC" + DateTime.Now.Ticks.ToString().Substring(8);
            var def = SaveField(code, UDFDataType.String, nameof(Currency), "0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A301");
            // The currency id keeps only the code's last two digits, e.g. "Q34", so it can repeat
            // between runs; the next step removes any currency already stored under it.
            var id = "Q" + code.Substring(code.Length - 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IRepository<Currency, string>>().Delete(IocContainer.Get<IRepository<Currency, string>>().Queryable.Where(c => c.Id == id).ToList());
                // A redirect is the action's answer to a successful save; a redrawn card would
                // mean it was refused.
                Assert.IsInstanceOfType(PostCard<Currency, string>("Currency", "Create", def, "FIELD-7", ("Entity.Id", id), ("Entity.Description", "Field currency"),
                    ("Entity.DecimalsNumber", "2"), ("UDFs[0].OwnrId", "")).Item2, typeof(RedirectToRouteResult));
            }
            // A fresh scope reads what the post committed rather than the objects the post's scope
            // still holds.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRepository<Currency, string>>();
                // GetWithExtenders loads the currency with its UDF values, which GetUDFValueByCode
                // reads by the field's code.
                var currency = repo.GetWithExtenders(id, EagerLoadingMode.None);
                Assert.AreEqual("FIELD-7", currency.GetUDFValueByCode(code));
                repo.Delete(currency);
                IocContainer.Get<IRepository<UDFDef, int>>().Delete(def.Id);
                // The definition was deleted, so the store is cleared again to drop it for later
                // tests.
                UDFManager.Instance.ClearUdfDefStore();
            }
        }

        /// <summary>A bank branch contact created through its card with a value in its text field is stored with the value (its field's id was stored as a blob: refused).</summary>
        [TestMethod]
        public void BankBranchContactCard_CreatedWithAFieldValue_StoresIt()
        {
            var code = "UB" + DateTime.Now.Ticks.ToString().Substring(8);
            var def = SaveField(code, UDFDataType.String, nameof(BankBranchContact), "0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A10A");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Id and Ver 0 mark a new contact; its owner id is empty because the contact has
                // no id until it is stored.
                var (controller, result) = PostCard<BankBranchContact, long>("BankBranchContact", "Create", def, "FIELD-8", ("Entity.Id", "0"), ("Entity.Ver", "0"), ("Entity.Code", code),
                    ("Entity.Description", "Field contact"), ("UDFs[0].OwnrId", ""));
                // On failure the message lists every model state error as "key: message", so a
                // refused post shows which field stopped it.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage))));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var repo = IocContainer.Get<IRepository<BankBranchContact, long>>();
                // The contact's id is generated on save, so it is found by its unique code before
                // loading it with its extenders.
                var contact = repo.GetWithExtenders(repo.Queryable.Single(c => c.Code == code).Id, EagerLoadingMode.None);
                Assert.AreEqual("FIELD-8", contact.GetUDFValueByCode(code));
            }
        }

        /// <summary>A bank's field definition that holds the bank's value, deleted from the definitions' list: refused as in use, the definition and its value kept, the refusal named
        /// by the list's warning and the activity log's entry.</summary>
        [TestMethod]
        public void UDFDefList_DeleteOfAFieldHoldingValues_IsRefusedAsInUse()
        {
            var code = "UD" + DateTime.Now.Ticks.ToString().Substring(8);
            var def = SaveField(code, UDFDataType.String, nameof(Bank), "9852DC57-2EB4-4D1A-B0C7-38DD83C492B4");
            int bankId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var banks = IocContainer.Get<IRepository<Bank, int>>();
                // The template carries all extenders, so SetUDFByCode has the new field to write
                // into before the bank is stored.
                var bank = banks.CreateNewTemplateWithAllExtenders(false);
                bank.Entity.Code = code;
                bank.Entity.Description = "Bank with a value";
                bank.SetUDFByCode(code, "VALUE-1");
                banks.Update(bank);
                bankId = bank.Entity.Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Administration", "UDFDef", "Delete");
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/UDFDef/Delete", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the actions read the request
                // The action receives one argument, the array of definition ids to delete.
                Call(controller, "Delete", new object[] { new[] { def.Id } });
                // Cleared right after the call so later tests do not run with this request.
                System.Web.HttpContext.Current = null;

                // The warning is HTML-encoded, so the expected resource text is encoded the same
                // way before the comparison.
                StringAssert.Contains((string)controller.TempData["warning"], System.Web.HttpUtility.HtmlEncode(ALRIMEX.Web.Main.SR.EntityAlreadyInUse));
                // the action's activity log entry names the refusal too (its additional data)
                var logger = typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller);
                // The logger's private _extraData list is read by reflection; the expected entry
                // is the definition's id, ": ", then the warning's text after its first ": " with
                // &#39; turned back into an apostrophe, e.g. id 12 and warning "X: it's used" give
                // "12: it's used".
                CollectionAssert.Contains((System.Collections.ICollection)logger.GetType().GetField("_extraData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(logger),
                    def.Id + ": " + controller.TempData["warning"].ToString().Split(new[] { ": " }, 2, StringSplitOptions.None)[1].Replace("&#39;", "'"));
            }
            // Read in a new scope, the bank still holds its value, so the refused delete removed
            // nothing.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("VALUE-1", IocContainer.Get<IRepository<Bank, int>>().GetWithExtenders(bankId, EagerLoadingMode.None).GetUDFValueByCode(code));
        }

        /// <summary>A bank's edit card with a non-number in its number field is refused with the field's message and drawn again with the
        /// bank's details (its identifiers: the refused card's bank is evicted).</summary>
        [TestMethod]
        public void BankCard_WithANonNumberInANumberField_IsDrawnAgainWithItsMessage()
        {
            var code = "UN" + DateTime.Now.Ticks.ToString().Substring(8);
            // A Number field makes the posted text "abc" fail the format check, not a script.
            var def = SaveField(code, UDFDataType.Number, nameof(Bank), "9852DC57-2EB4-4D1A-B0C7-38DD83C492B4");
            Bank bank;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Bank with a number" });
            // The finally block deletes the bank and the definition even when an assertion fails.
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var id = bank.Id.ToString();
                    // Edit needs the route id and Entity.Id; Ver is the stored bank's version so
                    // the post is not refused as stale.
                    var (controller, result) = PostCard<Bank, int>("Bank", "Edit", def, "abc", ("id", id), ("Entity.Id", id), ("Entity.Ver", bank.Ver.ToString()), ("Entity.Code", code),
                        ("Entity.Description", "Bank with a number"), ("UDFs[0].OwnrId", id));
                    // Exactly one error is expected, under the UDF value's key, with the format
                    // message.
                    Assert.AreEqual(MiroLin.Web.SR.IncorrectDataFormat, controller.ModelState["UDFs[0].Value"].Errors.Single().ErrorMessage);
                    // The redrawn model's bank must have its Identifiers collection loaded, so
                    // drawing the card needs no lazy load after the bank was evicted from the
                    // session.
                    Assert.IsTrue(NHibernate.NHibernateUtil.IsInitialized(((EntityWithExtenders<Bank, int>)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)result).Model).Entity.Identifiers));
                }
            }
            finally
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<IRepository<Bank, int>>().Delete(bank.Id);
                    IocContainer.Get<IRepository<UDFDef, int>>().Delete(def.Id);
                }
                // Cleared outside the scope, after the definition's delete has been committed.
                UDFManager.Instance.ClearUdfDefStore();
            }
        }

        /// <summary>A bank's edit card with a value its field's validation script refuses is refused with the field's message, the value not stored.</summary>
        [TestMethod]
        public void BankCard_WithAValueItsFieldsValidationScriptRefuses_IsRefusedAndNotStored()
        {
            var code = "UV" + DateTime.Now.Ticks.ToString().Substring(8);
            // The script accepts a missing value or any text except "bad", so posting "bad" must
            // fail it.
            var def = SaveField(code, UDFDataType.String, nameof(Bank), "9852DC57-2EB4-4D1A-B0C7-38DD83C492B4", "Value == null || Value.ToString() != \"bad\"");
            Bank bank;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Bank with a checked field" });
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var id = bank.Id.ToString();
                    var (controller, result) = PostCard<Bank, int>("Bank", "Edit", def, "bad", ("id", id), ("Entity.Id", id), ("Entity.Ver", bank.Ver.ToString()), ("Entity.Code", code),
                        ("Entity.Description", "Bank with a checked field"), ("UDFs[0].OwnrId", id));
                    // Any answer other than a redirect means the edit was refused.
                    Assert.IsNotInstanceOfType(result, typeof(RedirectToRouteResult));
                    // The script's refusal is reported with the field's code and the refused
                    // value, e.g. "UV5678901234: bad".
                    StringAssert.Contains(string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), code + ": bad");
                }
                // A new scope reads the stored bank; its field has no value, so the refused text
                // was never written.
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    Assert.IsNull(IocContainer.Get<IRepository<Bank, int>>().GetWithExtenders(bank.Id, EagerLoadingMode.None).GetUDFValueByCode(code));
            }
            finally
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<IRepository<Bank, int>>().Delete(bank.Id);
                    IocContainer.Get<IRepository<UDFDef, int>>().Delete(def.Id);
                }
                UDFManager.Instance.ClearUdfDefStore();
            }
        }

        /// <summary>A company's create card with a value its field's validation script refuses is refused with the field's message, the company not stored
        /// (the company's fields had no validator).</summary>
        [TestMethod]
        public void CompanyCard_WithAValueItsFieldsValidationScriptRefuses_IsRefusedAndNotStored()
        {
            var code = "UW" + DateTime.Now.Ticks.ToString().Substring(8);
            // The script allows at most 5 characters; "toolong" has 7 and is refused.
            var def = SaveField(code, UDFDataType.String, nameof(Company), "0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A107", "Value == null || Value.ToString().Length <= 5");
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var (controller, result) = PostCard<Company, int>("Company", "Create", def, "toolong", ("Entity.Id", "0"), ("Entity.Ver", "0"), ("Entity.Code", code),
                        ("Entity.Description", "Company with a checked field"), ("UDFs[0].OwnrId", ""));
                    Assert.IsNotInstanceOfType(result, typeof(RedirectToRouteResult));
                    // All model state errors are joined, since the script's message need not sit
                    // under the UDF value's key.
                    StringAssert.Contains(string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)), code + ": toolong");
                }
                // No company with the code exists, so the refused create stored neither the
                // company nor its value.
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    Assert.IsFalse(IocContainer.Get<IRepository<Company, int>>().Queryable.Any(c => c.Code == code));
            }
            finally
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var companies = IocContainer.Get<IRepository<Company, int>>();
                    // Every company with the test's code is removed, in case the refused create
                    // stored one, each loaded with its extenders before the delete.
                    foreach (var id in companies.Queryable.Where(c => c.Code == code).Select(c => c.Id).ToList())
                        companies.Delete(companies.GetWithExtenders(id, EagerLoadingMode.None)); // with its stored value
                    IocContainer.Get<IRepository<UDFDef, int>>().Delete(def.Id);
                }
                // The store is cleared last so later tests no longer see the deleted definition.
                UDFManager.Instance.ClearUdfDefStore();
            }
        }
    }
}
