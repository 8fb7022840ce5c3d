using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Registers the currency rate conversion services, the numbering and the module's operation codes.
	/// </summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(
				Component.For<ICurrencyRateConversionFinder>().ImplementedBy<CurrencyRateConversionFinder>().PerUsageOperationLifestyle().Named("CurrencyRateConversionFinder"),
				Component.For<ICurrencyRateCalculator>().ImplementedBy<CurrencyRateCalculator>().LifestyleSingleton().Named("CurrencyRateCalculator"),
				Component.For<IRegOperationCodes>().ImplementedBy<Modularity.RegOperationCodes>().Named("GS_IRegOperationCodes").LifestyleSingleton(),
				Component.For<ICurrencyRateBL>().ImplementedBy<CurrencyRateBL.CurrencyRateBL>().PerUsageOperationLifestyle().Named("CurrencyRateBL"),
				// the numbering's SQL is SQL Server's: on another database (PostgreSQL standing in for it) the counter rows are numbered through their mapping
				Component.For<IEntityEnumeratorBL>().UsingFactoryMethod(() => ((NHibernate.Engine.ISessionFactoryImplementor)IocContainer.Get<ISessionHelper>().SessionFactory).Dialect is NHibernate.Dialect.MsSql2000Dialect
					? new EntityEnumeratorBL() : (IEntityEnumeratorBL)new EntityEnumeratorByMappingBL()).PerUsageOperationLifestyle().Named("EntityEnumeratorBL"));
		}
	}
}
