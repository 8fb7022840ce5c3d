using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle;
using Microsoft.AspNetCore.Http;

namespace MiroLin.BL.WindsorTools
{
    /// <summary>
    /// CASTLE session lifetime management.
    /// </summary>
    public class CustomPerWebSessionLifestyleManager : AbstractLifestyleManager
	{
		/// <summary>
		/// The component's type GUID is appended to this prefix to form the session key for each
		/// component.
		/// </summary>
		public const string CUSTOM_PER_WEB_SESSION_LIFESTYLE_MANAGER_PREFIX = "CustomPerWebSessionLifestyleManager_";
        
		internal Func<HttpContext> ContextProvider { get; set; }
		private string _objectId;
        /// <summary>
        /// This map is shared by every instance and tracks the session key and service type of each
        /// registered component. Writes to it are locked.
        /// </summary>
        private static readonly Dictionary<string, Type> _sessionBasedTypes = new Dictionary<string, Type>();

		public CustomPerWebSessionLifestyleManager()
		{
            ContextProvider = () => IocContainer.Get<IHttpContextAccessor>().HttpContext;
		}

		public static IDictionary<string, Type> SesionBasedTypes => _sessionBasedTypes;

        /// <summary>
        /// The session key is built from the implementation's GUID (its full name where the runtime
        /// gives none). Calling Init twice for the same
        /// type throws from Dictionary.Add because the key would be a duplicate.
        /// </summary>
        public override void Init(IComponentActivator componentActivator, IKernel kernel, ComponentModel model)
		{
			base.Init(componentActivator, kernel, model);
			if (model?.Implementation == null)
				throw new InvalidOperationException("Component model is not properly initialized");
			// Mono gives every type without a GuidAttribute an empty GUID: its full name keys it there.
			_objectId = CUSTOM_PER_WEB_SESSION_LIFESTYLE_MANAGER_PREFIX + (model.Implementation.GUID == Guid.Empty ? model.Implementation.FullName : model.Implementation.GUID.ToString());
			var typeToRegisterInTheSession = model.Services.FirstOrDefault();
			lock (_sessionBasedTypes)
				_sessionBasedTypes.Add(_objectId, typeToRegisterInTheSession);
		}

        /// <summary>
        /// Returns the instance cached in the session under this component's key, creating and
        /// storing it on first use. The lookup and the store happen under the storage's SyncRoot so
        /// that concurrent requests in the same session do not create duplicates.
        /// </summary>
        public override object Resolve(CreationContext context, IReleasePolicy releasePolicy)
		{
			if (ContextProvider() == null) throw new InvalidOperationException("HttpContext.Current is null. CustomPerWebSessionLifestyleManager can only be used in ASP.Net");
			if (context == null) throw new ArgumentNullException("context");
			var sessionStorage = Kernel.Resolve<IPerReqGenericSessionStorage>();
			lock (sessionStorage.SyncRoot)
			{
				var res = sessionStorage[_objectId];
				if (res != null) return res;
				// A read-only session can still return an existing instance, but it fails when the
				// instance would have to be created.
				if (sessionStorage.IsReadOnly) throw new InvalidOperationException(@"ASP.NET session is read-only, new value can not be stored in the session storage");
				res = base.Resolve(context, releasePolicy);
				((IGenericSessionStore)sessionStorage)[_objectId] = res;
				return res;
			}
		}

		/// <summary>
		/// Releases every object the session manager reports as tracked.
		/// </summary>
		public override void Dispose()
		{
            foreach (var o in Kernel.Resolve<IMvcSessionManager>().GetTrackedObjects())
				Kernel.ReleaseComponent(o);
		}
	}
}
