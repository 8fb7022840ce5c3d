using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Registers the currency rate conversion services, the numbering, the module's operation codes, the account lookup and the bank statements' import helper.
	/// </summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(
				Component.For<ICurrencyRateConversionFinder>().ImplementedBy<CurrencyRateConversionFinder>().PerUsageOperationLifestyle().Named("CurrencyRateConversionFinder"),
				Component.For<ICurrencyRateCalculator>().ImplementedBy<CurrencyRateCalculator>().LifestyleSingleton().Named("CurrencyRateCalculator"),
				Component.For<IRegOperationCodes>().ImplementedBy<Modularity.RegOperationCodes>().Named("GS_IRegOperationCodes").LifestyleSingleton(),
				Component.For<IImportLookup, IImportLookup<object[], Account>, AccountIdLookup>().ImplementedBy<AccountIdLookup>().LifestyleSingleton().Named("AccountIdLookup"),
				Component.For<IFileStatementImportHelper, IFileStatementImportHelper<BnkFileStatement>, BnkFileStatementImportHelper>().ImplementedBy<BnkFileStatementImportHelper>().PerUsageOperationLifestyle().Named("BnkFileStatementImportHelper"),
				Component.For<ICurrencyRateBL>().ImplementedBy<CurrencyRateBL.CurrencyRateBL>().PerUsageOperationLifestyle().Named("CurrencyRateBL"),
				// the numbering's SQL is SQL Server's: on another database (PostgreSQL standing in for it) the counter rows are numbered through their mapping
				Component.For<IEntityEnumeratorBL>().UsingFactoryMethod(() => ((NHibernate.Engine.ISessionFactoryImplementor)IocContainer.Get<ISessionHelper>().SessionFactory).Dialect is NHibernate.Dialect.MsSql2000Dialect
					? new EntityEnumeratorBL() : (IEntityEnumeratorBL)new EntityEnumeratorByMappingBL()).PerUsageOperationLifestyle().Named("EntityEnumeratorBL"));
		}
	}
}
