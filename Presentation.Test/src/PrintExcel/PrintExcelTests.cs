/*
 * Nightly MSTest checks of grid-to-Excel export against a test database rebuilt once per class.
 * Each test builds a grid controller, and GetExcelWorksheet fakes an HTTP context with Moq and
 * calls the controller's "GetExcelModel" through reflection, looking in the controller's
 * extensions too, to get an EPPlus worksheet. Where cell values are checked, the tests rebuild the
 * expected values from the same grid model, view preparation and repository the export uses, then
 * compare them with the sheet. The comment tests first store comments through AddEntitiesComments,
 * which also returns the text the sheet should show.
 */
#region U S I N G

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.GeneralSetup.Web.Models.Currency;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

#endregion

namespace Presentation.Test.PrintExcel
{
    /// <summary>
    /// Tests share the database built in MyClassInitialize, and the comment tests add comments to
    /// it, so later tests can see those rows.
    /// </summary>
    [TestClass]
    public class PrintExcelTests
    {
        #region T E S T   S U P P O R T

        /// <summary>
        /// Runs once before any test in the class and recreates the test database with the "en-US"
        /// culture.
        /// </summary>
        [ClassInitialize]
        public static void MyClassInitialize(TestContext TC)
        {
            // No extra scripts
            TestSchima.ReCreateTestDB(false, true, true, "en-US");
        }


        /// <summary>
        /// Runs before every test; AddEntitiesComments later reads the current user from the user
        /// session to build the expected comment prefix.
        /// </summary>
        [TestInitialize]
        public void MyTestInitialize()
        {
            InitTests.SetSuperCurrentUser();
        }


        #endregion


        #region T E S T S

        /// <summary>
        /// Checks every exported data cell of the currency grid against values read straight from
        /// the grid model.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestCurDataContent()
        {
            // The Lazy wraps the container's Get method, so the edit helper is resolved only when
            // the controller first uses it.
            var controller = new CurrencyController(new Lazy<IBaseEditControllerHelper<Currency, Currency, string>>(IocContainer.Get<IBaseEditControllerHelper<Currency, Currency, string>>));
            // The model is created with the saved-config suffix from the controller's task
            // metadata, so expected data is built from that configuration.
            var iModel = BaseGridModel.Instance<CurrencyIndexModel>(ControllersMetadata.GetTaskControl(typeof(CurrencyController)).SavedConfigSuffix, null);
            TestDataContentImpl(controller, iModel);
        }

        /// <summary>
        /// Same data check for the GL statement grid, whose view model type differs from the entity
        /// type.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestGlStmDataContent()
        {
            var controller = new GlStatementController(new Lazy<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>(IocContainer.Get<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>));
            var iModel = BaseGridModel.Instance<GlStatementIndexModel<GlStatementVM>>(ControllersMetadata.GetTaskControl(typeof(GlStatementController)).SavedConfigSuffix, null);
            TestDataContentImpl(controller, iModel);
        }

        /// <summary>
        /// Same data check for the bank statement grid.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestBnkStmDataContent()
        {
            var controller = new BnkStatementController(new Lazy<IBaseEditControllerHelper<BnkStatement, BnkStatementVM, long>>(IocContainer.Get<IBaseEditControllerHelper<BnkStatement, BnkStatementVM, long>>));
            var iModel = BaseGridModel.Instance<BnkStatementIndexModel>(ControllersMetadata.GetTaskControl(typeof(BnkStatementController)).SavedConfigSuffix, null);
            TestDataContentImpl(controller, iModel);
        }

        /// <summary>
        /// Same data check for the cash-flow grid; its controller needs a second lazily resolved
        /// repository.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestCfDataContent()
        {
            var controller = new CashFlowController(new Lazy<IBaseEditControllerHelper<CashFlow, CashFlowVM, long>>(IocContainer.Get<IBaseEditControllerHelper<CashFlow, CashFlowVM, long>>),
                new Lazy<IBudgetCodeSubstitutionRuleRepository>(IocContainer.Get<IBudgetCodeSubstitutionRuleRepository>));
            var iModel = BaseGridModel.Instance<CashFlowIndexModel<CashFlowVM>>(ControllersMetadata.GetTaskControl(typeof(CashFlowController)).SavedConfigSuffix, null);
            TestDataContentImpl(controller, iModel);
        }

