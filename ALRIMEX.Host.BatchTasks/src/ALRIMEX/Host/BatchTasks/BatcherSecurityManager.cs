using System;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL.Security;

namespace ALRIMEX.Host.BatchTasks
{
	/// <summary>
	/// The host's security manager (like BatcherHttpContextAccessor, the host's own piece): batch jobs run with the SBy filters
	/// not applied; the security tokens that applying them needs are not part of these sources.
	/// </summary>
	public class BatcherSecurityManager : SecurityManager
	{
		public override void ReInitializeSBy() { }

		public override int GetTokenForCurrentContext() => throw new NotSupportedException("SBy security tokens are not available in the batch host.");
	}

	public class BatcherIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store) =>
			container.Register(Component.For<ISecurityManager>().ImplementedBy<BatcherSecurityManager>().LifestyleSingleton());
	}
}
