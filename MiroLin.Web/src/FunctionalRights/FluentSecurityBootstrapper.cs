/*
 * Configures FluentSecurity once at start-up and supplies the security context type used at
 * request time. SetupFluentSecurity wires authentication and roles to the current HTTP user and
 * the user session, routes service lookups to the IoC container, sets the default violation
 * handler and then lets every registered IFluentSecurityConfigurator add its policies.
 * SecurityContextX builds on the configured runtime, so it can be created only after
 * configuration.
 */
namespace MiroLin.Web.FunctionalRights
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;
	using FluentSecurity;
	using FluentSecurity.Diagnostics;
	using JetBrains.Annotations;
	using MiroLin.BL;
	using MiroLin.Tech.BL.Users;

	public static class FluentSecurityBootstrapper
	{
		public static ISecurityConfiguration SetupFluentSecurity()
		{
			// Skips the scan for event listeners during configuration.
			SecurityDoctor.Current.ScanForEventListenersOnConfigure = false; //Performance issue
			SecurityConfigurator.Configure(configuration =>
			{
				configuration.GetAuthenticationStatusFrom(new Func<bool>(UserIsAuthenticated));
				configuration.GetRolesFrom(new Func<IEnumerable<object>>(UserRoles));

                // Actions without a policy container do not raise a missing-configuration error.
                configuration.Advanced.IgnoreMissingConfiguration();
                configuration.ResolveServicesUsing((tp) => IocContainer.GetAll(tp).Cast<Object>());

                configuration.DefaultPolicyViolationHandlerIs<DefaultPolicyViolationHandler>();

                // Each configurator is released even if it throws; an exception still stops
                // configuration, and later configurators are not run.
                foreach (var cfg in IocContainer.GetAll<IFluentSecurityConfigurator>())
    				try 
                    {
                        cfg.ConfigSecurity(configuration);
                    }
                    finally 
                    {
                        IocContainer.Release(cfg);
                    }
            });
			return SecurityConfiguration.Current;
		}

		public static Boolean UserIsAuthenticated()
		{
			// Needs a current HTTP request; outside one, HttpContext.Current is null.
			return HttpContext.Current.User.Identity.IsAuthenticated;
		}

		public static IEnumerable<Object> UserRoles()
		{
			// DR26722 optimize - get Ids in bulk
			return IocContainer.Get<IUserSession>().GrantedRightIDsAsObj();
		}
	}

	/// <summary>
	/// Context for access to current security context data and some access policies
	/// </summary>
	public class SecurityContextX : ISecurityContext
	{
		/// <summary>
		/// Data is an ExpandoObject, which is why policies can read it as a string-keyed
		/// dictionary; the runtime's modifier runs last, after Id, Data and Runtime are set.
		/// </summary>
		public SecurityContextX()
		{
			this.Id = Guid.NewGuid();
			this.Data = new System.Dynamic.ExpandoObject(); 
			this.Runtime = SecurityConfiguration.Current.Runtime;

			if (this.Runtime.SecurityContextModifyer != null) 
				this.Runtime.SecurityContextModifyer(this);
		}

		public Guid Id { get; private set; }
		public dynamic Data { get; private set; }

        public ISecurityRuntime Runtime { get; private set; }
		
		public bool CurrentUserIsAuthenticated()
		{
			return this.Runtime.IsAuthenticated();
		}

		public IEnumerable<object> CurrentUserRoles()
		{
			// Null when the runtime has no roles provider.
			return this.Runtime.Roles != null 
                ? this.Runtime.Roles()
                : null;
		}
	}
}