        /// <summary>
        /// Тест покрывает вывод значений полей записей из репозитория, т.е. практически все
        /// настройки, заданные в загрузочной последовательности
        /// </summary>
        private static void TestDataContentImpl<TEntity, TId, TModel, TFRContainer>(BaseGridController<TEntity, TId, TModel, TFRContainer> controller,
            BaseReadOnlyModel<TEntity, TId> iModel) where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
            where TModel : BaseReadOnlyModel<TEntity, TId>
            where TFRContainer : FunctionalRightsContainer, IReadRights
        {
            // Default settings: no caption, ids, comments or table formatting, so the header sits
            // in row 1 and data starts in row 2.
            var settings = new ExcelSettings();
            var ws = GetExcelWorksheet(controller, settings);
            // The range starts at A2 to skip the header row; the 2D array is flattened row by row,
            // so 2 entities and 3 columns give 6 strings in the order row1col1, row1col2,
            // row1col3, row2col1, and so on.
            var tableData = ((object[,])ws.Cells["A2:" + ws.Dimension.End.Address].Value).Cast<object>().Select(c => c.ToString()).ToArray();

            var entityType = iModel.GetModelEntityType();
            var viewParams = iModel.GetPredefinedSettingsView(GridShowMode.Main, true);
            var filterParams = iModel.GetPredefinedFilter(GridShowMode.Main, true);

            // Applies the same view preparation as the export and removes XLExclude columns, so
            // the expected column set matches the exported one.
            ExcelExportHelper.PrepareMainViewParams(viewParams, (ExcelSettings)settings, iModel.CalcFieldsCfgFactory);
            foreach (var col in viewParams.Columns.Where(c => c.XLExclude).ToList())
                viewParams.Columns.Remove(col);

            // Loads page 1 with the same view and filter the export uses; Item1 holds the entity
            // rows.
            var entitiesForExcel = iModel.GetEntitiesByParameters(entityType, viewParams, filterParams, 1, null, true).Item1;

            var expectedTableData = new List<string>(viewParams.Columns.Count * entitiesForExcel.Count);
            // Columns are ordered by Order to match their left-to-right position in the sheet, so
            // the expected list follows the same row-by-row order as tableData.
            var sortedColumns = viewParams.Columns.OrderBy(c => c.Order).ToHashSet();
            foreach (dynamic e in entitiesForExcel)
                foreach (var col in sortedColumns)
                {
                    string colName = col.GetColumnName();
                    // Result rows are read with reflection, taking the field named after the
                    // column, and converted to strings as the sheet cells were.
                    expectedTableData.Add(e.GetType().GetField(colName).GetValue(e).ToString());
                }

            controller.Dispose();

            // Order matters here, so a column or row in a different position fails the test.
            CollectionAssert.AreEqual(expectedTableData, tableData);
        }

        /// <summary>
        /// Checks that ExcelSettings.SheetName becomes the worksheet name.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestSheetName()
        {
            var controller = new CurrencyController(new Lazy<IBaseEditControllerHelper<Currency, Currency, string>>(IocContainer.Get<IBaseEditControllerHelper<Currency, Currency, string>>));
            var name = typeof(Currency).FullName;
            // The full type name serves only as a distinctive sheet name.
            var sheetName = GetExcelWorksheet(controller, new ExcelSettings { SheetName = name }).Name;
            controller.Dispose();
            Assert.AreEqual(name, sheetName);
        }

