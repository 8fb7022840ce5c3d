using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The cash reconciliation rules' list and card as the site joins them.</summary>
    public partial class CashGridTests
    {
        /// <summary>A rule posted through its card (the area's rule controller) is saved with the type its create action gives it (the card draws
        /// the type read-only: a browser does not post it, and the rule was stored as a bank cancellation), and the rules' list answers it from the database.</summary>
        [TestMethod]
        public void CashRcnRuleCard_PostedRule_IsSavedAndListed()
        {
            var code = "CR" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, schemeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                schemeId = IocContainer.Get<IRepository<CopyScheme, long>>().Update(new CopyScheme { Name = code, CopySchemeType = CopySchemeType.Reconciliation,
                    SourceClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)) }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = RuleController("Create", profileId);
                var card = IocContainer.Get<MiroLin.Web.ViewModels.IViewRepository<CashRcnRuleVM, long>>().CreateNewTemplateWithAllExtenders();
                card.Entity.Code = code;
                card.Entity.Description = "Rule " + code;
                card.Entity.StatementRelation = StatementRelation.Paramaters;
                card.Entity.MaxGroupCapacity = 2;
                card.Entity.CopyScheme = IocContainer.Get<IRepository<CopyScheme, long>>().Get(schemeId);

                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var result = controller.Create(card);

                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var column = new EntityViewColumnParameter(PropertyPathInfo.New<CashRcnRule>(r => r.Code)).GetColumnName();
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new Kendo.Mvc.FilterDescriptor(column, Kendo.Mvc.FilterOperator.StartsWith, code) } };

                var json = JObject.Parse(((ContentResult)RuleController("_List", profileId)._List(request, null, null)).Content.Substring("while(1);".Length));
                IocContainer.Get<IUserSession>().CurrentUser = null;

                Assert.AreEqual(1, (int)json["Total"]);
                Assert.AreEqual("Rule " + code, (string)json["Data"][0]["Description"]);
                Assert.AreEqual(RuleType.Reconciliation, IocContainer.Get<IRepository<CashRcnRule, long>>().Queryable.Single(r => r.Code == code).RuleType);
            }
        }

        /// <summary>A Reconciliation rule's clone card, drawn and posted as drawn with a new code, stores the clone as a Reconciliation rule (its type,
        /// read-only, was drawn as a disabled select with no hidden input: a browser did not post it and the clone was stored as a bank cancellation).</summary>
        [TestMethod]
        public void CashRcnRuleCloneCard_PostedAsDrawn_KeepsTheRulesType()
        {
            var code = "CL" + DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, _, _, ruleId) = StoredProcess(code);
            var form = new System.Collections.Specialized.NameValueCollection();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("CashRcnRuleCloneCard").IsDefault());
                var controller = AreaController<CashRcnRuleController>(typeof(CashRcnRule), "CashRcnRule", profileId);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnRule/Clone", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var drawn = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = drawn;
                controller.Clone(ruleId).ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                IocContainer.Get<IUserSession>().CurrentUser = null;
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(drawn.ToString(), "<input(?![^>]*(?:disabled|checkbox))[^>]*name=\"(Entity\\.[^\"]*)\"[^>]*value=\"([^\"]*)\"")) // as a browser posts it
                    form[m.Groups[1].Value] = m.Groups[2].Value;
            }
            form["Entity.Code"] = code + "C";
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<CashRcnRuleController>(typeof(CashRcnRule), "CashRcnRule", profileId, form);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnRule/Clone", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var card = Posted<CashRcnRuleVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var result = controller.Clone(ruleId, card);
                System.Web.HttpContext.Current = null;
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
                Assert.AreEqual(RuleType.Reconciliation, IocContainer.Get<IRepository<CashRcnRule, long>>().Queryable.Single(r => r.Code == code + "C").RuleType);
        }

        /// <summary>A value of a rule's parameter posted on the process card's rule row is stored with the process's rule, and the process's
        /// parameters (getparamsbyprocess) ask only for the rule's parameter left without a value (the query answered QueryException:
        /// the rule's values were not mapped).</summary>
        [TestMethod]
        public void CashRcnProcessCard_RuleParameterValue_IsStoredAndNoLongerAskedByTheProcessParameters()
        {
            var code = "CP" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, ruleId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                var rule = new CashRcnRule { Code = code, Description = "Rule", RuleType = RuleType.Reconciliation, StatementRelation = StatementRelation.Paramaters, MaxGroupCapacity = 2,
                    CopyScheme = Save<CopyScheme, long>(new CopyScheme { Name = code, CopySchemeType = CopySchemeType.Reconciliation,
                        SourceClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)) }) };
                rule.Params.Add(Save<CashRcnPrm, long>(new CashRcnPrm { Code = "G" + code, Name = "Given", PrmType = "System.String" }));
                rule.Params.Add(Save<CashRcnPrm, long>(new CashRcnPrm { Code = "A" + code, Name = "Asked", PrmType = "System.String" }));
                ruleId = Save<CashRcnRule, long>(rule).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The card's rule row as the card posts it (its binding answered AmbiguousMatchException on the row's Owner).
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Code", code }, { "Entity.Description", "Process " + code },
                    { "Entity.RulesR[0].IsNewRow", "true" }, { "Entity.RulesR[0].Id", "0" }, { "Entity.RulesR[0].Rule_SSL_Id", ruleId.ToString() },
                    { "Entity.RulesR[0].ActualParamValues[0].Key", "G" + code }, { "Entity.RulesR[0].ActualParamValues[0].Value", "42" } };
                var name = typeof(CashRcnProcess).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((CashRcnProcessController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashRcnProcess", profileId, form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var card = Posted<CashRcnProcessVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null;
                controller.Create(card);

                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = IocContainer.Get<IRepository<CashRcnProcess, long>>().Queryable.Single(p => p.Code == code);
                Assert.AreEqual("42", process.Rules.Single().ActualParamValues["G" + code]);

                var json = ((ContentResult)SignedIn((CashRcnProcessParamsController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    typeof(CashRcnProcessParams).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)))), "CashRcnProcessParams", profileId).GetParamsByProcess(process.Id)).Content;
                IocContainer.Get<IUserSession>().CurrentUser = null;

                StringAssert.Contains(json, "A" + code);
                Assert.IsFalse(json.Contains("G" + code), json);
            }
        }

        /// <summary>A process's rule row with no rule set (its card's row left without one) is refused on its rule (the row's checks read the missing
        /// rule's relation: NullReferenceException instead of the card's message).</summary>
        [TestMethod]
        public void CashRcnProcessRuleRow_WithoutItsRule_IsRefusedOnIt()
        {
            using (IocContainer.BeginScope())
            {
                var validator = IocContainer.Get<IValidator>();
                var row = new CashRcnProcess2RuleV();

                CollectionAssert.Contains(validator.ValidationResultsFor(row, MiroLin.Web.Models.Validation.VMvalidation.VM_VALIDATION_ONLY_ARR)
                    .Concat(validator.ValidationResultsFor(row)).Select(r => r.PropertyName).ToList(), "Rule");
            }
        }

        /// <summary>A process's rule row whose second flow codes are posted with an entry left empty ("12,") is refused on its parameters with the
        /// flow codes' count message (the empty entry was parsed: FormatException, and the card's post failed).</summary>
        [TestMethod]
        public void CashRcnProcessRuleRow_WithAnEmptySecondFlowCodeEntry_IsRefused()
        {
            using (IocContainer.BeginScope())
            {
                var row = new CashRcnProcess2RuleV { Rule = new CashRcnRule { Code = "R", StatementRelation = StatementRelation.Paramaters } };
                row.ActualParamValues["FlwCode2"] = "12,";

                CollectionAssert.Contains(IocContainer.Get<IValidator>().ValidationResultsFor(row, MiroLin.Web.Models.Validation.VMvalidation.VM_VALIDATION_ONLY_ARR)
                    .Select(r => r.Message).ToList(), string.Format(Cult.Inv(), BRADEREX.Cash.Web.SR.Val_QuantityOfFlowCodesFrom1to2, "R"));
            }
        }

        /// <summary>A process's edit card posted as drawn, its description changed and no rule row changed (its table posts no rows), saves the
        /// process and keeps its rows with their rules (it answered "object references an unsaved transient instance ... CashRcnRule"); its card's rules
        /// table carries each row's rule.</summary>
        [TestMethod]
        public void CashRcnProcessCard_EditPostedWithNoRows_KeepsItsRowsAndRules()
        {
            var code = "CE" + DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, processId, ruleIds, _) = StoredProcess(code);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var form = new System.Collections.Specialized.NameValueCollection { { "id", processId.ToString() }, { "Entity.Id", processId.ToString() },
                    { "Entity.Code", code }, { "Entity.Description", "Changed" } };
                var controller = AreaController<CashRcnProcessController>(typeof(CashRcnProcess), "CashRcnProcess", profileId, form);
                var card = Posted<CashRcnProcessVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnProcess/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var result = controller.Edit(processId, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var process = IocContainer.Get<IRepository<CashRcnProcess, long>>().Get(processId);
                Assert.AreEqual("Changed", process.Description);
                CollectionAssert.AreEqual(ruleIds, process.Rules.OrderBy(r => r.Order).Select(r => r.Rule.Id).ToArray());

                // Its edit card as the site draws it: the rules table's data names each row's rule (it carried none).
                Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("CashRcnProcessCard").IsDefault());
                var controller = AreaController<CashRcnProcessController>(typeof(CashRcnProcess), "CashRcnProcess", profileId);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnProcess/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var drawn = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = drawn;
                controller.Edit(processId).ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                IocContainer.Get<IUserSession>().CurrentUser = null;
                foreach (var ruleId in ruleIds)
                    StringAssert.Contains(drawn.ToString(), "Rule_SSL_Id: " + ruleId);
            }
        }

        /// <summary>A process's edit card posted with one changed rule row alone (its table posts its changed and new rows only) updates that row
        /// and keeps the other (the view model's list of rows was refilled with the posted row, and the other row deleted).</summary>
        [TestMethod]
        public void CashRcnProcessCard_EditPostedWithAChangedRowAlone_KeepsTheOtherRow()
        {
            var code = "CC" + DateTime.Now.Ticks.ToString().Substring(8);
            var (profileId, processId, ruleIds, otherRuleId) = StoredProcess(code);
            long[] rowIds;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                rowIds = IocContainer.Get<IRepository<CashRcnProcess, long>>().Get(processId).Rules.OrderBy(r => r.Order).Select(r => r.Id).ToArray();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var form = new System.Collections.Specialized.NameValueCollection { { "id", processId.ToString() }, { "Entity.Id", processId.ToString() },
                    { "Entity.Code", code }, { "Entity.Description", "Process" }, { "Entity.RulesR[0].Id", rowIds[0].ToString() }, { "Entity.RulesR[0].IsNewRow", "false" },
                    { "Entity.RulesR[0].Rule_SSL_Id", otherRuleId.ToString() }, { "Entity.RulesR[0].Order", "1" }, { "Entity.RulesR[0].StatementRelation", "0" } };
                var controller = AreaController<CashRcnProcessController>(typeof(CashRcnProcess), "CashRcnProcess", profileId, form);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnProcess/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the row's actions read the request
                var card = Posted<CashRcnProcessVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null;
                var result = controller.Edit(processId, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rows = IocContainer.Get<IRepository<CashRcnProcess, long>>().Get(processId).Rules.OrderBy(r => r.Order).ToArray();
                CollectionAssert.AreEqual(rowIds, rows.Select(r => r.Id).ToArray());
                CollectionAssert.AreEqual(new[] { otherRuleId, ruleIds[1] }, rows.Select(r => r.Rule.Id).ToArray());
            }
        }

        /// <summary>An availability condition's edit card posted with one changed step alone (its steps table posts its changed and new rows only)
        /// updates that step and keeps the other (the view model's steps, rows drawn from the stored steps, were refilled with the posted step, and the other deleted).</summary>
        [TestMethod]
        public void AvailabilityConditionCard_EditPostedWithAChangedStepAlone_KeepsTheOtherStep()
        {
            var code = "CA" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, conditionId;
            int[] stepIds;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = NewProfile();
                var condition = new AvailabilityCondition { Code = code, Description = "Condition", // a company of its own: one condition a company, bank and account
                    Company = Save<Company, int>(new Company { Code = code, Description = "Company" }) };
                foreach (var formula in new[] { "D+1", "D+2" })
                    condition.RlSteps.Add(new AvailabCondRollingStep { Description = "Step", Formula = formula });
                condition = Save<AvailabilityCondition, long>(condition);
                (conditionId, stepIds) = (condition.Id, condition.RlSteps.Select(s => s.Id).OrderBy(id => id).ToArray());
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var form = new System.Collections.Specialized.NameValueCollection { { "id", conditionId.ToString() }, { "Entity.Id", conditionId.ToString() }, { "Entity.Code", code },
                    { "Entity.RlStepsVM[0].Id", stepIds[0].ToString() }, { "Entity.RlStepsVM[0].IsNewRow", "false" }, { "Entity.RlStepsVM[0].Description", "Changed" }, { "Entity.RlStepsVM[0].Formula", "D+5" } };
                var controller = AreaController<AvailabilityConditionController>(typeof(AvailabilityCondition), "AvailabilityCondition", profileId, form);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/AvailabilityCondition/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var card = Posted<AvailabilityConditionVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null;
                var result = controller.Edit(conditionId, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var steps = IocContainer.Get<IRepository<AvailabilityCondition, long>>().Get(conditionId).RlSteps.OrderBy(s => s.Id).ToArray();
                CollectionAssert.AreEqual(stepIds, steps.Select(s => s.Id).ToArray());
                CollectionAssert.AreEqual(new[] { "D+5", "D+2" }, steps.Select(s => s.Formula).ToArray());
            }
        }

        /// <summary>A stored process of two rule rows (orders 1 and 2) and a profile to sign in with: their ids, the rows' rules and a third rule.</summary>
        private static (long profileId, long processId, long[] ruleIds, long otherRuleId) StoredProcess(string code)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                var profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                var scheme = Save<CopyScheme, long>(new CopyScheme { Name = code, CopySchemeType = CopySchemeType.Reconciliation,
                    SourceClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(CashFlow)) });
                var rules = new[] { 1, 2, 3 }.Select(order => Save<CashRcnRule, long>(new CashRcnRule { Code = code + order, Description = "Rule",
                    RuleType = RuleType.Reconciliation, StatementRelation = StatementRelation.Paramaters, MaxGroupCapacity = 2, CopyScheme = scheme })).ToArray();
                var process = new CashRcnProcess { Code = code, Description = "Process" };
                foreach (var order in new[] { 1, 2 })
                    process.Rules.Add(new CashRcnProcess2Rule { Process = process, Order = order, Rule = rules[order - 1] });
                process = Save<CashRcnProcess, long>(process);
                return (profileId, process.Id, process.Rules.OrderBy(r => r.Order).Select(r => r.Rule.Id).ToArray(), rules[2].Id);
            }
        }

        /// <summary>A process-run setup posted on its create card with a process row is stored with that row (it answered "not-null property
        /// references a null or transient value ... CashRcnProcess2Params.Owner": the new row had no owner) and with its code.</summary>
        [TestMethod]
        public void CashRcnProcessParamsCard_PostedWithAProcessRow_IsStoredWithTheRow()
        {
            var code = "CS" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, processId;
            int companyId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                processId = Save<CashRcnProcess, long>(new CashRcnProcess { Code = code, Description = "Process" }).Id;
                companyId = Save<GeneralSetup.BL.Company, int>(new GeneralSetup.BL.Company { Code = code, Description = "Company" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Code", code }, { "Entity.Description", code }, { "Entity.Companies", companyId.ToString() },
                    { "Entity.ProcessesO[0].IsNewRow", "true" }, { "Entity.ProcessesO[0].Id", "0" }, { "Entity.ProcessesO[0].Process_SSL_Id", processId.ToString() }, { "Entity.ProcessesO[0].Order", "1" } };
                var controller = AreaController<CashRcnProcessParamsController>(typeof(CashRcnProcessParams), "CashRcnProcessParams", profileId, form);
                var card = Posted<CashRcnProcessParamsVM>(controller);

                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // a refused save draws its card,
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnProcessParams/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // which reads the request
                var result = controller.Create(card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<CashRcnProcessParams, long>>().Queryable.Single(p => p.Description == code);
                Assert.AreEqual((processId, code), (stored.Processes.Single().Process.Id, stored.Code)); // the code its card draws (it was not copied: NULL)
            }
        }

        /// <summary>An automatic cash pooling term posted on its create card for an account, its adjustment order as the card draws it, is stored (its
        /// validator asked the container for the best match triangle repository, registered under the term's own interface only; the card drew the
        /// order as a box per option, of which one was bound: refused, size must be between 3 and 3), and a second for the same account and currency refused.</summary>
        [TestMethod]
        public void AutomaticCashPoolingTermCard_PostedForAnAccount_IsStored_AndASecondRefused()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, accountId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = NewProfile();
                accountId = PaymentParties(tag).accToDb.Id;
            }
            string drawn;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The create card as the site draws it, its adjustment order by the editor its configurator names (the area's view).
                var controller = AreaController<AutomaticCashPoolingTermController>(typeof(AutomaticCashPoolingTerm), "AutomaticCashPoolingTerm", profileId);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/AutomaticCashPoolingTerm/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                if (!ALRIMEX.Web.Tests.SiteViews.Folders.Contains("BRADEREX.Cash.Web/Views/Cash/Shared"))
                    ALRIMEX.Web.Tests.SiteViews.Folders.Add("BRADEREX.Cash.Web/Views/Cash/Shared");
                var writer = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = writer;
                controller.Create().ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                IocContainer.Get<IUserSession>().CurrentUser = null;
                drawn = writer.ToString();
            }
            foreach (var first in new[] { true, false })
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Account_SSL_Id", accountId.ToString() }, { "Entity.Currency_SSL_Id", "EUR" },
                        { "Entity.DebitTolerance", "10.00" }, { "Entity.CreditTolerance", "10.00" } };
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(drawn, // the order as drawn: its boxes' values, its lists' choices
                        "name=\"([^\"]*CheckOptionsOrdered[^\"]*)\"[^>]*?(?:value=\"([^\"]*)\"|>(?:(?!</select>).)*?selected=\"selected\" value=\"([^\"]*)\")", System.Text.RegularExpressions.RegexOptions.Singleline))
                        form.Add(m.Groups[1].Value, m.Groups[2].Value + m.Groups[3].Value);
                    var controller = AreaController<AutomaticCashPoolingTermController>(typeof(AutomaticCashPoolingTerm), "AutomaticCashPoolingTerm", profileId, form);
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/AutomaticCashPoolingTerm/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                    var card = Posted<AutomaticCashPoolingTermVM>(controller);
                    IocContainer.Get<IUserSession>().CurrentUser = null;
                    var result = controller.Create(card);
                    System.Web.HttpContext.Current = null;

                    var errors = string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage));
                    if (first)
                        Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), errors);
                    else
                        StringAssert.Contains(errors, GeneralSetup.BL.SR.BestMatchTriangleEntityAlreadyExists);
                }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(1, IocContainer.Get<IRepository<AutomaticCashPoolingTerm, long>>().Queryable.Count(t => t.Account.Id == accountId));
        }

        /// <summary>An automatic cash pooling term's clone, as the edit helper clones it for its card, carries its adjustment order (its list of
        /// plain values had no relation registered: the clone card answered "Not possible copy ref to SimpleValue in details collection").</summary>
        [TestMethod]
        public void AutomaticCashPoolingTermClone_CarriesItsOrder()
        {
            var order = new System.Collections.Generic.List<CheckOptions> { CheckOptions.Compare, CheckOptions.Align, CheckOptions.Round };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var account = PaymentParties(DateTime.Now.Ticks.ToString().Substring(8)).accToDb;
                var id = Save<AutomaticCashPoolingTerm, long>(new AutomaticCashPoolingTerm { Account = account, Currency = ((Account)account.Master).Currency, CheckOptionsOrdered = order }).Id;
                var clone = IocContainer.Get<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<AutomaticCashPoolingTerm, AutomaticCashPoolingTermVM, long>>().CloneEntity(id);
                CollectionAssert.AreEqual(order, clone.Entity.CheckOptionsOrdered.ToList());
            }
        }

        /// <summary>A process's clone, as the edit helper clones it for its card, carries its rule rows with their rules (the rows, linked by their
        /// Process, were taken for a plain relation and not copied: the clone card drew none and the clone was stored without rules).</summary>
        [TestMethod]
        public void CashRcnProcessClone_CarriesItsRules()
        {
            var (_, processId, ruleIds, _) = StoredProcess("CC" + DateTime.Now.Ticks.ToString().Substring(8));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var clone = IocContainer.Get<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<CashRcnProcess, CashRcnProcessVM, long>>().CloneEntity(processId);
                CollectionAssert.AreEqual(ruleIds, clone.Entity.RulesR.OrderBy(r => r.Order).Select(r => r.Rule.Id).ToArray());
            }
        }

        /// <summary>The rule controller the area registers, in a request to the action, the user of that profile signed in.</summary>
        private static CashRcnRuleController RuleController(string action, long profileId)
        {
            var name = typeof(CashRcnRule).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
            var controller = SignedIn((CashRcnRuleController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashRcnRule", profileId);
            controller.RouteData.Values["action"] = action;
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            return controller;
        }
    }
}
