/*
 * Registers this assembly's components with Windsor: three named transient helpers and, through a
 * type registrator, each non-generic, non-abstract class of this assembly based on IRepository.
 */
using System;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;

namespace BRADEREX.AccAuthorization.BL
{
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Fails fast on a null container, before any registration is made.
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			container.Register(Component
				.For<UserTemplateProcessor>()
				.ImplementedBy(typeof(UserTemplateProcessor))
				.Named("UserTemplateProcessor")
				.LifestyleTransient());
			container.Register(Component
				.For<IEmployeeCancelationHelper>()
				.ImplementedBy(typeof(EmployeeCancelationHelper))
				.Named("EmployeeCancelationHelper")
				.LifestyleTransient());
			// Account2AuthRepository.Deactivate resolves this service and calls Initialize on it
			// with the model id. The transient lifestyle gives each resolve a fresh helper, so
			// that per-call state is not shared.
			container.Register(Component
				.For<IBaseCancellationHelper<Account2Auth, long>>()
				.ImplementedBy(typeof(AccountCancelationHelper))
				.Named("AccountCancelationHelper")
				.LifestyleTransient());
			// The module's repositories (AccAuthRepository, AccAuthLetterRepository, ...) serve all their interfaces,
			// IAccAuthRepository and IRepository<AccAuth, long> alike, behind the functional-rights check.
			MiroLin.BL.Model.AddAllTypesRegistrator(
				reg => reg.BasedOn(typeof(MiroLin.BL.IRepository<,>))
					.WithServiceAllInterfaces()
					.If(t => !t.IsGenericType && !t.IsAbstract && t.Assembly == typeof(WindsorIocInstaller).Assembly)
					.Configure(c => c.PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()));
		}
	}
}
