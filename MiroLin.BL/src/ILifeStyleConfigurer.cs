/*
 * Applies one of two Castle Windsor lifestyles, per usage operation or per usage session, to a
 * component registration.
 */
using Castle.Facilities.AspNet.SystemWeb;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MiroLin.BL.Extensions;
using MiroLin.BL.NhibTune;
using MiroLin.BL.ActionContext;

namespace MiroLin.BL
{
	public interface ILifeStyleConfigurer
	{
		void PerUsageOperationLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class;
		void PerUsageSesionLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class;
	}
}