        /// <summary>
        /// Checks that with AddTableCaption the sheet starts with the entity caption in A1 and the
        /// filter description in A2.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestAddHeaders()
        {
            var iModel = BaseGridModel.Instance<CurrencyIndexModel>(ControllersMetadata.GetTaskControl(typeof(CurrencyController)).SavedConfigSuffix, null);
            var controller = new CurrencyController(new Lazy<IBaseEditControllerHelper<Currency, Currency, string>>(IocContainer.Get<IBaseEditControllerHelper<Currency, Currency, string>>));
            var ws = GetExcelWorksheet(controller, new ExcelSettings { AddTableCaption = true });

            var tableCaption = LocalizationHelper.GetEntityCaption(typeof(Currency));
            var filter = iModel.GetPredefinedFilter(GridShowMode.Main, true);
            // The expected filter text comes from the controller's own formatter, fed the
            // predefined filter's id and its filters in configuration form.
            var tableParameters = controller.FilterExpressionString(filter.Id, null,
                ConfigurationFilterItem.ConvertToConfigurationFilterList(filter.Filters).ToArray());
            var excelTableCaption = ws.Cells["A1"].Value as string;
            var excelTableParameters = ws.Cells["A2"].Value as string;
            controller.Dispose();
            Assert.AreEqual(tableCaption, excelTableCaption);
            Assert.AreEqual(tableParameters, excelTableParameters);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void TestAddIds()
        {
            // Checks that with UseIds the first column holds the entity ids in row order.
            var controller = new GlStatementController(new Lazy<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>(IocContainer.Get<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>));
            var iModel = BaseGridModel.Instance<GlStatementIndexModel<GlStatementVM>>(ControllersMetadata.GetTaskControl(typeof(GlStatementController)).SavedConfigSuffix, null);
            var settings = new ExcelSettings { UseIds = true };
            var ws = GetExcelWorksheet(controller, settings);

            // Column 1 from row 2 to the last used row, with the header row skipped.
            var excelIds = ((object[,])ws.Cells[2, 1, ws.Dimension.End.Row, 1].Value).Cast<string>().ToArray();

            var entityType = iModel.GetModelEntityType();
            var viewParams = iModel.GetPredefinedSettingsView(GridShowMode.Main, true);
            var filterParams = iModel.GetPredefinedFilter(GridShowMode.Main, true);

            // Prepares the view with the same settings, UseIds included, so it contains the id
            // column looked up below.
            ExcelExportHelper.PrepareMainViewParams(viewParams, settings, iModel.CalcFieldsCfgFactory);
            foreach (var col in viewParams.Columns.Where(c => c.XLExclude).ToList())
                viewParams.Columns.Remove(col);
            var entities = iModel.GetEntitiesByParameters(entityType, viewParams, filterParams, 1, null, true).Item1;

            var result = new List<string>(entities.Count);
            // The id column is the one whose property path is "Id" on the grid's own root entity,
            // not an Id reached through a related entity.
            var idColTitle = viewParams.Columns.First(c => c.GetPropertyPathInfo().RootEntityType == viewParams.GetEntityType()
                    && c.GetPropertyPathInfo().PropertyPathFromRoot == nameof(Entity<long>.Id)).GetColumnName();

            foreach (dynamic entity in entities)
                result.Add(entity.GetType().GetField(idColTitle).GetValue(entity).ToString());

            controller.Dispose();
            CollectionAssert.AreEqual(result, excelIds);
        }

        /// <summary>
        /// Adds one, two and three comments to the first three currencies and checks that the last
        /// sheet column shows them per id.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestAddComments()
        {
            var controller = new CurrencyController(new Lazy<IBaseEditControllerHelper<Currency, Currency, string>>(IocContainer.Get<IBaseEditControllerHelper<Currency, Currency, string>>));
            
            var comments = new List<string[]>
            {
                new[] { "Ent1Cmnt1" },
                new[] { "Ent2Cmnt1", "Ent2Cmnt2" },
                new[] { "Ent3Cmnt1", "Ent3Cmnt2", "Ent3Cmnt3" }
            };
            // Writes the comments to the database and returns the text each commented row should
            // show.
            AddEntitiesComments<Currency, string>(comments, out var entitiesComments);

            var settings = new ExcelSettings { UseIds = true, UseComments = true };
            var worksheet = GetExcelWorksheet(controller, settings);
            
            // The comment cells are taken as the last used column from row 2 down.
            var commentCells = worksheet.Cells[2, 
                worksheet.Dimension.End.Column,
                worksheet.Dimension.End.Row, 
                worksheet.Dimension.End.Column];

            var currentWorksheetComments = new List<EntityComments>();

            // Only rows with a non-empty comment cell are collected, so rows of entities without
            // comments are left out.
            foreach (var i in commentCells.Where(c => !((object)c.Value).ToString().IsNullOrEmpty()).Select(c => c.Start.Row).ToList())
                currentWorksheetComments.Add(new EntityComments
                {
                    Id = worksheet.Cells[i, 1].Value.ToString(),
                    Comments = worksheet.Cells[i, worksheet.Dimension.End.Column].Value.ToString()
                });

            controller.Dispose();

            // Compared without regard to order, since the sheet's row order need not match the
            // repository order.
            CollectionAssert.AreEquivalent(entitiesComments, currentWorksheetComments);
        }

        /// <summary>
        /// Checks that for the GL statement grid the comments appear in the column of the comment
        /// Count aggregate and not in an added last column.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestAddCommentsAfterCmntsCountCol()
        {
            var controller = new GlStatementController(new Lazy<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>(IocContainer.Get<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>>));
            var iModel = BaseGridModel.Instance<GlStatementIndexModel<GlStatementVM>>(ControllersMetadata.GetTaskControl(typeof(GlStatementController)).SavedConfigSuffix, null);

            var comments = new List<string[]>
            {
                new[] { "Ent1Cmnt1" },
                new[] { "Ent2Cmnt1", "Ent2Cmnt2" },
                new[] { "Ent3Cmnt1", "Ent3Cmnt2", "Ent3Cmnt3" }
            };
            AddEntitiesComments<GlStatement, long>(comments, out var entitiesComments);

            var settings = new ExcelSettings { UseIds = true, UseComments = true };

            var viewParams = iModel.GetPredefinedSettingsView(GridShowMode.Main, true);
            ExcelExportHelper.PrepareMainViewParams(viewParams, (ExcelSettings)settings, iModel.CalcFieldsCfgFactory);
            foreach (var col in viewParams.Columns.Where(c => c.XLExclude).ToList())
                viewParams.Columns.Remove(col);

            // Finds the comment entity type for the grid's entity, so the matching Count column
            // can be located.
            var cmntTp = CommentsHelper.GetCommentTypeByEntityType(viewParams.GetEntityType());

            var cmntCol = viewParams.Columns.FirstOrDefault(c =>
                c.GetPropertyPathInfo().RootEntityType == cmntTp && c.Aggregate == AggregateFunction.Count);

            // Without such a column the column position below cannot be computed, so the test
            // stops with an explicit error.
            if (cmntCol == null)
                throw new InvalidOperationException("There is no Comments (Count) column...");

            // Adds one for Excel's 1-based columns and one for the id column that UseIds puts
            // first (ids are read from column 1); a comment column at zero-based index 2 maps to
            // sheet column 4.
            var cmntColIndex = viewParams.Columns.OrderBy(c => c.Order).ToList().IndexOf(cmntCol) + 2;

            var worksheet = GetExcelWorksheet(controller, settings);

            var commentCells = worksheet.Cells[2, cmntColIndex, worksheet.Dimension.End.Row, cmntColIndex];
            var currentWorksheetComments = new List<EntityComments>();

            foreach (var i in commentCells.Where(c => !((object)c.Value).ToString().IsNullOrEmpty()).Select(c => c.Start.Row).ToList())
                currentWorksheetComments.Add(new EntityComments
                {
                    Id = worksheet.Cells[i, 1].Value.ToString(),
                    Comments = worksheet.Cells[i, cmntColIndex].Value.ToString()
                });

            controller.Dispose();
            
            CollectionAssert.AreEquivalent(entitiesComments, currentWorksheetComments);
        }

        /// <summary>
        /// Checks that ApplyTableFormating creates a table covering the whole used range.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void TestAddTableFormatting()
        {
            var controller = new CurrencyController(new Lazy<IBaseEditControllerHelper<Currency, Currency, string>>(IocContainer.Get<IBaseEditControllerHelper<Currency, Currency, string>>));

            var ws = GetExcelWorksheet(controller, new ExcelSettings { ApplyTableFormating = true });

            var expectedTableRange = ws.Dimension.Address;
            var tableRange = ws.Tables[0].Address.ToString();

            controller.Dispose();

            Assert.AreEqual(expectedTableRange, tableRange);
        }

        #endregion


        #region H E L P E R S

        /// <summary>
        /// Calls a controller method by name even when it is non-public, so tests can reach
        /// "GetExcelModel" without a public route.
        /// </summary>
        private static object InvokeControllerMethod(Controller controller, string methodName, object[] parameters)
        {
            // FlattenHierarchy with Static also finds inherited public and protected static
            // methods.
            MethodInfo GetMethod(object o)
                => o.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);

            var method = GetMethod(controller);

            if (!Equals(method, null))
                return method.Invoke(controller, parameters);

            // If the controller lacks the method, each extension is searched in turn and the first
            // one that has it is used.
            if (controller is BaseController.IControllerWithExtentions ctWithEx)
                foreach (var ex in ctWithEx.GetExtentions())
                {
                    method = GetMethod(ex);

                    if (Equals(method, null))
                        continue;
                    
                    var excr = (Controller)ex;
                    // The extension gets the controller's context, so it sees the same mocked
                    // request and route data.
                    excr.ControllerContext = controller.ControllerContext;

                    return method.Invoke(excr, parameters);
                }
            
            // Reached when neither the controller nor any extension has a method by that name.
            throw new BLException($"Method {methodName} was not found in neither {controller.GetType().FullName} nor extensions");
        }

