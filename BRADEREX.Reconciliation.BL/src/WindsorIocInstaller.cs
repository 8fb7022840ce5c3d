/*
 * Registers the reconciliation module's services with a Castle Windsor container: the general
 * ledger statement repository, import and import-reject helpers for bank and ledger statements,
 * statistics and portlet data loaders, three OData controllers, a validation message localizer,
 * operation codes and the reconciliation direction converter. Lifestyles differ by role. The
 * localizer, operation codes and direction converter are singletons, the statistics loaders and
 * OData controllers are transient, and the repository and import helpers use the
 * per-usage-operation lifestyle keyed on a base interface. The repository is also wrapped by the
 * functional rights interceptor, so calls through its interfaces pass rights checks. The portlet
 * loader sets no lifestyle, so the container's default applies to it. The file entry helper sets
 * no name, so Windsor's default naming is used for it.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.OData.Controllers;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.OData.Controllers;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using System;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using NHibernate.Envers.Configuration.Attributes;
using System.Web;

namespace BRADEREX.Reconciliation.BL
{
	/// <summary>
	/// Windsor calls Install on this installer when it is passed to the container's Install method.
	/// The class keeps no fields, so any instance registers exactly the same set of components.
	/// </summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		/// <summary>
		/// Only the container is read; the configuration store argument is ignored, so
		/// registrations cannot be changed through external configuration here.
		/// </summary>
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
		    // Registration cannot proceed without a container, so a null argument fails here
		    // instead of inside Register.
		    if (container == null)
		    {
		        // Because this runs before Register, a null container leaves nothing
		        // half-registered.
		        throw new ArgumentNullException(nameof(container));
		    }

			// All components go in one Register call. A service type may be listed by several
			// components (IImportHelper, IImportRejectHelper), so callers resolving a single
			// instance get the first one registered, and resolve-all callers get every one.
			container.Register(new IRegistration[]
			{
                Component.For<IRepository<Data.GlStatement, long>, IRepositoryExtended<Data.GlStatement, long>, IStatementRepository<Data.GlStatement, long>, IGlStatementRepository>().ImplementedBy<GlStatementRepository>().Named("GlStatementRepository").PerUsageOperationLifestyle<IRepository<Data.GlStatement, long>>().FunctionalRightsAOPInterceptor<IRepository<Data.GlStatement, long>>(),
                Component.For<IValidationMessageLocalizer>().ImplementedBy<RcnValidationMessageLocalizer>().Named("RcnValidationMessageLocalizer").LifestyleSingleton(),

                Component.For<IImportHelper, IImportHelper<BnkStatement>, BnkStatementImportHelper>().ImplementedBy<BnkStatementImportHelper>().Named("BnkStatementImportHelper").PerUsageOperationLifestyle<IImportHelper>(),
                Component.For<IImportHelper, IImportHelper<BRADEREX.Reconciliation.BL.Data.GlStatement>, GlStatementImportHelper>().ImplementedBy<GlStatementImportHelper>().Named("GlStatementImportHelper").PerUsageOperationLifestyle<IImportHelper>(),
                Component.For<IFileEntryImportHelper, IFileEntryImportHelper<BnkFileStatement, BnkFileStatementEntry>, BnkFileEntry2RecImportHelper>().ImplementedBy<BnkFileEntry2RecImportHelper>().PerUsageOperationLifestyle<IFileEntryImportHelper>(),
                Component.For<IImportRejectHelper, IImportRejectHelper<Data.GlStatement>, GLStatementImportRejectSByHelper>().ImplementedBy<GLStatementImportRejectSByHelper>().Named("GLStatementImportRejectSByHelper").PerUsageOperationLifestyle<IImportRejectHelper>(),
                Component.For<IImportRejectHelper, IImportRejectHelper<BnkStatement>, BnkStatementImportRejectSByHelper>().ImplementedBy<BnkStatementImportRejectSByHelper>().Named("BnkStatementImportRejectSByHelper").PerUsageOperationLifestyle<IImportRejectHelper>(),

                Component.For<IRegOperationCodes>().ImplementedBy<RegOperationCodes>().Named("RC_IRegOperationCodes").LifestyleSingleton(),

                Component.For<IBaseDataLoader<RcnResultStatsFilter, RcnResultStatsDto, RcnResultStatsStructure>>().ImplementedBy<RcnResultStatsLoader>().Named("RcnResultStatsLoader").LifestyleTransient(),
                Component.For<IBaseDataLoader<RcnStatsByDateFilter, RcnStatsByDateDto, RcnStatsByDateStructure>>().ImplementedBy<RcnStatsByDateLoader>().Named("RcnStatsByDateLoader").LifestyleTransient(),
                Component.For(typeof(IBaseDataLoader<RecSummaryPortletFilter, RecSummaryPortletDto, RecSummaryPortletStructure>)).ImplementedBy(typeof(RecSummaryPortletDataLoader)).Named("RecSummaryPortletDataLoader"),

                //-- OData Controllers -------------------
                Component.For<NextODataReadonlyController<BnkBalanceImpact2I, long>, BankBalanceImpact2iODataController>()
                    .ImplementedBy<BankBalanceImpact2iODataController>().LifestyleTransient(),
                //-- OData Controllers -------------------
                Component.For<NextODataReadonlyController<GlBalanceImpact2I, long>, GlBalanceImpact2IODataController>()
                    .ImplementedBy<GlBalanceImpact2IODataController>().LifestyleTransient(),
					
				Component.For<NextODataController<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>, Account2RecODataController>()
                    .ImplementedBy<Account2RecODataController>().LifestyleTransient(),
				
                Component.For<IReconciliationDirectionConverter>().ImplementedBy<ReconciliationDirectionConverter>().LifestyleSingleton().Named(nameof(ReconciliationDirectionConverter)),
            });
		}
	}
}
