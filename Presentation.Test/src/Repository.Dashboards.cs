// The predefined dashboards of Repository: they name the web areas' controllers (BRADEREX.Administration.Web, BRADEREX.Cash.Web, RALRENEX.Web, BRADEREX.AccAuthorization.Web, BRADEREX.GeneralSetup.Web, BRADEREX.Reconciliation.Web).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRADEREX.AccAuthorization.BL.Correspondence;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Controllers;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Controllers.Widgets;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Modularity;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Presentation.Test
{
    internal partial class Repository
    {
        /// <summary>
        /// Filter and layout choice for one list-portlet link. AddListPortletForModule copies its
        /// four strings into the link's FilterId, FilterName, LayoutId and LayoutName parameters.
        /// Ids are kept as invariant strings, so PortletFilterLayout(1, name) gives FilterId "1",
        /// LayoutId "0" and LayoutName DEFVIEW.
        /// </summary>
        private class PortletFilterLayout
        {
            public PortletFilterLayout(long? filterId = null, string filterName = null, long? layoutId = null, string layoutName = null)
            {
                // A missing id is stored as "0", and missing names fall back to DEFFLTR and
                // DEFVIEW. These are the same defaults AddListPortletForModule applies when no
                // layout is given.
                FilterId = (filterId.HasValue ? filterId.Value.ToStringInvariant() : null) ?? "0";
                LayoutId = (layoutId.HasValue ? layoutId.Value.ToStringInvariant() : null) ?? "0";
                FilterName = filterName ?? "DEFFLTR";
                LayoutName = layoutName ?? "DEFVIEW";
            }

            /// <summary>
            /// Variant for filters identified by a Guid: FilterId is the Guid in its default
            /// hyphenated form, and the layout is always "0" with the name DEFVIEW.
            /// </summary>
            public PortletFilterLayout(Guid filterId, string filterName)
            {
                FilterId = filterId.ToString() ?? "0";
                FilterName = filterName ?? "DEFFLTR";
                LayoutId = "0";
                LayoutName = "DEFVIEW";
            }

            /// <summary>
            /// All four properties are get-only and set only by the constructors, so a layout
            /// cannot change once built.
            /// </summary>
            public string FilterId { get; }

            public string FilterName { get; }

            public string LayoutId { get; }

            public string LayoutName { get; }
        }

        /// <summary>
        /// Builds the JSON text of one KPI widget parameter by plain string concatenation: each
        /// cell adds Type, Clr and TClr keys with its number as suffix, and the refresh interval is
        /// appended as Rtv. Values are inserted unescaped.
        /// </summary>
        private class KpiWidget
        {
            /// <summary>
            /// Refresh interval written as Rtv: 30 minutes unless the TimeSpan constructor is used.
            /// </summary>
            private TimeSpan _rtv;

            /// <summary>
            /// Preformatted cell fragments in the order they were added; ToString joins them with
            /// ", ".
            /// </summary>
            private List<string> Cells { get; } = new List<string>();

            public KpiWidget()
            {
                _rtv = TimeSpan.FromMinutes(30);
            }

            /// <summary>
            /// The dashboard builders in this file use only the parameterless constructor, so their
            /// widgets all refresh every 30 minutes.
            /// </summary>
            public KpiWidget(TimeSpan refreshTimeValue)
            {
                _rtv = refreshTimeValue;
            }

            public void AddCell(Type type, string param, string color = "White", string textColor = "DBlue")
            {
                // Cells are numbered from 1 in the order they are added. The number becomes the
                // suffix of the Type, Clr and TClr keys.
                var cell = new KpiWidgetCell(Cells.Count + 1, type, param, color, textColor);
                // Only the finished text of the cell is kept; the cell object itself is dropped.
                Cells.Add(cell.Value);
            }

            /// <summary>
            /// With one cell the result reads {"widgetName":"KPIWidget",
            /// "Type1":"…","Clr1":"White","TClr1":"DBlue","Rtv":"18000000000"}, the cell text
            /// starting with its own leading space.
            /// </summary>
            public override string ToString()
            {
                // Rtv is written as the tick count of the refresh interval; the default of 30
                // minutes gives "18000000000".
                return "{\"widgetName\":\"KPIWidget\", " + string.Join(", ", Cells) + ",\"Rtv\":\"" + _rtv.Ticks.ToStringInvariant() + "\"}";
            }
        }

        /// <summary>
        /// One KPI cell rendered once, at construction, as a JSON fragment of three keys suffixed
        /// with the cell number.
        /// </summary>
        private class KpiWidgetCell
        {
            public string Value { get; }

            public KpiWidgetCell(int i, Type type, string param, string color, string textColor)
            {
                // The static fields are read by reflection; when the type lacks one, that part of
                // the handler name is simply empty.
                var baseHandlerName = type.GetField("BaseWidgetHandlerName")?.GetValue(null) as string;
                var handlerSuffix = type.GetField("HandlerSuffix")?.GetValue(null) as string;
                var index = i.ToStringInvariant();
                // Example: cell 2 of type CashFlowEntriesKpiWidgetFactory with param P gives
                // "Type2":"CashFlowEntriesKpiWidgetFactory#" followed by that type's
                // BaseWidgetHandlerName, then P, then its HandlerSuffix, plus Clr2 and TClr2.
                Value = " \"Type" + index + "\":\"" + type.Name + "#" + baseHandlerName + param + handlerSuffix +
                        "\",\"Clr" + index + "\":\"" + color + "\",\"TClr" + index + "\":\"" + textColor + "\"";
            }
        }

        /// <summary>
        /// Builds the predefined dashboards of the public profile from the current menu and saves
        /// the new ones. Each dashboard's portlets are resolved against one flattened submenu list,
        /// so an entity or controller that the menu lacks makes a GetTaskBy lookup throw inside the
        /// transaction, and that exception leaves the method before the Update and the cache reset.
        /// </summary>
        public static void CreateUpdateDashboards(bool forProduction)
        {
            // update menu items
            try
            {
                // A failure to load the menu files is only logged; the method goes on and builds
                // dashboards from whatever menu the builder then offers.
                FileMenu.LoadMenu();
            }
            catch (Exception ex)
            {
                LogTools.GetCurrentClassLogger().Error("Failed to load menu files.", ex);
            }
            var builder = new TechMenuBuilder();
            var model = builder.MenuRoot;
            var moduleMenus = model.ModuleMenus;

            // Flattens the module, category and submenu levels into one list; every lookup below
            // (GetTaskByEntity, GetTaskByController, GetTasksFromModule) searches this list.
            var menuItems = moduleMenus.SelectMany(x => x.Value.CategoryMenus).SelectMany(x => x.Value.SubMenus).ToList();
            // Every dashboard created here belongs to the public profile, which is also part of
            // the duplicate check in Add.
            var publicProfile = IocContainer.Get<IUserProfileRepository>().GetPublicProfile();

            // Reused by Add for the existence queries and at the end for the single Update.
            var repoDashboards = IocContainer.Get<IRepository<Dashboard, long>>();
            var sessHelper = IocContainer.Get<ISessionHelper>();
            var dashboards = new List<Dashboard>();

            // The dashboard-level refresh of 45 minutes, separate from the 5-minute default of
            // grid portlets and the 30-minute Rtv of KPI widgets.
            var defaultRefreshTimeForDashboard = TimeSpan.FromMinutes(45);
            // Dashboards are skipped when one with the same Profile, Name, IsPredefined and
            // ModuleName already exists, so the method can be rerun without duplicates. fill only
            // runs for new dashboards, and all new ones are saved together by the single Update at
            // the end.
            void Add(Dashboard dash, Action<Dashboard> fill)
            {
                var isAlreadyExists = repoDashboards.Queryable.Any(d =>
                    d.Profile == dash.Profile && d.Name == dash.Name &&
                    d.IsPredefined == dash.IsPredefined && d.ModuleName == dash.ModuleName);
                if (!isAlreadyExists)
                {
                    fill(dash);
                    dashboards.Add(dash);
                }
            }
            // The existence queries, the fill callbacks and the final Update all run inside this
            // one transaction.
            sessHelper.DoInTransaction(() => {
                // Bank Delegations is only created when forProduction is false; the other six
                // dashboards are created in both cases.
                if (!forProduction)
                    Add(new Dashboard()
                    {
                        Columns = 3,
                        IsDefault = true,
                        Name = "Bank Delegations",
                        HasWidgetsBar = true,
                        ModuleName = ModuleDataAttribute
                        .GetCurrentModuleData(typeof(AccAuthController)).ModuleName,
                        Profile = publicProfile,
                        IsPredefined = true,
                        RefreshTimerValue = defaultRefreshTimeForDashboard
                    }, dashboard =>
                    {
                        AddBankDelegationPortlet(dashboard, menuItems);
                    });

                // The fill callback runs only if this dashboard is new, so portlets are never
                // added to an existing Reconciliation dashboard.
                Add(new Dashboard()
                {
                    Columns = 2,
                    IsDefault = true,
                    Name = "Reconciliation",
                    ModuleName =
                        ModuleDataAttribute.GetCurrentModuleData(
                            typeof(Account2RecController)).ModuleName,
                    HasWidgetsBar = true,
                    Profile = publicProfile,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForHomeDefDashboard(dashboard, menuItems);
                });

                // Administration has no widget bar, and its fill adds only link-list portlets.
                Add(new Dashboard()
                {
                    Columns = 3,
                    IsDefault = true,
                    ModuleName =
                        ModuleDataAttribute.GetCurrentModuleData(
                            typeof(UserController)).ModuleName,
                    Name = "Administration",
                    Profile = publicProfile,
                    HasWidgetsBar = false,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForNewDefDashboard2(dashboard, menuItems);
                });

                Add(new Dashboard()
                {
                    Columns = 2,
                    IsDefault = true,
                    ModuleName =
                        ModuleDataAttribute.GetCurrentModuleData(
                            typeof(Account2CashController)).ModuleName,
                    Name = "Cash",
                    Profile = publicProfile,
                    HasWidgetsBar = true,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForCashDefDashboard(dashboard, menuItems);
                });
                Add(new Dashboard()
                {
                    Columns = 2,
                    IsDefault = true,
                    ModuleName =
                        ModuleDataAttribute.GetCurrentModuleData(
                            typeof(AccountBase2DIController)).ModuleName,
                    Name = "D&I",
                    Profile = publicProfile,
                    HasWidgetsBar = false,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForDIDefDashboard(dashboard, menuItems);
                });
                // Bank Area and Payment use literal module names instead of a ModuleDataAttribute
                // lookup; the name becomes the ModuleName parameter of every list link on the
                // dashboard.
                Add(new Dashboard()
                {
                    Columns = 2,
                    IsDefault = true,
                    ModuleName = "bankaream",
                    Name = "Bank Area",
                    Profile = publicProfile,
                    HasWidgetsBar = false,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForBankAreaDefDashboard(dashboard, menuItems);
                });
                Add(new Dashboard()
                {
                    Columns = 2,
                    IsDefault = true,
                    ModuleName = "paymentm",
                    Name = "Payment",
                    Profile = publicProfile,
                    HasWidgetsBar = true,
                    IsPredefined = true,
                    RefreshTimerValue = defaultRefreshTimeForDashboard
                }, dashboard =>
                {
                    AddPortletsForPaymentDefDashboard(dashboard, menuItems);
                });

                // Saves only the dashboards that passed the existence check in Add; dashboards
                // that already existed are left as they are.
                repoDashboards.Update(dashboards);
            });

            // Cached per-user data is cleared after saving so that users see the new dashboards.
            CacheDependencyManager.Instance.InvalidateAllUsersCache();
        }

        /// <summary>
        /// Bank Area layout: an ImportStatus grid at column 1 position 1, a Transactions link list
        /// at column 2 position 1, and the two statement grids at position 2 of both columns.
        /// </summary>
        private static void AddPortletsForBankAreaDefDashboard(Dashboard d, List<SubMenu> moduleMenu)
        {
            var tasks = GetTasksFromModule(moduleMenu);

            // first column
            AddGridPortlet("Administration", "ImportStatus", 1, 1, d, tasks, 6, 5, 1);

            // Built from GetTaskByController, so each of the four controllers must be on the menu,
            // and AddListPortletForModule then casts each action to EntityControllerActionMd.
            AddListPortletForModule(string.Empty, "Transactions", 2, 1, d, new[] {
                GetTaskByController(moduleMenu, typeof(BankTransactionController)),
                GetTaskByController(moduleMenu, typeof(BnkStatementController)),
                GetTaskByController(moduleMenu, typeof(BnkFileStatementController)),
                GetTaskByController(moduleMenu, typeof(BnkFileStatementEntryController))
            });

            AddGridPortlet("Common", "BnkFileStatementEntry", 1, 2, d, tasks, 1, 0, 1);
            AddGridPortlet("Common", "BnkFileStatement", 2, 2, d, tasks, 1, 0, 1);
        }

        /// <summary>
        /// First throws if no submenu matches the entity type (and controller, when given), so
        /// every entity passed in must be on the menu. The third tuple item is the "menuId" route
        /// value, or null when the route has none.
        /// </summary>
        private static Tuple<ControllerActionMd, PortletFilterLayout, string> GetTaskByEntity(List<SubMenu> moduleMenu,
            Type entityType, Type controllerType = null, PortletFilterLayout fl = null)
        {
            // ReSharper disable InconsistentNaming
            const string fid = "menuId";
            // ReSharper restore InconsistentNaming

            // The entity's own list (its controller named after it) comes before another list over the entity (the cash grid over CashFlow).
            var st = moduleMenu
                .Where(t => t.ActionMd is EntityControllerActionMd et && et.EntityTypeName == entityType.FullName &&
                            (controllerType == null || et.ControllerType.FullName == controllerType.FullName))
                .OrderBy(t => ((ControllerActionMd)t.ActionMd).ControllerName != entityType.Name.ToLowerInvariant()).First();
            // MenuId comes from the submenu's route values; a submenu without a menuId route gives
            // null, which AddListPortletForModule stores unchanged as the MenuId parameter.
            var tid = st.UrlParameters.Routes.ContainsKey(fid) ? st.UrlParameters.Routes[fid].ToString() : null;
            return new Tuple<ControllerActionMd, PortletFilterLayout, string>(st.ActionMd as ControllerActionMd, fl, tid);
        }

        /// <summary>
        /// Matches on controller type only: First throws when no submenu uses the controller, and
        /// when several do, the first in menu order wins. No entity preference is applied.
        /// </summary>
        private static Tuple<ControllerActionMd, PortletFilterLayout, string> GetTaskByController(List<SubMenu> moduleMenu,
            Type controllerType, PortletFilterLayout fl = null)
        {
            // ReSharper disable InconsistentNaming
            const string fid = "menuId";
            // ReSharper restore InconsistentNaming

            var st = moduleMenu
                .First(t => t.ActionMd is ControllerActionMd et && et.ControllerType.FullName == controllerType.FullName);
            var tid = st.UrlParameters.Routes.ContainsKey(fid) ? st.UrlParameters.Routes[fid].ToString() : null;
            return new Tuple<ControllerActionMd, PortletFilterLayout, string>(st.ActionMd as ControllerActionMd, fl, tid);
        }

        /// <summary>
        /// Keeps only submenus backed by a controller action, in menu order; AddGridPortlet and
        /// AddWidgetToDashboard pick their action from this list by area and controller name.
        /// </summary>
        private static IReadOnlyCollection<ControllerActionMd> GetTasksFromModule(IList<SubMenu> moduleMenu)
        {
            return moduleMenu.Where(x => x.ActionMd is ControllerActionMd).Select(x => x.ActionMd as ControllerActionMd).ToList();
        }

        /// <summary>
        /// Layout of the Reconciliation dashboard: four grids down column 1, two link lists and a
        /// grid in column 2, and the widget portlet that AddWidgetToDashboard places in column 3.
        /// </summary>
        private static void AddPortletsForHomeDefDashboard(Dashboard d, List<SubMenu> moduleMenu)
        {
            var tasks = GetTasksFromModule(moduleMenu);

            // first column
            AddGridPortlet("Administration", "ImportStatus", 1, 1, d, tasks, 5, 5, 6);
            // A null viewId and filterId here become base64 of an empty string, with page size 5.
            AddGridPortlet("Recon", "RcnResultStats", 1, 2, d, tasks, null, 5);
            AddGridPortlet("Recon", "RcnStatsByDate", 1, 3, d, tasks, null, 5);
            AddGridPortlet("Administration", "heavyjobportlet", 1, 4, d, tasks, 1, 10, 3);

            //second column
            AddListPortletForModule("Recon", "Pre Reconciliation", 2, 1, d, new[] {
                    GetTaskByEntity(moduleMenu, typeof(RcnBnkGlResult), null, new PortletFilterLayout(1, BRADEREX.Reconciliation.Web.SR.RecByDate))});
            AddListPortletForModule("Recon", "Reconciliation", 2, 2, d, new[] {
                    GetTaskByEntity(moduleMenu, typeof(IncomingFile), null, null),
                    GetTaskByEntity(moduleMenu, typeof(RcnBnkGlResult), null, new PortletFilterLayout(null, null, 1, BRADEREX.Reconciliation.Web.SR.PreReconciled))});
            AddGridPortlet("Recon", "account2rec", 2, 3, d, tasks, 6);
            // View 2 of the bnkstatement controller feeds the chart parameter of the widget
            // portlet.
            AddWidgetToDashboard("Recon", "bnkstatement", d, tasks, 2);
        }

        /// <summary>
        /// The widget portlet goes in column Columns + 1, one past the last grid column, which is
        /// where the widget bar sits. When no action matches, a placeholder of type Other with no
        /// params is added instead.
        /// </summary>
        private static Portlet AddWidgetToDashboard(string area, string controller, Dashboard d,
            IEnumerable<ControllerActionMd> tasks, long viewId = 0)
        {
            // For the two-column Reconciliation dashboard, d.Columns + 1 puts the widget portlet
            // in column 3.
            var item = new Portlet
            {
                Column = d.Columns + 1,
                Position = 1,
                IsMimimised = false,
                Owner = d
            };
            // Matching ignores case on both names; the first matching action in menu order is
            // used.
            var action = tasks.FirstOrDefault(t => string.Equals(t.AreaName, area, StringComparison.InvariantCultureIgnoreCase) && string.Equals(t.ControllerName, controller, StringComparison.InvariantCultureIgnoreCase));

            if (action != null)
            {
                // LoadUrl is built from the matched action's own AreaName and ControllerName
                // rather than from the arguments, so its casing follows the menu metadata.
                string jsonParameters = JSON.ToJson(new
                {
                    filterId = "0",
                    widgetName = GridShowMode.Widget.ToStringEnum(),
                    viewId = viewId.ToStringInvariant(),
                    LoadUrl = $"/{action.AreaName}/{action.ControllerName}/LoadChartWidget"
                });

                item.Name = action.Localization.GetLocalizedName("lk:Widget");
                item.Type = PortletType.Widgets;
                // Thirty minutes in ticks, 18000000000, inserted as the Rtv of the fixed KPI
                // definition below.
                var rtv = TimeSpan.FromMinutes(30).Ticks;
                // A fixed four-cell KPI definition under a fixed parameter name; only its Rtv is
                // computed.
                item.Params.Add(new ParameterP
                {
                    Name = "57b8f0818608fa30",
                    Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"widgetName\":\"KPIWidget\",\"Type1\":\"BankAutoRecResKpiVirtualWidgetFactory#BankAutoRecResHandler\",\"Clr1\":\"White\",\"TClr1\":\"DBlue\",\"Rtv\":\"" + rtv.ToStringInvariant() + "\",\"Type2\":\"GLAutoRecResKpiVirtualWidgetFactory#GLAutoRecResHandler\",\"Clr2\":\"White\",\"TClr2\":\"DBlue\",\"Type3\":\"BankPreRecResKpiVirtualWidgetFactory#BankPreRecResHandler\",\"Clr3\":\"White\",\"TClr3\":\"Orange\",\"Type4\":\"BankStmntsKpiVirtualWidgetFactory#BankStmntsHandler\",\"Clr4\":\"White\",\"TClr4\":\"DBlue\"}"))
                });
                // The chart parameter gets a random name: GetRandomFileName returns an 8.3 name,
                // so removing the dot leaves 11 characters, and the name differs on every run.
                item.Params.Add(new ParameterP
                {
                    Name = Path.GetRandomFileName().Replace(".", string.Empty),
                    Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonParameters))
                });
            }
            else
            {
                item.Name = "Not Defined";
                item.Type = PortletType.NotDefined;
            }

            // Gives every parameter its owning portlet, the same step each portlet builder in this
            // file takes before adding the portlet to the dashboard.
            foreach (var param in item.Params)
                param.Owner = item;

            d.Portlets.Add(item);

            return item;
        }

        /// <summary>
        /// Bank Delegations layout on a three-column dashboard: three link lists in row 1, two
        /// filtered grids at position 2 of columns 3 and 2, and a widget portlet in column 4.
        /// </summary>
        private static void AddBankDelegationPortlet(Dashboard d, List<SubMenu> moduleMenu)
        {
            var tasks = GetTasksFromModule(moduleMenu);

            AddListPortletForModule(string.Empty, "Delegations Management", 1, 1, d, new[] {
                    GetTaskByEntity(moduleMenu, typeof(EmployeeGroup)),
                    GetTaskByEntity(moduleMenu, typeof(AccountOperationType)),
                    GetTaskByEntity(moduleMenu, typeof(AccAuth)),
                    GetTaskByEntity(moduleMenu, typeof(BatchCreationTemplate)),
                    GetTaskByEntity(moduleMenu, typeof(SignatureType))
            });

            AddListPortletForModule(string.Empty, "Letters Management", 2, 1, d, new[] {
                    GetTaskByEntity(moduleMenu, typeof(LetterRule)),
                    GetTaskByEntity(moduleMenu, typeof(BankCorrespondenceHistory)),
                    GetTaskByEntity(moduleMenu, typeof(AccAuthLetter)),
                    GetTaskByEntity(moduleMenu, typeof(CorrespondenceType)),
                    GetTaskByEntity(moduleMenu, typeof(LetterUserTemplate))
                });

            AddListPortletForModule(string.Empty, "Analyses", 3, 1, d, new[] {
                    GetTaskByEntity(moduleMenu, typeof(Employee2Auth)),
                    GetTaskByEntity(moduleMenu, typeof(Account2Auth)),
                    GetTaskByEntity(moduleMenu, typeof(Company2Auth))
                });

            // The grid's controller is taken from the AccAuth menu entry rather than named
            // directly, so it follows whichever controller GetTaskByEntity picks for that entity.
            var viewValidated2LastEnoughAction = GetTaskByEntity(moduleMenu, typeof(AccAuth));
            // AddGridPortlet upper-cases both this area and each action's AreaName before
            // comparing, so the case here does not matter.
            var area = "BRADEREX";
            var viewValidated2LastEnough = AddGridPortlet(area, viewValidated2LastEnoughAction.Item1.ControllerName,
                3, 2, d, tasks);

            // Replaces the name that AddGridPortlet set with a fixed title.
            viewValidated2LastEnough.Name = "Expire Soon";
            // The extra filterId and viewId parameters hold base64 of "2" and "9"; their Owner is
            // set inline because AddGridPortlet's owner loop has already run.
            viewValidated2LastEnough.Params.Add(new ParameterP
            {
                Name = "filterId",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("2")),
                Owner = viewValidated2LastEnough
            });
            viewValidated2LastEnough.Params.Add(new ParameterP
            {
                Name = "viewId",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("9")),
                Owner = viewValidated2LastEnough
            });

            var viewLetterList =
                GetTaskByEntity(moduleMenu, typeof(AccAuthLetter)).Item1;
            // Placed at column 2 position 2, under the Letters Management list.
            var fltDraft = AddGridPortlet(area, viewLetterList.ControllerName,
                2, 2, d, tasks);
            fltDraft.Name = "Last Sent";
            // As above, these parameters are added after AddGridPortlet returns, here base64 of
            // "1" for both filterId and viewId.
            fltDraft.Params.Add(new ParameterP
            {
                Name = "filterId",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("1")),
                Owner = fltDraft
            });
            fltDraft.Params.Add(new ParameterP
            {
                Name = "viewId",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("1")),
                Owner = fltDraft
            });

            var rtv = TimeSpan.FromMinutes(30).Ticks;
            // No Name is set on this widget portlet; d.Columns + 1 is 4 on this three-column
            // dashboard.
            var p2 = new Portlet
            {
                Type = PortletType.Widgets,
                Column = d.Columns + 1,
                Position = 1,
                Owner = d
            };
            // Two fixed KPI definitions of four cells each, sharing the 30-minute Rtv.
            p2.Params.Add(new ParameterP
            {
                Name = "b1b73c05941cf851",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"widgetName\":\"KPIWidget\",\"Type1\":\"MyValidationRequestByStatusWidgetsFactory#MyValidationRequestByStatusToValidateHandler\",\"Clr1\":\"White\",\"TClr1\":\"DBlue\",\"Rtv\":\"" + rtv.ToString() + "\",\"Type2\":\"NoLetKPI\",\"Clr2\":\"White\",\"TClr2\":\"DBlue\",\"Type3\":\"LettersByStatusArchivedKpiWidget\",\"Clr3\":\"White\",\"TClr3\":\"DBlue\",\"Type4\":\"WLetKPI\",\"Clr4\":\"White\",\"TClr4\":\"DBlue\"}"))
            });
            p2.Params.Add(new ParameterP
            {
                Name = "00427c415e5288b7",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"widgetName\":\"KPIWidget\",\"Type1\":\"LettersByStatusSentKpiWidget\",\"Clr1\":\"White\",\"TClr1\":\"DBlue\",\"Rtv\":\"" + rtv.ToString() + "\",\"Type2\":\"LettersByStatusDraftKpiWidget\",\"Clr2\":\"White\",\"TClr2\":\"DBlue\",\"Type3\":\"LettersByStatusConfirmedByBankKpiWidget\",\"Clr3\":\"White\",\"TClr3\":\"DBlue\",\"Type4\":\"LettersByStatusInconsistentKpiWidget\",\"Clr4\":\"White\",\"TClr4\":\"DBlue\"}"))
            });
            foreach (var param in p2.Params)
                param.Owner = p2;
            d.Portlets.Add(p2);
        }

        /// <summary>
        /// Administration layout: five link lists and no grids or widgets, in line with
        /// HasWidgetsBar = false. Every entity listed must be on the menu, or GetTaskByEntity
        /// throws.
        /// </summary>
        private static void AddPortletsForNewDefDashboard2(Dashboard d, List<SubMenu> moduleMenu)
        {
            AddListPortletForModule(string.Empty, "Paramétrage Général", 1, 1, d, new[] {
                GetTaskByEntity(moduleMenu, typeof(BnkStatementType)),
                GetTaskByEntity(moduleMenu, typeof(BankBranch)),
                GetTaskByEntity(moduleMenu, typeof(Company)),
                GetTaskByEntity(moduleMenu, typeof(GlAccount)),
                GetTaskByEntity(moduleMenu, typeof(Currency)),
                GetTaskByEntity(moduleMenu, typeof(Bank)),
                GetTaskByEntity(moduleMenu, typeof(GlType)),
                GetTaskByEntity(moduleMenu, typeof(AccountFormat)),
                GetTaskByEntity(moduleMenu, typeof(Country))
            });
            AddListPortletForModule(string.Empty, "Intégration des données", 2, 1, d, new[] {
                GetTaskByEntity(moduleMenu, typeof(IncomingFile)),
                GetTaskByEntity(moduleMenu, typeof(EntityFileLink)),
                GetTaskByEntity(moduleMenu, typeof(Structure)),
                GetTaskByEntity(moduleMenu, typeof(Converter)),
                GetTaskByEntity(moduleMenu, typeof(ImportFolder))
            });
            AddListPortletForModule(string.Empty, "Moteur De Rapprochement", 2, 2, d, new[] {
                GetTaskByEntity(moduleMenu, typeof(DiscrepancyLimit)),
                GetTaskByEntity(moduleMenu, typeof(RcnProcess)),
                GetTaskByEntity(moduleMenu, typeof(RcnPrm)),
                GetTaskByEntity(moduleMenu, typeof(AccountBalance)),
                GetTaskByEntity(moduleMenu, typeof(RcnRule)),
                GetTaskByEntity(moduleMenu, typeof(AccountBalanceGl))
            });
            AddListPortletForModule(string.Empty, "Gestion Utilisateur", 3, 1, d, new[] {
                // controllers related to users
                GetTaskByEntity(moduleMenu, typeof(UserProfile)),
                GetTaskByEntity(moduleMenu, typeof(UserRole)),
                GetTaskByEntity(moduleMenu, typeof(SecurityPolicy)),
                GetTaskByEntity(moduleMenu, typeof(User))
            });
            AddListPortletForModule(string.Empty, "Zones Utilisateurs", 3, 3, d, new[] {
                // controllers related to UDf
                GetTaskByEntity(moduleMenu, typeof(UDFDef)),
                GetTaskByEntity(moduleMenu, typeof(UDFDictionary)),
                GetTaskByEntity(moduleMenu, typeof(UDFType))
            });
        }

        private static void AddPortletsForCashDefDashboard(Dashboard d, List<SubMenu> moduleMenu)
        {
            string GetValueForWidget(string typeName, string value)
            {
                // The factory suffix is stripped from the type name. For example,
                // "CashFlowEntriesKpiWidgetFactory" with value "X" gives
                // "CashFlowEntriesXHandler".
                return typeName.Replace("KpiWidgetFactory", "") + value + "Handler";
            }

            // Tasks for the grid portlets; the link lists below look up their actions by entity or
            // controller instead.
            var tasks = GetTasksFromModule(moduleMenu);

            // ImportStatus grid with view 4, page size 1 and filter 5.
            AddGridPortlet("Administration", "ImportStatus", 1, 1, d, tasks, 4, 1, 5);
            // Cash balance grid with no view, page size 5 and filter 101.
            AddGridPortlet("cash", "cashbalance", 2, 1, d, tasks, null, 5, 101);

            AddListPortletForModule(string.Empty, "Reject", 1, 2, d, new[]
            {
                // controllers related to rejection data
                GetTaskByEntity(moduleMenu, typeof(ImportReject2SBy))
            });

            AddListPortletForModule(string.Empty, "Discrepancy Analysis", 1, 3, d, new[]
            {
                // controllers related to discrepancy analysis
                GetTaskByController(moduleMenu, typeof(AFBalanceGridController)),
                GetTaskByController(moduleMenu, typeof(CashBalanceGridController)),
                GetTaskByController(moduleMenu, typeof(DiscrepancyAnalysisReportController))
            });

            // Treasury list: three task links at positions 0 to 2, then a create link for CashFlow
            // at position 3.
            AddListPortletForModule(string.Empty, "Treasury", 2, 2, d, new[] { GetTaskByEntity(moduleMenu, typeof(BankTransaction)),
                GetTaskByEntity(moduleMenu, typeof(CashFlow)), GetTaskByController(moduleMenu, typeof(CashGridController)) },
                new[] { GetTaskByEntity(moduleMenu, typeof(CashFlow)) });

            AddListPortletForModule(string.Empty, "Transactions", 2, 3, d, new[]
                {
                    // controllers related to transactions
                    GetTaskByController(moduleMenu, typeof(AutomaticBalancingController)),
                    GetTaskByController(moduleMenu, typeof(BalancingTransferController)),
                    GetTaskByEntity(moduleMenu, typeof(PaymentTransfer)),
                    GetTaskByEntity(moduleMenu, typeof(SpotExchange)),
                    GetTaskByEntity(moduleMenu, typeof(IntercoPayment))
                });

            AddListPortletForModule(string.Empty, "Cash Analysis", 1, 4, d, new[]
            {
                // controllers related to Analysis
                GetTaskByController(moduleMenu, typeof(BankAccountAnalysisController)),
                GetTaskByController(moduleMenu, typeof(BalanceImpact2CfTController)),
                GetTaskByController(moduleMenu, typeof(BalanceImpact2CfVController))
            });

            AddGridPortlet("Common", "CurrencyRate", 2, 4, d, tasks, 2, 5);

            // Each cell's param comes from GetValueForWidget, e.g. CashFlowEntriesKpiWidgetFactory
            // with the RejectedEntries string gives "CashFlowEntries" + that string + "Handler".
            var wdCashFlows = new KpiWidget();
            wdCashFlows.AddCell(typeof(CashFlowEntriesKpiWidgetFactory), GetValueForWidget("CashFlowEntriesKpiWidgetFactory", CashFileState.RejectedEntries.ToStringEnum()));
            wdCashFlows.AddCell(typeof(CashFlowEntriesKpiWidgetFactory), GetValueForWidget("CashFlowEntriesKpiWidgetFactory", CashFileState.GeneratedToday.ToStringEnum()));
            wdCashFlows.AddCell(typeof(CashBnkStatementKpiWidgetFactory), GetValueForWidget("CashBnkStatementKpiWidgetFactory", BankFileState.RejectedStatementsToday.ToStringEnum()));
            wdCashFlows.AddCell(typeof(CashBnkStatementKpiWidgetFactory), GetValueForWidget("CashBnkStatementKpiWidgetFactory", BankFileState.PostedStatementsToday.ToStringEnum()));

            // Cells 1 to 4: automatic and manual reconciliation counts, first for flows, then for
            // bank entries.
            var wdCashBankes = new KpiWidget();
            wdCashBankes.AddCell(typeof(CashBnkFlowRcnKpiWidgetFactory), GetValueForWidget("CashBnkFlowRcnKpiWidgetFactory", "AutoRcn"));
            wdCashBankes.AddCell(typeof(CashBnkFlowRcnKpiWidgetFactory), GetValueForWidget("CashBnkFlowRcnKpiWidgetFactory", "ManualRcn"));
            wdCashBankes.AddCell(typeof(CashBnkEntriesRcnKpiWidgetFactory), GetValueForWidget("CashBnkEntriesRcnKpiWidgetFactory", "AutoRcn"));
            wdCashBankes.AddCell(typeof(CashBnkEntriesRcnKpiWidgetFactory), GetValueForWidget("CashBnkEntriesRcnKpiWidgetFactory", "ManualRcn"));

            // Widget portlet in column 3 of this two-column dashboard, holding both KPI widgets
            // and a chart.
            var p2 = new Portlet
            {
                Type = PortletType.Widgets,
                Column = d.Columns + 1,
                Position = 1,
                Owner = d
            };
            p2.Params.Add(new ParameterP
            {
                Name = "b3j1km8ksdl49lrlm",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(wdCashFlows.ToString()))
            });
            p2.Params.Add(new ParameterP
            {
                Name = "8dj3ufkak4dl5003",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(wdCashBankes.ToString()))
            });
            // The chart definition is written literally, in the shape AddWidgetToDashboard builds
            // with JSON.ToJson: filterId "0", viewId "5" and a LoadUrl on the account2cash
            // controller.
            p2.Params.Add(new ParameterP
            {
                Name = "35ifp2pw2io",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"filterId\":\"0\",\"widgetName\":\"ChartWidget\",\"viewId\":\"5\",\"LoadUrl\":\"/cash/account2cash/LoadChartWidget\"}"))
            });
            foreach (var param in p2.Params)
                param.Owner = p2;
            d.Portlets.Add(p2);
        }

        private static void AddPortletsForDIDefDashboard(Dashboard d, List<SubMenu> moduleMenu)
        {
            var tasks = GetTasksFromModule(moduleMenu);

            AddGridPortlet("di", "diOutstanding", 1, 1, d, tasks, 1, 0, 1);
            // The same diOutstanding grid again, now in column 2 with view 2 and filter 2 instead
            // of 1 and 1.
            AddGridPortlet("di", "diOutstanding", 2, 1, d, tasks, 2, 0, 2);
            AddGridPortlet("di", "diTreasury", 1, 2, d, tasks, 1, 0, 1);
            // This portlet takes the same column and position (1, 2) as the diTreasury portlet on
            // the line above.
            AddGridPortlet("di", "CreditLineReport", 1, 2, d, tasks, 1, 0, 1);
            AddGridPortlet("di", "BalanceSheetNotes", 2, 1, d, tasks, 1);

            // CashFlow is listed twice: first the entry GetTaskByEntity prefers, then the one
            // restricted to CashBalanceController.
            AddListPortletForModule(string.Empty, "Management", 1, 3, d, new[]
            {
                GetTaskByEntity(moduleMenu, typeof(CashFlow)),
                GetTaskByEntity(moduleMenu, typeof(CashFlow), typeof(CashBalanceController)),
                GetTaskByEntity(moduleMenu, typeof(StraightLoan)),
                GetTaskByEntity(moduleMenu, typeof(TermDeposit)),
                GetTaskByEntity(moduleMenu, typeof(BondCredit)),
                GetTaskByEntity(moduleMenu, typeof(Discount)),
                GetTaskByEntity(moduleMenu, typeof(MovableLeasing)),
                GetTaskByEntity(moduleMenu, typeof(TermBorrowing)),
                GetTaskByEntity(moduleMenu, typeof(TermLoan))
            });

            AddListPortletForModule(string.Empty, "Setup", 1, 4, d, new[]
            {
                GetTaskByEntity(moduleMenu, typeof(DITransactionType))
            });

            // Seven grids with view 3, page size 10 and filter 1; lowercase controller names still
            // match, since AddGridPortlet compares upper-cased names.
            AddGridPortlet("di", "straightloan", 2, 2, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "termdeposit", 2, 3, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "bondcredit", 2, 4, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "discount", 2, 5, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "movableleasing", 2, 6, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "termborrowing", 2, 7, d, tasks, 3, 10, 1);
            AddGridPortlet("di", "termloan", 2, 8, d, tasks, 3, 10, 1);
        }

        /// <summary>
        /// Payment layout: only a widget portlet in column 3, with two KPI widgets of four state
        /// cells each.
        /// </summary>
        private static void AddPortletsForPaymentDefDashboard(Dashboard d, List<SubMenu> moduleMenu)
        {
            string GetValueForWidget(string typeName, string value)
            {
                return typeName.Replace("KpiWidgetFactory", "") + value + "Handler";
            }

            var tasks = GetTasksFromModule(moduleMenu);

            var wdPaymentTransfers = new KpiWidget();
            // Cells follow PaymentTransferState ToComplete, Ready, Sent and Error; the
            // balancing-transfer widget below uses the same states with its own factory.
            wdPaymentTransfers.AddCell(typeof(PaymentTransferKpiWidgetFactory), GetValueForWidget("PaymentTransferKpiWidgetFactory", PaymentTransferState.ToComplete.ToStringEnum()));
            wdPaymentTransfers.AddCell(typeof(PaymentTransferKpiWidgetFactory), GetValueForWidget("PaymentTransferKpiWidgetFactory", PaymentTransferState.Ready.ToStringEnum()));
            wdPaymentTransfers.AddCell(typeof(PaymentTransferKpiWidgetFactory), GetValueForWidget("PaymentTransferKpiWidgetFactory", PaymentTransferState.Sent.ToStringEnum()));
            wdPaymentTransfers.AddCell(typeof(PaymentTransferKpiWidgetFactory), GetValueForWidget("PaymentTransferKpiWidgetFactory", PaymentTransferState.Error.ToStringEnum()));

            var wdBalancingTransfers = new KpiWidget();
            wdBalancingTransfers.AddCell(typeof(BalancingTransferKpiWidgetFactory), GetValueForWidget("BalancingTransferKpiWidgetFactory", PaymentTransferState.ToComplete.ToStringEnum()));
            wdBalancingTransfers.AddCell(typeof(BalancingTransferKpiWidgetFactory), GetValueForWidget("BalancingTransferKpiWidgetFactory", PaymentTransferState.Ready.ToStringEnum()));
            wdBalancingTransfers.AddCell(typeof(BalancingTransferKpiWidgetFactory), GetValueForWidget("BalancingTransferKpiWidgetFactory", PaymentTransferState.Sent.ToStringEnum()));
            wdBalancingTransfers.AddCell(typeof(BalancingTransferKpiWidgetFactory), GetValueForWidget("BalancingTransferKpiWidgetFactory", PaymentTransferState.Error.ToStringEnum()));

            var p2 = new Portlet
            {
                Type = PortletType.Widgets,
                Column = d.Columns + 1,
                Position = 1,
                Owner = d
            };
            p2.Params.Add(new ParameterP
            {
                Name = "b3j1km8ksdl49l",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(wdPaymentTransfers.ToString()))
            });
            p2.Params.Add(new ParameterP
            {
                Name = "km8ksdl49lb31",
                Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(wdBalancingTransfers.ToString()))
            });
            foreach (var param in p2.Params)
                param.Owner = p2;
            d.Portlets.Add(p2);
        }

        /// <summary>
        /// viewId and filterId are stored as base64 of their ToString(); a null long? turns into an
        /// empty string, so the stored value is base64 of "". pageSize is only stored when
        /// positive. A default refreshTime becomes 5 minutes.
        /// </summary>
        private static Portlet AddGridPortlet(string area, string controller, int col, int pos, Dashboard dashboard
            , IEnumerable<ControllerActionMd> tasks, long? viewId = default(long?), int pageSize = 0,
            long? filterId = default(long?), TimeSpan refreshTime = default(TimeSpan))
        {
            // Checked before any portlet is built, so a negative size leaves the dashboard
            // unchanged.
            if (pageSize < 0)
                throw new ArgumentOutOfRangeException(nameof(pageSize), "Must be not less then 0");
            // Example: a call without refreshTime stores 5 minutes; only the found-action branch
            // uses the value.
            refreshTime = refreshTime == default(TimeSpan) ? TimeSpan.FromMinutes(5) : refreshTime;

            // Upper-casing both sides lets "recon" and "RcnResultStats" match an action whose
            // names differ only in case.
            var areaFormatted = area.ToUpperInvariant();
            var controllerFormatted = controller.ToUpperInvariant();
            Portlet item;
            // The cast assumes the matched action is an EntityControllerActionMd; any other
            // ControllerActionMd subtype throws InvalidCastException here.
            var action = (EntityControllerActionMd)tasks.FirstOrDefault(t => t.AreaName.ToUpperInvariant() == areaFormatted && t.ControllerName.ToUpperInvariant() == controllerFormatted);
            if (action != null)
            {
                // ReferenceTaskId has the form area/controller#EntityTypeName, using the action's
                // own spelling.
                item = new Portlet
                {
                    Column = col,
                    Name = action.Localization.GetLocalizedName("lk:Portlet"),
                    Position = pos,
                    IsMimimised = false,
                    ReferenceTaskId = $"{action.AreaName}/{action.ControllerName}#{action.EntityTypeName}",
                    Owner = dashboard,
                    Type = PortletType.Grid,
                    RefreshTimerValue = refreshTime
                };
                // A null viewId gives base64 of an empty string, while 0 would give base64 of "0".
                item.Params.Add(new ParameterP
                {
                    Name = "viewId",
                    Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(viewId.ToString()))
                });
                item.Params.Add(new ParameterP
                {
                    Name = "filterId",
                    Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(filterId.ToString()))
                });
                if (pageSize > 0)
                    item.Params.Add(new ParameterP
                    {
                        Name = "pageSize",
                        Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(pageSize.ToStringInvariant()))
                    });
            }
            else
            {
                // The placeholder keeps the requested column and position but gets no
                // ReferenceTaskId, no refresh value and none of the viewId, filterId or pageSize
                // parameters.
                item = new Portlet
                {
                    Column = col,
                    Name = "Not Defined",
                    Position = pos,
                    IsMimimised = false,
                    ReferenceTaskId = null,
                    Owner = dashboard,
                    Type = PortletType.NotDefined
                };
            }

            foreach (var param in item.Params)
                param.Owner = item;

            dashboard.Portlets.Add(item);

            return item;
        }

        /// <summary>
        /// Returns null and adds nothing when tasks is empty. Links are numbered by PositionInList
        /// starting at 0, and create links continue that numbering after the task links. For
        /// example, 3 tasks and 1 create action give positions 0..3.
        /// </summary>
        private static Portlet AddListPortletForModule(string area, string name, int col, int pos, Dashboard d,
            IReadOnlyCollection<Tuple<ControllerActionMd, PortletFilterLayout, string>> tasks,
            IReadOnlyCollection<Tuple<ControllerActionMd, PortletFilterLayout, string>> createEntityActions = null)
        {
            if (tasks.Count == 0)
                return null;
            var item = new Portlet
            {
                Column = col,
                Name = name,
                Position = pos,
                IsMimimised = false,
                ReferenceTaskId = null,
                Owner = d,
                Type = PortletType.ListOfLinks
            };
            // The portlet is attached to the dashboard first; its links are then added in the
            // order of tasks.
            d.Portlets.Add(item);

            var i = 0;
            foreach (var t in tasks)
            {
                // Every task tuple, including those from GetTaskByController, must hold an
                // EntityControllerActionMd here, or the cast throws.
                var action = (EntityControllerActionMd)t.Item1;
                var link = new LinkOfListP
                {
                    Name = action.Localization.GetLocalizedName("lk:ListPortlet"),
                    ReferenceTaskId = $"{action.AreaName}/{action.ControllerName}#{action.EntityTypeName}",
                    PositionInList = i++,
                    IsChecked = true
                };
                // Without a PortletFilterLayout the four parameters get the defaults that
                // PortletFilterLayout itself uses: "0", DEFFLTR, "0" and DEFVIEW.
                link.Params.Add(new ParameterL
                {
                    Name = "FilterId",
                    Value = t.Item2?.FilterId ?? "0"
                });
                link.Params.Add(new ParameterL
                {
                    Name = "FilterName",
                    Value = t.Item2?.FilterName ?? "DEFFLTR"
                });
                link.Params.Add(new ParameterL
                {
                    Name = "LayoutId",
                    Value = t.Item2?.LayoutId ?? "0"
                });
                link.Params.Add(new ParameterL
                {
                    Name = "LayoutName",
                    Value = t.Item2?.LayoutName ?? "DEFVIEW"
                });
                // Ties each link to the dashboard's module, e.g. "bankaream" for the Transactions
                // list on the Bank Area dashboard.
                link.Params.Add(new ParameterL
                {
                    Name = "ModuleName",
                    Value = d.ModuleName
                });
                // Null when the submenu's route has no menuId.
                link.Params.Add(new ParameterL
                {
                    Name = "MenuId",
                    Value = t.Item3
                });

                foreach (var param in link.Params)
                    param.Owner = link;

                link.Owner = item; // the portlet's links are the inverse side of their owner
                item.Links.Add(link);
            }

            // Create links get only an EntityId of "0"; the PortletFilterLayout and menu id in
            // these tuples are not used.
            if (createEntityActions != null && createEntityActions.Count > 0)
            {
                foreach (var t in createEntityActions)
                {
                    var action = (EntityControllerActionMd)t.Item1;
                    var link = new LinkOfListP
                    {
                        Name = action.Localization.GetLocalizedName("lk:Card") + @"\(" + ALRIMEX.Web.Main.SR.Create + ")",
                        ReferenceTaskId = $"{action.AreaName}/{action.ControllerName}/Create#{action.EntityTypeName}#{LinkOfListP.LinkType.Create.ToStringEnum()}#{Guid.NewGuid().ToString("N").ToLowerInvariant().Substring(16)}",
                        PositionInList = i++,
                        IsChecked = true
                    };
                    link.Params.Add(new ParameterL
                    {
                        Name = "EntityId",
                        Value = "0"
                    });

                    foreach (var param in link.Params)
                        param.Owner = link;

                    link.Owner = item; // the portlet's links are the inverse side of their owner
                    item.Links.Add(link);
                }
            }

            return item;
        }
    }
}
