/*
 * Registers this module's setup controllers and helpers in a Castle Windsor container when Windsor
 * runs its installers. Install reads the module area name once and combines it with each entity
 * type to build a component name, so a controller is found by entity and area rather than by its
 * own class. Most entries close the generic BaseEditController over an entity, a view type, a key
 * type, an index model, a card model and a rights type, then register it as transient under
 * IIxnedorBaseController, forwarded to IFluentSecurityConfigurator. The rest add attachment
 * helpers, file store controllers, an import reject audit controller and predefined bank statement
 * filters and views. Component names must stay unique in the container, since Windsor refuses a
 * second component under a name already in use.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.BL.EconomicType;
using BRADEREX.GeneralSetup.BL.Modularity;
using BRADEREX.GeneralSetup.Web.Controllers;
using BRADEREX.GeneralSetup.Web.Models.AddressType;
using BRADEREX.GeneralSetup.Web.Models.Portfolio;
using BRADEREX.GeneralSetup.Web.Models.AccountGroup;
using BRADEREX.GeneralSetup.Web.Models.BankArea;
using BRADEREX.GeneralSetup.Web.Models.BankStatementType;
using BRADEREX.GeneralSetup.Web.Models.BankGroup;
using BRADEREX.GeneralSetup.Web.Models.IdentifierType;
using BRADEREX.GeneralSetup.Web.Models.NetAddressType;
using BRADEREX.GeneralSetup.Web.Models.Gl;
using BRADEREX.GeneralSetup.Web.Models.PeriodTypeViewModel;
using BRADEREX.GeneralSetup.Web.Models.PhoneType;
using BRADEREX.GeneralSetup.Web.Models.PositionType;
using BRADEREX.GeneralSetup.Web.Models.EmployeeRelationType;
using BRADEREX.GeneralSetup.Web.Models.CompanyGroup;
using BRADEREX.GeneralSetup.Web.Models.Account;
using BRADEREX.GeneralSetup.Web.Models.ImportExport;
using BRADEREX.GeneralSetup.Web.Models.BranchCalendar;
using BRADEREX.GeneralSetup.Web.Models.BudgetCode;
using BRADEREX.GeneralSetup.Web.Models.Folder;
using BRADEREX.GeneralSetup.Web.Models.QuotationPlaceIdentificationRule;
using BRADEREX.GeneralSetup.Web.Models.CountryRegion;
using BRADEREX.GeneralSetup.Web.Models.QuotationPlace;
using BRADEREX.GeneralSetup.Web.Models.EconomicType;
using BRADEREX.GeneralSetup.Web.Models.EmployeeDelegations;
using BRADEREX.GeneralSetup.Web.Models.AttachmentModel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Extensions;

namespace BRADEREX.GeneralSetup.Web
{
	// installer imports it self from web project. Setting visibility increases module configuration complexity 
	/// <summary>
	/// Container registration
	/// </summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		/// <summary>
		/// Install
		/// </summary>
		/// <param name="container">Container</param>
		/// <param name="store">Store</param>
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// The null check runs before the area lookup and before any Register call, so a null
			// container leaves nothing half-registered.
			if (null == container)
				throw new ArgumentNullException(nameof(container));
			// GetType() returns the runtime type, so a derived installer would read its own module
			// data. Every GetModuleControllerComponentName call below uses this area name, so it
			// must be read before any named registration.
			var areaName = ModuleDataAttribute.GetCurrentModuleAreaName(GetType());
			// Each card registers under IIxnedorBaseController and is forwarded to
			// IFluentSecurityConfigurator, so the same transient component is found by both
			// services. The OnCreate hook runs on every resolution, not once, because the
			// lifestyle is transient. It tags the concrete controller type with a catalogue
			// category built from TypeCategoryStp.
			container.Register(
			//Attachments EditController cards for AttachmentType & AttachmentRole
							Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<AttachmentRole, AttachmentRole, short, AttachmentRoleIndexModel,
								ConfiguredCardModel<AttachmentRoleVMConfigurator>, AttachmentRoleRights>>()
								.Named(typeof(AttachmentRole).GetModuleControllerComponentName(areaName))
								.OnCreate((IIxnedorBaseController c) => ControllersMetadata.AddTypeTaskCategory(c.GetType(),
									EntityCategoryHelper.GetCategoryInstance(typeof(TypeCategoryStp), EntityUsage.AllPossible, false, (byte)TypeCategoryStp.AttachmentRole), null, "*")).LifestyleTransient(),
							Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<AttachmentType, AttachmentType, short, AttachmentTypeIndexModel,
								ConfiguredCardModel<AttachmentTypeVMConfigurator>, AttachmentTypeRights>>()
								.Named(typeof(AttachmentType).GetModuleControllerComponentName(areaName))
								.OnCreate((IIxnedorBaseController c) => ControllersMetadata.AddTypeTaskCategory(c.GetType(),
									EntityCategoryHelper.GetCategoryInstance(typeof(TypeCategoryStp), EntityUsage.AllPossible, false, (byte)TypeCategoryStp.AttachmentType), null, "*")).LifestyleTransient()
			);

			//Employee attachments edit card helper
			container.Register(Component.For(typeof(IEntityWithAttachmentsControllerHelper<Employee, Employee, int, EmployeeFileStore>))
				.ImplementedBy(typeof(EmployeeControllerHelper))
				.Named("EmployeeControllerHelper").LifestyleTransient(),
				Component.For(typeof(IEmployeeViewEntityWithAttachmentsHelper))
				.ImplementedBy(typeof(EmployeeViewEntityWithAttachmentsHelper))
				.Named("EmployeeViewEntityWithAttachmentsHelper").LifestyleTransient());

			// The component name comes from the first generic argument, CountryRegion, so renaming
			// the entity type changes the name the controller is found under. Unlike the
			// attachment cards, this entry has no OnCreate hook and adds no catalogue category.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<CountryRegion, CountryRegion, short, CountryRegionIndexModel, ConfiguredCardModel<CountryRegionViewModelConfigurator>, CountryRegionRights>>()
				.Named(typeof(CountryRegion).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// AccountFormatController is a dedicated controller class, but its name still derives
			// from the AccountFormat entity type, not from the controller type.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<AccountFormatController>()
				.Named(typeof(AccountFormat).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// The simple type lists from here to PositionType all use short as the key. The third
			// generic argument must match the key the entity and its index model use.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<AddressType, AddressType, short, AddressTypeIndexModel, ConfiguredCardModel<AddressTypeViewModelConfigurator>, AddressTypeRights>>()
				.Named(typeof(AddressType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Same pattern as AddressType. Only the entity, index model, configurator and rights
			// types change.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<IdentifierType, IdentifierType, short, IdentifierTypeIndexModel, ConfiguredCardModel<IdentifierTypeViewModelConfigurator>, IdentifierTypeRights>>()
				.Named(typeof(IdentifierType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Named by NetAddressType, so it cannot clash with the IdentifierType or AddressType
			// cards above.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<NetAddressType, NetAddressType, short, NetAddressTypeIndexModel, ConfiguredCardModel<NetAddressTypeViewModelConfigurator>, NetAddressTypeRights>>()
				.Named(typeof(NetAddressType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// PeriodType follows the same short-key card layout. Its configurator is wrapped in
			// ConfiguredCardModel, like most cards in this method.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<PeriodType, PeriodType, short, PeriodTypeIndexModel, ConfiguredCardModel<PeriodTypeViewModelConfigurator>, PeriodTypeRights>>()
				.Named(typeof(PeriodType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// PhoneType card, short key, with its own rights type, through which it is forwarded
			// to the security configurator.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<PhoneType, PhoneType, short, PhoneTypeIndexModel, ConfiguredCardModel<PhoneTypeViewModelConfigurator>, PhoneTypeRights>>()
				.Named(typeof(PhoneType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// PositionType is the last of the short-key type lists registered in this group.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<PositionType, PositionType, short, PositionTypeIndexModel, ConfiguredCardModel<PositionTypeViewModelConfigurator>, PositionTypeRights>>()
				.Named(typeof(PositionType).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// Unlike the type lists above, EmployeeRelationType uses an int key. A mismatch
			// between this argument and the entity's key type would only show when the generic is
			// closed or resolved.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<EmployeeRelationType, EmployeeRelationType, int, EmployeeRelationTypeIndexModel, ConfiguredCardModel<EmployeeRelationTypeViewModelConfigurator>, EmployeeRelationTypeRights>>()
				.Named(typeof(EmployeeRelationType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Here the card model wraps the generic ViewModelConfigurator closed over the entity
			// and long directly, rather than a dedicated configurator class. Its long must match
			// the controller's third argument. The rights type is BnkFileStatementRights.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BnkFileStatementEntryDetails, BnkFileStatementEntryDetails, long, BnkFileStatementEntryDetailIndexModel, ConfiguredCardModel<ViewModelConfigurator<BnkFileStatementEntryDetails, long>>,
				BnkFileStatementRights>>()
				.Named(typeof(BnkFileStatementEntryDetails).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// This is the only BaseEditController here whose view type differs from the entity
			// type (EmployeeDelegationsVM). It uses a dedicated EmployeeDelegationsCardModel
			// instead of ConfiguredCardModel.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<EmployeeDelegations, EmployeeDelegationsVM, long, EmployeeDelegationsIndexModel, EmployeeDelegationsCardModel, EmployeeDelegationsRights>>()
				.Named(typeof(EmployeeDelegations).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// The Company card and its file store controller are registered in one call. The
			// card's CmpFileStore type argument must match the entity type of the
			// BaseFileStoreController registered next to it. Only the card is forwarded to
			// IFluentSecurityConfigurator; the file store controller is registered under
			// IIxnedorBaseController alone.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<EntityWithAttachmentsController<Company, Company, int, BRADEREX.GeneralSetup.Web.Models.Company.CompanyIndexModel, BRADEREX.GeneralSetup.Web.Models.Company.CompanyCardModel, CmpFileStore, CompanyRights>>()
				.Named(typeof(Company).GetModuleControllerComponentName(areaName)).LifestyleTransient(),
				Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<CmpFileStore, Company>>()
				.Named(typeof(CmpFileStore).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// GlAccount card with a long key and its own configurator.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<GlAccount, GlAccount, long, GlAccountIndexModel, ConfiguredCardModel<GlAccountViewModelConfigurator>, GlAccountRights>>()
				.Named(typeof(GlAccount).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Like the statement entry details card, GlType uses the generic
			// ViewModelConfigurator. Its short argument must match the short key given to the
			// controller.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<GlType, GlType, short, GlTypeIndexModel, ConfiguredCardModel<ViewModelConfigurator<GlType, short>>, GlTypeRights>>()
				.Named(typeof(GlType).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// Bank statement type card with a short key, separate from the statement entry details
			// card registered above.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BnkStatementType, BnkStatementType, short, BnkStatementTypeIndexModel, ConfiguredCardModel<BnkStatementTypeViewModelConfigurator>, BnkStatementTypeRights>>()
				.Named(typeof(BnkStatementType).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// BudgetCode uses an int key and the BudgetCodeVmConfigurator, which is wrapped in
			// ConfiguredCardModel.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BudgetCode, BudgetCode, int, BudgetCodeIndexModel, ConfiguredCardModel<BudgetCodeVmConfigurator>, BudgetCodeRights>>()
				.Named(typeof(BudgetCode).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// AccountGroup card with a long key.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<AccountGroup, AccountGroup, long, AccountGroupIndexModel, ConfiguredCardModel<AccountGroupVmConfigurator>, AccountGroupRights>>()
				.Named(typeof(AccountGroup).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// CompanyGroup card with an int key. The rights type is used under the name it is
			// declared with, CompanyGroupRigths.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<CompanyGroup, CompanyGroup, int, CompanyGroupIndexModel, ConfiguredCardModel<CompanyGroupVmConfigurator>, CompanyGroupRigths>>()
				.Named(typeof(CompanyGroup).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// BankGroup card with an int key. Like the other group cards, it is named by its
			// entity type.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BankGroup, BankGroup, int, BankGroupIndexModel, ConfiguredCardModel<BankGroupVmConfigurator>, BankGroupRights>>()
				.Named(typeof(BankGroup).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// BudgetCategory card with an int key. It is registered separately from BudgetCode, so
			// each gets its own entity-based name.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BudgetCategory, BudgetCategory, int, BudgetCategoryIndexModel, ConfiguredCardModel<BudgetCategoryViewModelConfigurator>, BudgetCategoryRights>>()
				.Named(typeof(BudgetCategory).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// CurrencyRate uses a dedicated controller class rather than a closed
			// BaseEditController. It is still named by its entity type.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<CurrencyRateController>()
				.Named(typeof(CurrencyRate).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// CurrencyRateQuote is named by its own entity type, which is what keeps it apart from
			// the CurrencyRate controller registered just above.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<CurrencyRateQuoteController>()
				.Named(typeof(CurrencyRateQuote).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// QuotationPlace card, int key.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<QuotationPlace, QuotationPlace, int, QuotationPlaceIndexModel, ConfiguredCardModel<QuotationPlaceViewModelConfigurator>, QuotationPlaceRights>>()
				.Named(typeof(QuotationPlace).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// The identification rule card is registered as a separate component next to
			// QuotationPlace, with an int key and its own rights type.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>()
				.ImplementedBy<BaseEditController<QuotationPlaceIdentificationRule, QuotationPlaceIdentificationRule, int, QuotationPlaceIdentificationRuleIndexModel, ConfiguredCardModel<QuotationPlaceIdentificationRuleViewModelConfigurator>, QuotationPlaceIdentificationRuleRights>>()
				.Named(typeof(QuotationPlaceIdentificationRule).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// The entity type is given with its full namespace. Like the attachment cards, this
			// entry tags the controller in OnCreate, but with a SetupCategoryStp category instead
			// of TypeCategoryStp. It also passes null and "*" as the last two arguments.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>()
					.ImplementedBy<CalendarController>().Named(typeof(MiroLin.Tech.BL.DateAndTime.Calendar).GetModuleControllerComponentName(areaName))
					.OnCreate((IIxnedorBaseController c) => ControllersMetadata.AddTypeTaskCategory(c.GetType(),
						EntityCategoryHelper.GetCategoryInstance(typeof(SetupCategoryStp), EntityUsage.AllPossible, false, (byte)SetupCategoryStp.Calendar), null, "*")).LifestyleTransient());
			// BranchCalendar is a plain edit card with a long key. It has no OnCreate hook, so
			// only the Calendar controller above gets a catalogue category.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>()
				.ImplementedBy<BaseEditController<BranchCalendar, BranchCalendar, long, BranchCalendarIndexModel, ConfiguredCardModel<BranchCalendarViewModelConfigurator>, BranchCalendarRights>>()
				.Named(typeof(BranchCalendar).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// The card model is DefaultCardModel closed over the entity and long, not a configured
			// card. The rights type passed is CompanyRights.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<BankAccountIdentifierC, BankAccountIdentifierC, long, BankAccountIdentifierCIndexModel, DefaultCardModel<BankAccountIdentifierC, long>, CompanyRights>>()
				.Named(typeof(BankAccountIdentifierC).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Folder is keyed by string, so the third argument here is string rather than a
			// numeric type.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<Folder, Folder, string, FolderIndexModel, ConfiguredCardModel<FolderViewModelConfigurator>, FolderRights>>()
				.Named(typeof(Folder).GetModuleControllerComponentName(areaName)).LifestyleTransient());
			// Portfolio also uses a string key and its own configurator and rights types.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<Portfolio, Portfolio, string, PortfolioIndexModel, ConfiguredCardModel<PortfolioViewModelConfigurator>, PortfolioRights>>()
				.Named(typeof(Portfolio).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// EconomicType card with a long key.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseEditController<EconomicType, EconomicType, long, EconomicTypeIndexModel, ConfiguredCardModel<EconomicTypeViewModelConfigurator>, EconomicTypeRights>>()
				.Named(typeof(EconomicType).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// This component is listed under three services at once instead of using Forward, and
			// IFluentSecurityConfigurator is not among them. The BaseExtentionController service
			// is a closed generic whose long must match IAuditController<long>. Its name is a
			// fixed string, not derived from the area name.
			container.Register(Component.For(typeof(IIxnedorBaseController), typeof(BaseExtentionController<ImportReject2SBy, long,
					ImportRejectRights, ImportReject2SByIndexModel, ImportRejectCardModel>), typeof(IAuditController<long>))
				.ImplementedBy<ImportReject2SByAuditController>().Named("ImportReject2SByAuditController").LifestyleTransient());

			// The file store controllers for employees and accounts are registered only under
			// IIxnedorBaseController, like the company file store. Their names derive from the file
			// store types, not from Employee or AccountBase.
			container.Register(Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<EmployeeFileStore, Employee>>()
				.Named(typeof(EmployeeFileStore).GetModuleControllerComponentName(areaName)).LifestyleTransient(),
				Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<AccFileStore, AccountBase>>()
					.Named(typeof(AccFileStore).GetModuleControllerComponentName(areaName)).LifestyleTransient());

			// The bank statements' and their entries' filters and views defined in code (today's statements), offered by their lists (the grids' default key "*").
			container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<BnkFileStatement, EntityFilterParameters>>()
				.ImplementedBy<BnkFileStatementPredefinedFilterForTodayStatements>(), container, "*"));
			// The predefined view pairs BasePredefinedView with EntityViewParameters, while the
			// filter above pairs BasePredefinedFilter with EntityFilterParameters. Both helpers
			// take the container and the grid key, and their result is what gets registered.
			container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<BnkFileStatement, EntityViewParameters>>()
				.ImplementedBy<BnkFileStatementPredefinedViewForTodayImpBnkEntries>(), container, "*"));
			// Same filter helper as for statements, here closed over BnkFileStatementEntry so the
			// filter applies to the entries list.
			container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<BnkFileStatementEntry, EntityFilterParameters>>()
				.ImplementedBy<BankStatementEntitiesPredefinedFilterForToday>(), container, "*"));
			// This is the last registration. The entries view uses the same "*" key as the other
			// three, so all four are offered under the default grid key.
			container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<BnkFileStatementEntry, EntityViewParameters>>()
				.ImplementedBy<BankStatementEntitiesPredefinedViewForTodayImpBnkEntries>(), container, "*"));
		}
	}
}
