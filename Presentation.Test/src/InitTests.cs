/*
 * Runs once before any test in the assembly, setting the lifestyle configurer, the assemblies to
 * inspect and global flags before the container and mapping configuration are built; a helper
 * makes the user with code "super" current.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;

namespace Presentation.Test
{
	[TestClass]
	public static class InitTests
	{
		[AssemblyInitialize]
		public static void Init(TestContext context)
		{			
			LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
			
			Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",Presentation.Test");

			// A null context or a missing "TestName" property gives null, which fails the true
			// check.
			if (context?.Properties.Contains ("TestName") == true)
			{
				var tn = (string)context.Properties["TestName"];
				// Both checks are case-sensitive.
				if (tn.Contains ("Reconfigure") && tn.EndsWith ("Db", StringComparison.InvariantCulture)) {
					GlobalFlags.SByDisabled = true;
				}
			}
			
			GlobalFlags.ForceSysCache2DCache = true;
			
			// The flags above are set first, so the container starts with them.
			Model.InitializeContainer();
			// The mapping's configuration, which registers the class ids (ClassesByIdRegistry), as every program starts the model.
			IocContainer.Get<IModelHelper>().InitCfg();

		}

		public static void SetSuperCurrentUser()
		{
			// The found user is assigned to the session as returned.
			var su = IocContainer.Get<MiroLin.Tech.BL.Users.IUserRepository>().ByCode("super", false);
			IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = su;
		}
	}
}
