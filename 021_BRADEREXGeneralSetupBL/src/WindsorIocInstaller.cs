using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Registers the currency rate conversion services.
	/// </summary>
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(
				Component.For<ICurrencyRateConversionFinder>().ImplementedBy<CurrencyRateConversionFinder>().PerUsageOperationLifestyle().Named("CurrencyRateConversionFinder"),
				Component.For<ICurrencyRateCalculator>().ImplementedBy<CurrencyRateCalculator>().LifestyleSingleton().Named("CurrencyRateCalculator"),
				Component.For<ICurrencyRateBL>().ImplementedBy<CurrencyRateBL.CurrencyRateBL>().PerUsageOperationLifestyle().Named("CurrencyRateBL"),
				// the numbering's SQL is SQL Server's: on another database (PostgreSQL standing in for it) the counter rows are numbered through their mapping
				Component.For<IEntityEnumeratorBL>().UsingFactoryMethod(() => ((NHibernate.Engine.ISessionFactoryImplementor)IocContainer.Get<ISessionHelper>().SessionFactory).Dialect is NHibernate.Dialect.MsSql2000Dialect
					? new EntityEnumeratorBL() : (IEntityEnumeratorBL)new EntityEnumeratorByMappingBL()).PerUsageOperationLifestyle().Named("EntityEnumeratorBL"));
		}
	}
}
