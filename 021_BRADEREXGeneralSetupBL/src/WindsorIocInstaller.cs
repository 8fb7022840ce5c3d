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
				Component.For<IEntityEnumeratorBL>().ImplementedBy<EntityEnumeratorBL>().PerUsageOperationLifestyle().Named("EntityEnumeratorBL"));
		}
	}
}
