/*
 * The tests call the general setup web module's list-page actions on data they store themselves.
 * Each test opens an IoC scope with functional right checks turned off and saves its records under
 * a code made unique from the clock's ticks. It then calls an action and checks the grid HTML, the
 * JSON content, TempData or what the database holds afterwards. Where an action reads the request,
 * a fake HttpContext is set just before the call and cleared just after. Work that must be stored
 * before a later step reads it goes in separate scopes, one after another, so each step reads back
 * what the earlier one stored.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Tests;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Kendo.Mvc.UI.Fluent;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The list pages' filter apply, audit revisions, delete and grid portlet configuration.</summary>
    public partial class GridTests
    {
        /// <summary>The filter panel's apply on the bank groups' list (its view has the group's banks as detail grid) answers its rows.</summary>
        [TestMethod]
        public void BankGroupList_FilterApply_AnswersItsRows()
        {
            // The code is the prefix plus the ticks' digits from the ninth on. Ticks
            // 638512345678901234 give "AG5678901234", so each run stores fresh records and
            // "<td>code</td>" matches only this run's row.
            var code = "AG" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Clears any user left in the session so the saves below are not made as that
                // user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // Update answers the stored bank, and the group's Entities set refers to that
                // instance.
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Grouped bank" });
                var group = new BankGroup { Code = code, Description = "Applied group", Entities = new System.Collections.Generic.HashSet<Bank> { bank } };
                // The group is saved with its bank, so the list row has a group with a detail grid
                // under it.
                IocContainer.Get<IRepository<BankGroup, int>>().Update(group);

                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/BankGroup/ReloadGridByFilter", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the actions and the detail grid's link read the request
                // With a null filter and "0", "0", the action answers a partial view result whose
                // Model is the list's grid model. The dynamic call reaches the action on whatever
                // controller CreateController builds.
                var grid = (BaseGridModel)((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)((dynamic)CreateController("Common", "BankGroup", "ReloadGridByFilter")).ReloadGridByFilter(null, "0", "0")).Model;
                Assert.IsNotNull(grid.GetDetailConfig()); // as the grid's view reads it
                // Builds the table without a view: a Kendo GridBuilder over the model's rows, with
                // columns bound as the model binds them, renders the HTML the page would get.
                var html = new GridBuilder<dynamic>(new HtmlHelper(new ViewContext(), new ViewPage()), grid.GridData).Columns(grid.BindColumnsDynamic).ToHtmlString();
                // Clears the fake context so later code does not run inside this request.
                System.Web.HttpContext.Current = null;

                // Code then description in adjacent cells checks that the group is listed and that
                // the first two columns come in that order.
                StringAssert.Contains(html, "<td>" + code + "</td><td>Applied group</td>");
            }
        }

        /// <summary>The company group card's detail row under one of its companies (LoadDetailGrid, as the multi-select lookup draws it):
        /// the grid of that company's groups (no controller had the action).</summary>
        [TestMethod]
        public void CompanyGroupCard_CompanyDetailRow_LoadsTheCompanysGroups()
        {
            var code = "DG" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Grouped company" });
                // This group holds the company; the next one holds none and is the negative case
                // for the last assertion.
                IocContainer.Get<IRepository<CompanyGroup, int>>().Update(new CompanyGroup { Code = code, Description = "Detail group", Entities = new System.Collections.Generic.HashSet<Company> { company } });
                IocContainer.Get<IRepository<CompanyGroup, int>>().Update(new CompanyGroup { Code = "N" + code, Description = "Other group" });
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/CompanyGroup/LoadDetailGrid", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the grid's columns read the request
                // The action gets the master type by assembly-qualified name, its key property
                // "Id", the path "Groups", the company's id as text and "Entity_Entities". From
                // these it answers the grid of groups linked to that company.
                var grid = (BaseGridModel)((dynamic)CreateController("Common", "CompanyGroup", "LoadDetailGrid"))
                    .LoadDetailGrid(typeof(Company).AssemblyQualifiedName, "Id", "Groups", company.Id.ToString(), "Entity_Entities").Model;
                var html = new GridBuilder<dynamic>(new HtmlHelper(new ViewContext(), new ViewPage()), grid.GridData).Columns(grid.BindColumnsDynamic).ToHtmlString();
                System.Web.HttpContext.Current = null;

                StringAssert.Contains(html, "<td>" + code + "</td><td>Detail group</td>");
                // "Other group" is stored in the same run but holds no company, so it must be
                // filtered out.
                Assert.IsFalse(html.Contains("Other group"));
            }
        }

        /// <summary>The company groups' list detail row: its link's values answer the group's companies (its filter joined the group by "Id",
        /// not by its Entities: "Invalid join").</summary>
        [TestMethod]
        public void CompanyGroupList_DetailRowLink_LoadsTheGroupsCompanies()
        {
            var code = "DL" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Listed company" });
                var group = IocContainer.Get<IRepository<CompanyGroup, int>>().Update(new CompanyGroup { Code = code, Description = "Listed group", Entities = new System.Collections.Generic.HashSet<Company> { company } });
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/CompanyGroup/ReloadGridByFilter", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var list = (BaseGridModel)((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)((dynamic)CreateController("Common", "CompanyGroup", "ReloadGridByFilter")).ReloadGridByFilter(null, "0", "0")).Model;
                // Takes the list's only detail grid across all detail pages and parses the query
                // part of its LoadUrl. The next call then gets exactly the filter values the row's
                // link would send. Single throws if there are none or more than one.
                var query = System.Web.HttpUtility.ParseQueryString(list.GetDetailConfig().Pages.SelectMany(p => p.Grids).Single().LoadUrl.Split('?')[1]);
                // The Company controller's action gets the link's root entity, property path, add
                // value and operator, plus the group's id as the value the row supplies. All other
                // arguments are null.
                var grid = (BaseGridModel)((dynamic)CreateController("Common", "Company", "LoadScrollableAllDataGrid")).LoadScrollableAllDataGrid(
                    null, null, query["filterRootEntity"], query["filterPropertyPath"], query["filterAddValue"], query["filterOperator"], group.Id.ToString(), null, null, null).Model;
                var html = new GridBuilder<dynamic>(new HtmlHelper(new ViewContext(), new ViewPage()), grid.GridData).Columns(grid.BindColumnsDynamic).ToHtmlString();
                System.Web.HttpContext.Current = null;

                // The company's code in a cell shows the link's filter joined the company to the
                // group.
                StringAssert.Contains(html, "<td>" + code + "</td>");
            }
        }

        /// <summary>A bank group's clone (the list's Clone: the card's record as the edit helper clones it), stored under a new code, holds the
        /// group's banks (its many-to-many link was registered a plain relation: the clone drew and stored none).</summary>
        [TestMethod]
        public void BankGroupClone_IsStoredWithItsBanks()
        {
            var code = "CG" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Grouped bank" });
                // Only the id is kept, so the clone is drawn from what was stored.
                var id = IocContainer.Get<IRepository<BankGroup, int>>().Update(new BankGroup { Code = code, Description = "Cloned group", Entities = new System.Collections.Generic.HashSet<Bank> { bank } }).Id;
                // The edit helper resolved for BankGroup clones the stored group by id. It answers
                // a wrapper whose Entity is the copy.
                var clone = IocContainer.Get<ALRIMEX.Web.Main.Controllers.EditController.IBaseEditControllerHelper<BankGroup, BankGroup, int>>().CloneEntity(id);
                // A different code lets the copy be stored as a record of its own next to the
                // source group.
                clone.Entity.Code = "N" + code;
                // Storing the wrapper stores the copy together with whatever links the clone drew.
                IocContainer.Get<IRepository<BankGroup, int>>().Update(clone);
            }
            // A new scope reads from the database rather than from objects the first scope loaded.
            // Single on Entities needs exactly one linked bank, and its code must be the source
            // bank's.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(code, IocContainer.Get<IRepository<BankGroup, int>>().Queryable.Single(g => g.Code == "N" + code).Entities.Single().Code);
        }

        /// <summary>The audit page's revisions of a company whose custom field changed once: its creation and the field's change.</summary>
        [TestMethod]
        public void CompanyAudit_WithACustomFieldChangedOnce_ListsItsRevisions()
        {
            var code = "AR" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // A custom field type under the run's code; the definition below attaches it to
                // Company.
                var type = IocContainer.Get<IRepository<UDFType, long>>().Update(new UDFType { Code = code, Caption = "Ref", Length = 50 });
                // EntityPath is the Company type's registry id as text. Order comes from the run's
                // digits, so each run's definition gets its own order.
                IocContainer.Get<IRepository<UDFDef, int>>().Update(new UDFDef { UDFTp = type, Entity = nameof(Company), EntityPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Company)), Order = int.Parse(code.Substring(4)) });
                // Empties the UDF definition store so the following save and read work from the
                // definitions as now stored, this one included.
                UDFManager.Instance.ClearUdfDefStore();
                // Saving the company makes its first revision.
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Audited company" }).Id;
            }
            // The change is made in a scope of its own, so it is stored as a second revision.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var companies = IocContainer.Get<IRepository<Company, int>>();
                // Read with no eager loading and cast to the wrapper to reach its UDFs. Single by
                // code picks this run's field among any fields defined earlier.
                var company = (EntityWithExtenders<Company, int>)companies.GetWithExtenders(id, EagerLoadingMode.None);
                ((CompanyUDF)company.UDFs.Single(u => u.Code == code)).ValueStr = "REF-1";
                companies.Update(company);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The action answers a ContentResult whose Content is JSON text; the checks below
                // search it as a string.
                var revisions = ((ContentResult)Call(CreateController("Common", "Company", "_RevisionsForAuditHierarchy"), "_RevisionsForAuditHierarchy", id, 1, 20)).Content;

                // Creation is listed under the type name "AuditTypeAdded".
                StringAssert.Contains(revisions, "\"RevisionType\":\"AuditTypeAdded\"");
                StringAssert.Contains(revisions, "\"RevisionType\":\"Modified\""); // the field's change
            }
        }

        /// <summary>The audit page's Compare: each of a company's two revisions answers, as JSON, the company as that revision left it.</summary>
        [TestMethod]
        public void CompanyAudit_RevisionJsonDetails_AnswersEachRevisionsValues()
        {
            var code = "AJ" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // Create, change and read each get their own scope, so the audit stores two
                // revisions.
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "First state" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var company = IocContainer.Get<IRepository<Company, int>>().Get(id);
                company.Description = "Second state";
                IocContainer.Get<IRepository<Company, int>>().Update(company);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Revision numbers for this company, converted to int.
                var revisions = IocContainer.Get<ISessionHelper>().AuditReader().GetRevisions(typeof(Company), id).Select(Convert.ToInt32).ToList();
                // Each revision is asked for with its 1-based position n + 1 and false. The first
                // assertion below takes the reader's list as oldest first.
                var json = revisions.Select((r, n) => ((ContentResult)Call(CreateController("Common", "Company", "RevisionJsonDetails"), "RevisionJsonDetails", id, r, n + 1, false)).Content).ToList();

                // Exactly two: the creation and the one change.
                Assert.AreEqual(2, json.Count);
                StringAssert.Contains(json[0], "\"Description\":\"First state\"");
                StringAssert.Contains(json[1], "\"Description\":\"Second state\"");
            }
        }

        /// <summary>A bank's two revisions around a change of its country: each revision's card and the Compare's JSON show its country as it
        /// stood, by its key (they showed the simple fields only: the two looked alike).</summary>
        [TestMethod]
        public void BankAudit_RevisionsAroundACountryChange_ShowEachCountry()
        {
            var code = "AK" + DateTime.Now.Ticks.ToString().Substring(8);
            // One letter from the current second: at second 30, 30 % 26 = 4 gives "KE". Runs in
            // the same second of another minute reuse the key, hence the existence check below.
            var country = "K" + (char)('A' + DateTime.Now.Second % 26);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                if (IocContainer.Get<IRepository<Country, string>>().Get(country) == null)
                    IocContainer.Get<IRepository<Country, string>>().Update(new Country { Id = country, Description = "Revised country" });
                // The bank is created without a country, so its first revision has none.
                id = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Audited bank" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var bank = IocContainer.Get<IRepository<Bank, int>>().Get(id);
                // The country is loaded in this scope and set, so the second revision holds it.
                bank.Country = IocContainer.Get<IRepository<Country, string>>().Get(country);
                IocContainer.Get<IRepository<Bank, int>>().Update(bank);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().EndSession(); // the revisions' requests read in a session of their own (the country not loaded)
                // Revisions are read after the session ends, so the actions below load the country
                // themselves.
                var revisions = IocContainer.Get<ISessionHelper>().AuditReader().GetRevisions(typeof(Bank), id).Select(Convert.ToInt32).ToList();
                // Compare's JSON for each revision, in the same order and positions as the cards
                // below.
                var json = revisions.Select((r, n) => ((ContentResult)Call(CreateController("Common", "Bank", "RevisionJsonDetails"), "RevisionJsonDetails", id, r, n + 1, false)).Content).ToList();
                var cards = revisions.Select((r, n) =>
                {
                    // Each card needs its own controller, because the view is rendered with that
                    // controller's context.
                    var controller = CreateController("Common", "Bank", "RevisionDetails");
                    var card = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)Call(controller, "RevisionDetails", id, r, n + 1, false);
                    // Renders the revision's view with its view data, giving the card's HTML.
                    return SiteViews.Render(controller.ControllerContext, card.ViewName, card.ViewData);
                }).ToList();

                // Before the change the country is null in the JSON and an empty cell on the card;
                // after it, an object with only its Id, and the key in the cell.
                StringAssert.Contains(json[0], "\"Country\":null");
                StringAssert.Contains(json[1], "\"Country\":{\"Id\":\"" + country + "\"}");
                StringAssert.Contains(cards[0], "<th>Country</th><td></td>");
                StringAssert.Contains(cards[1], "<th>Country</th><td>" + country + "</td>");
            }
        }

        /// <summary>Deleting a country a bank names answers the list's "not deleted: in use" and the country stays; an unused one is deleted.</summary>
        [TestMethod]
        public void CountryDelete_InUseAnswersNotDeleted_UnusedIsDeleted()
        {
            // Both keys share the letter taken from the current second: at second 5 they are "UF"
            // and "NF".
            var codes = new[] { "U", "N" }.Select(c => c + (char)('A' + DateTime.Now.Second % 26)).ToArray();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var countries = IocContainer.Get<IRepository<Country, string>>();
                // The used country is reused if an earlier run left it; otherwise it is created.
                var used = countries.Get(codes[0]) ?? countries.Update(new Country { Id = codes[0], Description = "Used country" });
                if (countries.Get(codes[1]) == null) countries.Update(new Country { Id = codes[1], Description = "Unused country" });
                // A bank naming the first country makes it in use; the second is named by no bank
                // this test stores.
                IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "CD" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Bank in the country", Country = used });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Country", "Delete");
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/Country/Delete", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the actions read the request
                // Both keys go in one call. They are wrapped in an object array so the string
                // array reaches Delete as its one argument, not as the argument list.
                Call(controller, "Delete", new object[] { codes });
                System.Web.HttpContext.Current = null;

                // The warning names the refused key followed by ": " and holds the HTML-encoded
                // in-use message.
                StringAssert.Contains((string)controller.TempData["warning"], codes[0] + ": ");
                StringAssert.Contains((string)controller.TempData["warning"], System.Web.HttpUtility.HtmlEncode(ALRIMEX.Web.Main.SR.EntityAlreadyInUse));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) // read as stored: the test signs no user in
            {
                // The used country is still stored and the unused one is gone.
                Assert.IsNotNull(IocContainer.Get<IRepository<Country, string>>().Get(codes[0]));
                Assert.IsNull(IocContainer.Get<IRepository<Country, string>>().Get(codes[1]));
            }
        }

        /// <summary>The bank list's grid portlet configuration (the dashboard editor's list chosen) lists a layout saved for it.</summary>
        [TestMethod]
        public void BankList_GridPortletConfig_ListsASavedLayout()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The layout column whose root path is Bank.Code, taken from the configuration
                // page's model.
                var column = ConfigurationPage().ConfigurationModel.LayoutModel.Columns.Single(c => RootPath(c.Id) == nameof(Bank.Code));
                var profileId = _profileId;
                // Saves a new layout coded "W" plus the tag for the test's profile, with that
                // single column.
                SaveConfiguration(c => c.SaveLayoutConfiguration, "SaveLayoutConfiguration",
                    new { ConfigurationParameters = new { Code = "W" + tag, Profile = new { Id = profileId } }, IsNewConfiguration = true, Columns = new[] { new { column.Id } } });
                var controller = BankPage("GridPortletConfig");
                ((UserTechInfo)IocContainer.Get<IUserSession>().CurrentUser.Extenders[typeof(UserTechInfo)]).PersPrfl = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId);

                // The key names the list, then '#', then Bank's full type name.
                var config = (MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)controller.GridPortletConfig("common/bank#" + typeof(Bank).FullName);

                // The rendered Shared view must hold an option whose text is the saved layout's
                // code.
                StringAssert.Contains(SiteViews.Render(controller.ControllerContext, "Shared/" + config.ViewName, config.ViewData), ">W" + tag + "</option>");
            }
        }
    }
}
