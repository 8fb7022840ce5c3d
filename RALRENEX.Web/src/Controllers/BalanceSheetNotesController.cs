/*
 * Serves a portlet that lists balance sheet notes as a tree list or a chart, with one column per
 * date step of the filter. Index and _Reload follow the same path: they build the filter from the
 * quick-filter model and fetch the column structure. They then match predefined columns to the
 * structure's columns by code and load rows unless loading is left to ajax. Finally they map the
 * rows into a tree-list model, whose chart, percentage and error state they set from the filter.
 * UpdateStructureByFilter adds the period, dimension and Name columns a filter calls for.
 * SaveFilterConfiguration folds flattened DateStepsSet keys into one JSON array before the base
 * class saves the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Mvc;

using Newtonsoft.Json.Linq;
using Kendo.Mvc.UI;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;

using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;

using RALRENEX.BL.Schedule;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.Web.Models.Portlets;
using RALRENEX.BL.Data.Portlets.Outstanding;
using System.Data.SqlTypes;
using RALRENEX.BL.Modularity;

namespace RALRENEX.Web.Controllers
{
	[DisplayEntityName("BalanceSheetNotes", typeof(SR))]
	[ControllerTaskCategory(typeof(PortletCategoryDI), EntityUsage.Portelt, false, null, "BalanceSheetNotesPortler")]
	public class BalanceSheetNotesController : BasePortletController<PaymentScheduleBase, long, BalanceSheetNotesDto,
		BalanceSheetNotesModel, BalanceSheetNotesFilter, BalanceSheetNotesFilterModel, BalanceSheetNotesStructure, BalanceSheetNotesRights>
	{
		/// <summary>
		/// Only forwards the lazily resolved helper, repositories and loader to the base
		/// controller.
		/// </summary>
		public BalanceSheetNotesController(
				Lazy<IBaseFilterControllerHelper<PaymentScheduleBase, long, BalanceSheetNotesFilter, BalanceSheetNotesFilterModel>> filterControllerHelper,
				Lazy<IEntityProjectionSettingsRepository<BalanceSheetNotesStructure>> structureRepo,
				Lazy<IEntityProjectionSettingsRepository<BalanceSheetNotesFilter>> filterRepo,
				Lazy<IBaseDataLoader<BalanceSheetNotesFilter, BalanceSheetNotesDto, BalanceSheetNotesStructure>> dataLoader)
				: base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
		{
		}

		protected override void InitializeScriptForIndex()
		{
			// The base scripts are registered first, and the grid, tree-list and filter scripts
			// are added after them.
			base.InitializeScriptForIndex();
			JavascriptHelper.AddGridScript(ViewData, "listView");
			JavascriptHelper.AddGridScript(ViewData, "diPortletTreeList");
			JavascriptHelper.AddGridScript(ViewData, "diOutstandingFilter");

			JavascriptHelper.AddCustomGridScript(ViewData, "forInterco", DiOutstandingFilterHelper.GetUseIntercoOnlyConfigCustumScript());
		}

		/// <summary>
		/// Unlike the index version, this does not call the base method, so a widget gets only the
		/// filter script.
		/// </summary>
		protected override void InitializeScriptForWidget()
		{
			JavascriptHelper.AddGridScript(ViewData, "diOutstandingFilter");
		}

		protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
		{
			return new List<LedgerRelatedLink>
			{
				new LedgerRelatedLink(MiroLin.Web.SR.Structure.UpperFirst(), ControllerTools.GetListTaskLink(typeof(BalanceSheetNotesStructureController), "/")),
				new LedgerRelatedLink(MiroLin.Web.SR.Filter.UpperFirst(), ControllerTools.GetListTaskLink(typeof(BalanceSheetNotesFilterController), "/")),
			};
		}

		protected override BaseSimpleGridLedgerModel CreateLedgerInstance()
		{
			return new BalanceSheetNotesLedgerModel();
		}

		/// <summary>
		/// The modelContext argument is not used: the tree-list model gets a context named after
		/// this method instead. The DTO rows are mapped to BalanceSheetNotesModel with the global
		/// mapper. The parameterless GetGridModel overload supplies the portlet name.
		/// </summary>
		protected override BaseSimpleGridModel GetGridModel(BaseModelContext modelContext, IEnumerable<BalanceSheetNotesDto> rows, IEnumerable<CustomCell> columns, int total, int pageSize, int pageNumber)
		{
			var mapper = IocContainer.Get<IMapperHelper>();
			var savedConfigSuffix = SavedConfigSuffix;
			var parentModelContext = GetModelContext(MethodBase.GetCurrentMethod().Name);
			object[] treeContracts = mapper.GlobalMapper.Map<BalanceSheetNotesModel[]>(rows.ToArray());
			return new BalanceSheetNotesTreeListWithCustomCellsModel(savedConfigSuffix, parentModelContext, treeContracts, columns, GetGridModel().PortletName, total, pageSize, pageNumber);
		}

		protected override BalanceSheetNotesStructure GetBaseStructure()
		{
			// The counter starts at 1 and is pre-incremented, so the 18 columns get orders 1
			// (Name) through 18 (OPAmount).
			var i = 1;
			var baseStructure = new BalanceSheetNotesStructure();

			baseStructure.Columns.Add(EntityUnboundStructureField.Create(i, nameof(BalanceSheetNotesDto.Name)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.TrxNumber)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.TrxCode)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.Company)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.Counterparty)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.IntermediaryCode)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.PortfolioCode)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.FolderCode)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.Description)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.RateType)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.Margin)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.RateValue)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.Periodicity)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.StartDate)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.EndDate)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.TrxCurrency)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.TrxAmount)));
			baseStructure.Columns.Add(EntityUnboundStructureField.Create(++i, nameof(BalanceSheetNotesDto.OPAmount)));
			return baseStructure;
		}

		protected override BalanceSheetNotesStructure UpdateStructureByFilter(BalanceSheetNotesFilter filter, BalanceSheetNotesStructure structure)
		{
			if (filter == null)
				throw new ArgumentNullException(nameof(filter));
			if (structure == null)
				throw new ArgumentNullException(nameof(structure));

			var allPeriods = BalanceSheetNotesCustomCellsConfiguration.Periods;
			var allChartPeriods = BalanceSheetNotesCustomCellsConfiguration.ChartPeriods;

			// Columns must be a HashSet, because the as-cast otherwise gives null and the next
			// line throws.
			var columns = structure.Columns as HashSet<EntityUnboundStructureField>;
			// All period columns share the current highest Order, for example 18 on the base
			// structure. An empty column set makes Max throw.
			var mainNewColKey = columns.Max(x => x.Order) is var maxOrderValue ? maxOrderValue : 1;
			// Caps the period columns at 12: 5 date steps give 5 columns, and 20 give 12.
			var countOfColumns = filter.DateSteps.Count >= 13 ? 12 : filter.DateSteps.Count;
			var dateStepsDictionary = BalanceStepsManager.GetFormatedPeriods(filter);
			// ElementAt(i) below needs at least countOfColumns configured period codes.
			var periodToIterate = (filter.SwitchToChart ? allChartPeriods : allPeriods).Take(countOfColumns);

			for (var i = 0; i < countOfColumns; i++)
			{
				var newc = EntityUnboundStructureField.Create(mainNewColKey, periodToIterate.ElementAt(i));

				string valueOfStep1 = dateStepsDictionary[i].Item1;
				var valueOfStep2 = dateStepsDictionary[i].Item2;

				var valueOfStep1Date = DiDataLoaderHelper.ParseDateFromFilter(valueOfStep1);


				var culture = UserCultureLocalizationHelper.GetDateNumberCulture();

				var value1Str = valueOfStep1Date.ToString(culture.DateTimeFormat.ShortDatePattern, culture);

				var valueOfStep2Date = DiDataLoaderHelper.ParseDateFromFilter(valueOfStep2);
				// The step end is exclusive, so one day is subtracted and the label shows the last
				// day actually covered.
				var value2Str = valueOfStep2Date.AddDays(-1).ToString(culture.DateTimeFormat.ShortDatePattern, culture);

				// The dates are already formatted in the user's culture; only the surrounding
				// template uses the invariant culture.
				newc.DisplayName = string.Format(Cult.Inv(), SR.FirstToSecond, value1Str, value2Str);

				columns.Add(newc);
			}
			if (filter.SwitchToChart)
			{
				// Chart mode keeps only the chart period columns and appends the series column.
				// Dimension, Name and total-only handling are skipped.
				columns.RemoveWhere(t => !allChartPeriods.Contains(t.PredefinedColCode));

				columns.Add(EntityUnboundStructureField.Create(++mainNewColKey, "AfterPeriodsSerie"));

				return structure;
			}
			// Table mode drops chart columns that an earlier chart-mode pass may have left in the
			// stored structure.
			columns.RemoveWhere(t => allChartPeriods.Contains(t.PredefinedColCode) || t.PredefinedColCode == "AfterPeriodsSerie");
			// The post-increment gives AfterPeriods the shared period order and moves the counter
			// on for the dimension columns.
			columns.Add(EntityUnboundStructureField.Create(mainNewColKey++, "AfterPeriods"));

			var selectedDimensions = filter.Dimension;

			var dictionary2ParseDimension = new Dictionary<DiOutstandingDimension, string>()
			{
				{ DiOutstandingDimension.CounterParty, nameof(BalanceSheetNotesDto.Counterparty) },
				{ DiOutstandingDimension.Portfolio, nameof(BalanceSheetNotesDto.PortfolioCode) },
				{ DiOutstandingDimension.Intermediary, nameof(BalanceSheetNotesDto.IntermediaryCode) },
				{ DiOutstandingDimension.Folder, nameof(BalanceSheetNotesDto.FolderCode) }
			};

			// Selected dimensions with no entry in the map are ignored. Each mapped one adds its
			// column only if it is missing, with the next free order.
			foreach (var predefinedCodeForIteration in selectedDimensions.Intersect(dictionary2ParseDimension.Keys).Select(xe => dictionary2ParseDimension[xe]))
			{
				if (columns.All(x => x.PredefinedColCode != predefinedCodeForIteration))
				{
					columns.Add(EntityUnboundStructureField.Create(mainNewColKey++, predefinedCodeForIteration));
				}
			}

			// Columns of unselected dimensions are removed, base ones included. For example,
			// selecting only Portfolio removes Counterparty, IntermediaryCode and FolderCode.
			foreach (var additionalCollumnToDelete in dictionary2ParseDimension.Keys.Except(selectedDimensions))
			{
				columns.RemoveWhere(t => t.PredefinedColCode == dictionary2ParseDimension[additionalCollumnToDelete]);
			}
			// Name gets order -1 so that the OrderBy in Index and _Reload puts it first.
			if (columns.All(x => x.PredefinedColCode != nameof(BalanceSheetNotesDto.Name)))
			{
				columns.Add(EntityUnboundStructureField.Create(-1, nameof(BalanceSheetNotesDto.Name)));
			}
			else
			{
				columns.First(x => x.PredefinedColCode == nameof(BalanceSheetNotesDto.Name)).Order = -1;
			}

			// Total-only display keeps just Name, AfterPeriods and the table period codes, so
			// dimension columns added above are dropped again.
			if (filter.TotalOnlyDisplay)
			{
				var columnsForTotalOnly = new List<string>() { nameof(BalanceSheetNotesDto.Name), "AfterPeriods" };
				columnsForTotalOnly.AddRange(allPeriods);
				columns.RemoveWhere(t => !columnsForTotalOnly.Contains(t.PredefinedColCode));
			}

			return structure;
		}

		/// <summary>
		/// Works like Index but without a default filter or filter validation. It renders only the
		/// grid content as a partial view, with no saved filter id.
		/// </summary>
		[ReadOnlyContext]
		public override ActionResult _Reload(string filterId, string viewId, BalanceSheetNotesFilterModel qf, int page = 1, int pageSize = 10)
		{
			var filterModel = GetQFModel(null, qf, true);
			var filter = filterModel.GetFilterEntity();
			var columns = GetAllColumns();
			var structure = GetStructure(viewId, filter);

			// The inner join drops predefined columns that have no structure column and orders the
			// rest by stored order. A hidden column with no localized name borrows the structure's
			// display name, such as the period labels built above.
			var predefColumns = columns
				.Join(structure.Columns, x => x.Code, y => y.PredefinedColCode, (t, y) => new { predef = t, db = y })
				.OrderBy(t => t.db.Order)
				.Select(t =>
				{
					var predef = t.predef;
					if (predef.IsHiden && predef.LocalizedName() == null)
					{
						predef.LocalizedName = () => t.db.DisplayName;
					}
					return predef;
				})
				.ToList();

			long total = 0;
			// When data is loaded only by ajax, the list is empty and total stays 0. Otherwise
			// GetRows receives the flattened dependencies of every displayed column.
			var data = LoadDataOnlyByAjax()
				? new List<BalanceSheetNotesDto>()
				: DataLoader.GetRows(filter, structure,
					predefColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out total);

			var model = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), data, predefColumns,
				(int)total, pageSize, page);

			// The casts rely on this class's GetGridModel override, which returns the
			// tree-list-with-custom-cells model.
			if (filter.SwitchToChart)
			{
				((BalanceSheetNotesTreeListWithCustomCellsModel)model).UseChart = true;
			}

			if (filter.PercentageDisplay)
			{
				((BalanceSheetNotesTreeListWithCustomCellsModel)model).PercentageDisplaying = true;
			}

			// The chart is hidden when any currency setting is missing and the rows do not share
			// exactly one non-null currency. EUR and USD rows with no ReportCcy hide it, while
			// all-EUR rows show it. Empty data counts as zero currencies.
			if (filter.SwitchToChart && (filter.ReportCcy == null || filter.ReferenceCcy == null || filter.QuotationPlace == null) && data.Select(x => x.TrxCurrency).Where(y => y != null).Distinct().Count() != 1)
			{
				model.IsVisible = false;
				string errorMessage = string.Empty;
				// One sentence is added per missing setting, joined by the localized "and".
				// Missing ReportCcy and QuotationPlace give two sentences.
				if (filter.ReferenceCcy == null)
				{
					errorMessage += string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.ReferenceCcy);
				}
				if (filter.ReportCcy == null)
				{
					errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : " " + SR.And + " ") + string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.ReportCcy);
				}
				if (filter.QuotationPlace == null)
				{
					errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : " " + SR.And + " ") + string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.QuotationPlace);
				}
				model.ErrorMessage = errorMessage;
			}

			var ledgerModel = GetLedgerModel(filterModel, model, structure.Id, null);
			return PartialView("SimpleGridContent", ledgerModel);
		}

		/// <summary>
		/// Each "DateStepsSet[n].Member":value pair, matched up to the next comma or closing brace,
		/// fills the DTO for index n. The pairs are then removed and one DateStepsSet array is
		/// inserted. Any parse failure returns the input unchanged.
		/// </summary>
		private string ChangeModelFormat(string model)
		{
			string returnString = model;
			try
			{
				Regex myRegex = new Regex("\"DateStepsSet.+?(,|})");
				Dictionary<int, DateStepsDto> myDic = new Dictionary<int, DateStepsDto>();
				List<string> listOfRemovedString = new List<string>();

				foreach (Match match in myRegex.Matches(model))
				{
					// From "DateStepsSet[2].Number":"3", this gives index 2, member Number and
					// value 3. Values must be integers, quoted or not, or parsing throws.
					var index = int.Parse(match.Value.Split('[')[1].Split(']')[0]);
					if (myDic.Any(x => x.Key == index) == false)
					{
						myDic.Add(index, new DateStepsDto());
					}
					var currentDataSteps = myDic[index];

					var memberName = match.Value.Split('.')[1].Split(':')[0].Trim('"');
					var value = int.Parse(match.Value.Split(':')[1].Split(',', '}')[0].Trim('"'));

					switch (memberName)
					{
						case nameof(DateStepsDto.Id):
							currentDataSteps.Id = value;
							break;
						case nameof(DateStepsDto.Order):
							currentDataSteps.Order = value;
							break;
						case nameof(DateStepsDto.Number):
							currentDataSteps.Number = value;
							break;
						case nameof(DateStepsDto.Type):
							// The stored integer is cast straight to the enum, with no range
							// check.
							currentDataSteps.Type = (BalanceSheetDateStape)value;
							break;
						default: break;
					}
					listOfRemovedString.Add(match.Value);
				}

				// Without matches, the text is returned untouched and no empty array is added.
				if (myDic.Count <= 0)
				{
					return returnString;
				}
				foreach (var stringToRemove in listOfRemovedString)
				{
					// A pair that ended with a brace is replaced by that brace, so the object
					// stays closed. Replace removes every occurrence of the same text.
					model = model.Replace(stringToRemove, stringToRemove.Contains('}') ? "}" : "");
				}
				// The rebuilt array is written in front of the last closing brace so it stays inside the
				// object.
				var lastBraceIndex = model.LastIndexOf('}');
				var textBeforeBrace = model.Substring(0, lastBraceIndex).TrimEnd();
				// Example: {"a":1,"DateStepsSet[0].Id":"1"} becomes {"a":1,} after removal. It
				// ends with a comma, so no separator is added, and the result is
				// {"a":1,"DateStepsSet":[...]}.
				var separator = textBeforeBrace.EndsWith("{", StringComparison.Ordinal) || textBeforeBrace.EndsWith(",", StringComparison.Ordinal) ? "" : ",";
				var newStringToAdd = separator + "\"DateStepsSet\":" + JSON.SerializeObject(myDic.Values);
				return model.Insert(lastBraceIndex, newStringToAdd);
			}
			catch (Exception)
			{
				return returnString;
			}
		}

		/// <summary>
		/// The date steps are regrouped before the base class saves the configuration.
		/// </summary>
		public override ActionResult SaveFilterConfiguration(string model)
		{
			return base.SaveFilterConfiguration(ChangeModelFormat(model));
		}

		[MenuEntry]
		public override ActionResult Index(string filterId, string viewId, BalanceSheetNotesFilterModel qf, int page = 1, int pageSize = 10)
		{
			try
			{
				InitializeScriptForIndex();
				var defaultFilter = GetDefaultFilter(filterId);
				var filterModel = GetQFModel(defaultFilter, qf, true);
				var savedFilterId = defaultFilter?.Id;

				var filter = filterModel.GetFilterEntity();
				// A viewId counts as given only if it parses to a nonzero number.
				var viewIdForGetStructure = long.TryParse(viewId, out var viewIdParsed) && viewIdParsed != 0;
				// The default filter's layout replaces viewId only when the filter has a layout,
				// its default view is Specified and no view was given.
				var mustBeApplayedAutolayout = defaultFilter != null && defaultFilter.LayoutId != 0 && defaultFilter.DefaultView == DefaultViewType.Specified && !viewIdForGetStructure;

				var columns = GetAllColumns();
				var structure = GetStructure(mustBeApplayedAutolayout ? defaultFilter.LayoutId.ToStringInvariant() : viewId, filter, true);

				var predefColumns = columns
					.Join(structure.Columns, x => x.Code, y => y.PredefinedColCode, (t, y) => new { predef = t, db = y })
					.OrderBy(t => t.db.Order)
					.Select(t =>
					{
						var predef = t.predef;
						if (predef.IsHiden && predef.LocalizedName() == null)
						{
							predef.LocalizedName = () => t.db.DisplayName;
						}
						return predef;
					})
					.ToList();

				long total = 0;
				var filterValidation = ValidateFilter(filter, "qfCheck");
				// An invalid filter skips loading entirely. The loaded rows are materialized so
				// the Count check below does not enumerate them twice.
				var data = !filterValidation.Item1 || LoadDataOnlyByAjax()
					? new List<BalanceSheetNotesDto>()
					: DataLoader.GetRows(filter, structure, predefColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out total)
						.ToList();

				var model = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), data, predefColumns, (int)total, pageSize, page);

				// The validation message takes priority over the no-records message. The currency
				// check further down can still overwrite either one.
				if (!filterValidation.Item1)
				{
					model.IsVisible = false;
					model.ErrorMessage = filterValidation.Item2;
				}
				else if (data.Count == 0)
				{
					model.IsVisible = false;
					model.ErrorMessage = ALRIMEX.Web.Main.SR.ValidationNoRecordsAvailable;
				}

				if (filter.SwitchToChart)
				{
					((BalanceSheetNotesTreeListWithCustomCellsModel)model).UseChart = true;
				}

				if (filter.PercentageDisplay)
				{
					((BalanceSheetNotesTreeListWithCustomCellsModel)model).PercentageDisplaying = true;
				}

				if (filter.SwitchToChart && (filter.ReportCcy == null || filter.ReferenceCcy == null || filter.QuotationPlace == null) && data.Select(x => x.TrxCurrency).Where(y => y != null).Distinct().Count() != 1)
				{
					model.IsVisible = false;
					string errorMessage = string.Empty;
					if (filter.ReferenceCcy == null)
					{
						errorMessage += string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.ReferenceCcy);
					}
					if (filter.ReportCcy == null)
					{
						errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : " " + SR.And + " ") + string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.ReportCcy);
					}
					if (filter.QuotationPlace == null)
					{
						errorMessage += (string.IsNullOrEmpty(errorMessage) ? string.Empty : " " + SR.And + " ") + string.Format(Cult.Inv(), RALRENEX.BL.SR.SelectInFilterOrSetInSettings, SR.QuotationPlace);
					}
					model.ErrorMessage = errorMessage;
				}

				var ledgerModel = GetLedgerModel(filterModel, model, structure.Id, savedFilterId);
				ViewData["LayoutButtonDisabled"] = true;
				return View("SimpleGridLedger", ledgerModel);
			}
			catch (NoFunctionalRightException)
			{
				return View("_WidgetNoRights", "~/Views/Shared/_TaskStartLayout.cshtml", GetGridModel().PortletName);
			}
		}
	}
}