        /// <summary>
        /// Runs the controller's Excel export with default grid query parameters and returns the
        /// worksheet it produced.
        /// </summary>
        private static ExcelWorksheet GetExcelWorksheet<TEntity, TId, TModel, TFRContainer>(BaseGridController<TEntity, TId, TModel, TFRContainer> controller,
            ExcelSettings settings) where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
            where TModel : BaseReadOnlyModel<TEntity, TId>
            where TFRContainer : FunctionalRightsContainer, IReadRights
        {
            // Стартовая модель с параметрами конфигураций... установленными по умолчанию
            var queryParameters = new GridFilterModel();
            // Params and Items are set up to return empty collections, so controller code reading
            // them finds empty collections instead of mock defaults.
            var request = new Mock<HttpRequestBase>();
            request.SetupGet(r => r.Params).Returns(new NameValueCollection());
            var context = new Mock<HttpContextBase>();
            context.SetupGet(f => f.Request).Returns(request.Object);
            context.SetupGet(f => f.Items).Returns(new Hashtable());

            var routeData = new RouteData();
            // Empty area and controller route values are added to the route data the controller
            // reads.
            routeData.DataTokens.Add("area", string.Empty);
            routeData.Values.Add("controller", string.Empty);

            controller.ControllerContext = new ControllerContext(context.Object, routeData, controller);
            // Seven arguments are passed positionally with settings last and nulls for the others,
            // so they must match the method's signature in count and order.
            var model = InvokeControllerMethod(controller, "GetExcelModel",
                new object[] { null, queryParameters, null, null, null, null, settings });

            // The returned object is cast to the id-typed Excel model, which builds the worksheet.
            return ((GridExcelModel<TId>)model).GetResultedWorksheet();
        }

