/*
 * Serves the bank account analysis screen and its premium workflow. Index builds the ledger page
 * from a saved filter and a saved grid structure. ReloadGrid re-renders only the grid for another
 * structure, while Items returns the rows as JSON and Export streams a report file. For premiums,
 * GeneratePremiums returns premium DTOs. PopUpEdit and Validate round-trip one DTO through a cash
 * flow card, and SavePremiums stores the unposted ones as cash flows. The injected services are
 * Lazy, so each is created only on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.BankAccountAnalysis;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(PortletCategoryCash), EntityUsage.None, savedConfigSuffix: "BANK_ACCOUNT_ANALYSIS", order: 5)]
	[DisplayEntityName("BankAccountAnalysis", typeof(SR))]
	public class BankAccountAnalysisController : BaseConfiguredFilterController<Account2Cash, long, BankAccountAnalysisRptFilter, Models.BankAccountAnalysis.BankAccountAnalysisFilterVMConfigurator, BankAccountAnalysisRptRights>
	{
		/// <summary>
		/// Resolved on first read of StructureRepo, so actions that never touch grid structures
		/// never create the repository.
		/// </summary>
		private readonly Lazy<IBankAccountAnalysisStructureRepository> _structureRepo;

		private readonly Lazy<IBankAccountAnalysisService> _baaService;

		protected IBankAccountAnalysisStructureRepository StructureRepo
		{
			get
			{
				return _structureRepo.Value;
			}
		}

		protected IBankAccountAnalysisService BAAService
		{
			get
			{
				return _baaService.Value;
			}
		}

		private readonly Lazy<IMapperHelper> _mapperHelper;

		/// <summary>
		/// Global AutoMapper instance from the helper; every DTO, premium and cash flow conversion
		/// in this controller goes through it.
		/// </summary>
		protected IMapper Mapper
		{
			get
			{
				return _mapperHelper.Value.GlobalMapper;
			}
		}

		protected override Type EntityTypeForFilterSaving
		{
			get
			{
				return BankAccountAnalysisRptFilter.SAVED_ROOT_ENTITY_TYPE;
			}
		}

		/// <summary>
		/// Same string as the savedConfigSuffix on the class attribute.
		/// </summary>
		protected override string SuffixForFilterSaving
		{
			get { return "BANK_ACCOUNT_ANALYSIS"; }
		}

		public BankAccountAnalysisController(
			Lazy<IMapperHelper> mapperHelper,
			Lazy<IBankAccountAnalysisService> baaService,
			Lazy<IBankAccountAnalysisStructureRepository> structureRepo,
			Lazy<IBaseFilterControllerHelper<Account2Cash, long, BankAccountAnalysisRptFilter, Models.BankAccountAnalysis.BankAccountAnalysisFilterVMConfigurator>> helper
		) : base(helper)
		{
			_mapperHelper = mapperHelper;
			_baaService = baaService;
			_structureRepo = structureRepo;
		}

		/// <summary>
		/// Главная форма: Аналитика расчетного счета
		/// </summary>
		[MenuEntry]
		public ActionResult Index(long? filterId, long? viewId)
		{
			PrepareViewModel(typeof(Models.BankAccountAnalysis.BankAccountAnalysisFilterVMConfigurator), null);

			// Registers the filter constants script under the key "baaReportFilterConstants" so
			// the page script can read them.
			JavascriptHelper.AddCustomCardScript(ViewData, "baaReportFilterConstants", BankAccountAnalysisFilterController.GetConstantsSctipt());

			// Both ids may be null; which filter or structure is loaded then is up to the
			// repositories.
			var reportFilter = FilterRepo.GetFilter(filterId);

			var structure = StructureRepo.GetStructure(viewId);

			//Получение сохраненных фильтров
			var savedFilters = FilterHelper.GetFiltersForList(this.ControllerContext, reportFilter.Id, GetRequiredFilters());
			//Получение сохраненных конфигураций
			var savedStructures = FilterHelper.GetSavedConfigurations<BankAccountAnalysisStructure>(this.ControllerContext, structure.Id, "DEFVIEW");
			var model = new BankAccountAnalysisLedgerModel(reportFilter, savedFilters, structure, savedStructures, GetUserActionsModel());

			return View("BankAccountAnalysisLedger", model);
		}

		/// <summary>
		/// Частичное представление, содержащее грид
		/// </summary>
		[HttpPost]
		public ActionResult ReloadGrid(long? viewId)
		{
			// Only the grid layout is rebuilt here; the rows are fetched separately through Items.
			var structure = StructureRepo.GetStructure(viewId);

			var gridModel = new BankAccountAnalysisGridModel(structure);

			return PartialView("_BankAccountAnalysisGrid", gridModel);
		}

		/// <summary>
		/// Rows of the analysis grid for the filter: one per account or entity, or the total row.
		/// </summary>
		[HttpPost]
		public ActionResult Items(BankAccountAnalysisRptFilter filter)
		{
			// A missing filter throws instead of returning a JSON error.
			if (filter == null)
			{
				throw new ArgumentNullException("filter");
			}

			// Cleared before validation and mapping, as Export also does.
			ViewModelFactory.ClearOwnerProperty();
			ValidateFilterAndAddResultsToModelState(filter);
			// Validation errors go back as JSON and the service is not called.
			if (!ModelState.IsValid)
			{
				return JsonWithErrors();
			}

			// MapModel receives three converters, one per result shape: a plain list of models, a
			// divided set cast to BankAccountAnalysisModel, or a single total wrapped into a
			// one-item list. In every case the client receives a list of DTOs.
			var items = BAAService.MapModel(filter,
				models => Mapper.Map<List<Models.BankAccountAnalysis.BankAccountAnalysisDTO>>(models),
				divided => Mapper.Map<List<Models.BankAccountAnalysis.BankAccountAnalysisDTO>>(divided.Cast<BankAccountAnalysisModel>()),
				total => new List<Models.BankAccountAnalysis.BankAccountAnalysisDTO> { Mapper.Map<Models.BankAccountAnalysis.BankAccountAnalysisDTO>(total) });
			return Json(items);
		}

		public override ActionResult FilterConfiguration(string filterId)
		{
			// Sends the user to the Edit action of the controller that owns
			// BankAccountAnalysisRptFilter, for the given filter id.
			return RedirectToAction("Edit", ControllerTools.GetEntityControllerName(typeof(BankAccountAnalysisRptFilter)), new { id = filterId });
		}

		#region Export to Excel, PDF

		/// <summary>
		/// Export to Excel and PDF
		/// </summary>
		[HttpPost]
		public FileStreamResult Export(BankAccountAnalysisRptFilter filter)
		{
			if (filter == null)
			{
				throw new ArgumentNullException("filter");
			}

			ViewModelFactory.ClearOwnerProperty();
			// OutputFormat drives both the stream's format and the descriptor below, so the file
			// type and its response headers agree.
			var stream = (new BankAccountAnalysisRptModelHelper(filter)).GetReportStream("BankAccountAnalysisReport", filter.OutputFormat);
			var format = OutputFormatTypesHelper.GetDescriptor(filter.OutputFormat);
			// Возвращаем отчет
			return FileHelper.GetFileWithHeadersResponse(stream, format, SR.BankAccountAnalysisReport);
		}

		#endregion

		#region Generate premiums, save premiums

		/// <summary>
		/// Сгенерировать премии по филтру
		/// </summary>
		[HttpPost]
		public ActionResult GeneratePremiums(BankAccountAnalysisRptFilter filter)
		{
			if (filter == null)
			{
				throw new ArgumentNullException("filter");
			}

			// Validates with the GeneratePremiumsTag rule set rather than the default one used by
			// Items.
			ValidateFilterAndAddResultsToModelState(filter, BankAccountAnalysisRptFilterValidator.GeneratePremiumsTag, null);
			if (!ModelState.IsValid)
			{
				return JsonWithErrors();
			}

			// Отключаем группировку и подпериод - мы должны сгенерировать премии исходя из дней
			filter.SubPeriod = SubPeriod.None;
			// Overwrites whatever sub-period and grouping the client sent, so premiums are always
			// computed per account.
			filter.GroupingType = GroupingType.Account;
			var premiums = BAAService.GeneratePremiums(filter);

			List<Models.BankAccountAnalysis.PremiumDTO> premiumsModel;

			// Without ShowPostedPremiums only premiums with IsPosted false are returned, and
			// ShowIntPostedPremiums is then ignored. With it, all premiums are returned. If
			// ShowIntPostedPremiums is also set, the intersected cash flows are appended after
			// them.
			if (filter.ShowPostedPremiums)
			{
				premiumsModel = Mapper.Map<IReadOnlyList<Premium>, List<Models.BankAccountAnalysis.PremiumDTO>>(premiums);
				if (filter.ShowIntPostedPremiums)
				{
					// The premiums service is resolved from the container at call time, not
					// injected.
					var crashedPosts = IocContainer.Get<BL.BankAccountAnalysis.IPremiumsService>().GetIntersectedFlows(premiums);
					premiumsModel.AddRange(Mapper.Map<IReadOnlyList<CashFlow>, List<Models.BankAccountAnalysis.PremiumDTO>>(crashedPosts));
				}
			}
			else
			{
				premiumsModel = Mapper.Map<List<Premium>, List<Models.BankAccountAnalysis.PremiumDTO>>(premiums.Where(x => !x.IsPosted).ToList());
			}

			return Json(premiumsModel);
		}

		/// <summary>
		/// Сохранить все не проведенные премии
		/// </summary>
		[HttpPost]
		public ActionResult SavePremiums(IEnumerable<Models.BankAccountAnalysis.PremiumDTO> models)
		{
			var result = DoActionWithJsonStatus(() =>
			{
				// Only DTOs with IsPosted false are mapped. IsForSave true tells the mapping
				// profile this is the save path; PopUpEdit passes false.
				var prms = Mapper.Map<IEnumerable<Models.BankAccountAnalysis.PremiumDTO>, IEnumerable<CashFlow>>(models.Where(x => !x.IsPosted), opts => { opts.Items["IsForSave"] = true; });
				IocContainer.Get<IRepository<CashFlow, long>>().Update(prms);
				// The result is already a serialized string, so it is returned with Content and an
				// explicit JSON content type instead of Json.
				return JSON.SerializeObject(new { status = "succeed", message = "Premiums saved successfully" });
			});
			return Content(result, "application/json");
		}

		[HttpPost]
		public ActionResult PopUpEdit(Models.BankAccountAnalysis.PremiumDTO model)
		{
			// The popup shows a cash flow card, so the cash flow configurator is prepared, not the
			// filter one.
			PrepareViewModel(typeof(Models.CashFlowModels.CashFlowViewModelConfigurator), null);

			var cashFlow = Mapper.Map<Models.BankAccountAnalysis.PremiumDTO, CashFlow>(model, opts => { opts.Items["IsForSave"] = false; });
			// The PopUpCard view expects the view model wrapped in EntityWithExtenders.
			var entity = new EntityWithExtenders<CashFlowVM, long>();
			var vm = new CashFlowVM();
			vm.Initialize(cashFlow);
			entity.Entity = vm;
			return View("PopUpCard", entity);
		}

		[HttpPost]
		public ActionResult Validate(EntityWithExtenders<CashFlowVM, long> entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			// An invalid card is rendered again with its errors; a valid one is mapped back
			// through CashFlow to a PremiumDTO.
			if (!ModelState.IsValid)
			{
				return GetValidatedView<CashFlowVM, long, ConfiguredCardModel<CashFlowViewModelConfigurator>>(entity, "PopUpCard");
			}
			var cashFlow = Mapper.Map<CashFlowVM, CashFlow>(entity.Entity);

			// IsPosted is forced to false after mapping, so the edited premium counts as unposted
			// and SavePremiums will include it.
			return Json(Mapper.Map<CashFlow, Models.BankAccountAnalysis.PremiumDTO>(cashFlow, opts => opts.AfterMap((_, dest) => dest.IsPosted = false)));
		}
		#endregion

		protected override void FillActions(UserActionsModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			base.FillActions(model);

			// Two submenu entries under Print point at the same Export action. They differ only in
			// label suffix and client function, exportPDF or exportExcel, which choose the output
			// format on the client.
			model.AddSubmenuAction(() => Export(null), ActionSelectionType.None, ALRIMEX.Web.Main.SR.Print, false, false, null, true, int.MinValue, int.MinValue + 5, null, null, ControllerNamespace, ControllerName, ButtonType.Tetriary, null, ALRIMEX.Web.Main.SR.Print + " (PDF)", true).SetClientFunction("braderex.moduleData[\"braderex.bankAccountAnalysis\"].exportPDF");
			model.AddSubmenuAction(() => Export(null), ActionSelectionType.None, ALRIMEX.Web.Main.SR.Print, false, false, null, true, int.MinValue, int.MinValue + 5, null, null, ControllerNamespace, ControllerName, ButtonType.Tetriary, null, ALRIMEX.Web.Main.SR.Print + " (Excel)", true).SetClientFunction("braderex.moduleData[\"braderex.bankAccountAnalysis\"].exportExcel");
		}

		private IEnumerable<Models.BankAccountAnalysis.BankAccountAnalysisDTO> GetDtoForTotal(BankAccountAnalysisTotalizedModel totalizedModel)
		{
			return new List<Models.BankAccountAnalysis.BankAccountAnalysisDTO> { Mapper.Map<BankAccountAnalysisTotalizedModel, Models.BankAccountAnalysis.BankAccountAnalysisDTO>(totalizedModel) };
		}
	}
}
