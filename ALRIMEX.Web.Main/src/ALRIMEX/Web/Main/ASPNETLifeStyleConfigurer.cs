/*
 * Maps the two per-usage lifestyle requests of a Windsor component registration onto web
 * lifestyles: operation usage becomes scoped, and session usage uses a custom hybrid lifestyle
 * manager.
 */
using System;
using Castle.MicroKernel.Registration;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;

namespace ALRIMEX.Web.Main
{
	public class ASPNETLifeStyleConfigurer : ILifeStyleConfigurer
	{
		public void PerUsageOperationLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class
		{
			if (reg == null)
			{
				throw new ArgumentNullException("reg");
			}

			reg.LifeStyle.Scoped();
		}

		public void PerUsageSesionLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class
		{
			if (reg == null)
			{
				throw new ArgumentNullException("reg");
			}

			reg.LifestyleCustom<CustomHybridPerWebSessionPerThreadLifestyleManager>();
		}
	}
}