        /// <summary>
        /// Adds the given comments to the first entities of the repository, one array per entity,
        /// and returns the text the export should show for each.
        /// </summary>
        private static void AddEntitiesComments<TEntity, TId>(IList<string[]> comments, out List<EntityComments> entitiesComments) 
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            // Takes at most comments.Count entities; if fewer exist, only that many arrays are
            // used.
            var entities = IocContainer.Get<IRepository<TEntity, TId>>().Queryable.Take(comments.Count);

            var entitiesIdentifiers = entities.Select(e => e.Id).ToList();
            // The current user's Code starts each expected comment line, matching the user passed
            // to AddComment.
            var currentUser = (User)IocContainer.Get<IUserSession>().CurrentUser.MasterEntity;
            // The date is taken once as a UTC short date string for every expected line.
            var date = DateTimeHelper.UtcNow.ToShortDateString();

            var entityType = typeof(TEntity);

            entitiesComments = new List<EntityComments>();

            for (var i = 0; i < entitiesIdentifiers.Count; i++)
            {
                // Pooled builder with 512 characters reserved; GetStringAndRelease below returns
                // it to the pool.
                var stb = PooledStringBuilder.Get(512);

                foreach (var c in comments[i])
                {
                    CommentsHelper.AddComment(entityType, entitiesIdentifiers[i].ToString(), c, currentUser);
                    // Each comment becomes "<user code> <date>: <text>;", the line format compared
                    // with the sheet's comment cell.
                    stb.Append(currentUser.Code).Append(' ').Append(date).Append(": ").Append(c).Append(';');

                    // A line break follows each line except the last, so three comments give three
                    // lines and no trailing break.
                    if (Array.IndexOf(comments[i], c) != comments[i].Length - 1)
                        stb.AppendLine();
                }

                entitiesComments.Add(new EntityComments
                {
                    Id = entitiesIdentifiers[i].ToString(),
                    Comments = PooledStringBuilder.GetStringAndRelease(stb)
                });
            }
        }

        #endregion
    }
}
