using System;
using Microsoft.AspNetCore.Http;

namespace MiroLin.BL.WindsorTools
{
	/// <summary>
	/// This class represents an alternative to PerWeb lifestyle <br />
	/// </summary>
	public class CustomHybridPerWebSessionPerThreadLifestyleManager : DefaultHybridLifestyleManager<CustomPerWebSessionLifestyleManager, PerThreadLifestyleManager>
	{
		/// <summary>
		/// A web session is considered usable only when the current HttpContext exposes a non-null
		/// Session.
		/// </summary>
		private bool IsWebSessionInitialized
		{
			get
			{
				var ctx = _lifestyle1.ContextProvider();
				// Session throws where no session middleware ran (NextHttpContext has no Features to ask).
				try
				{
					return ctx?.Session != null;
				}
				catch (InvalidOperationException)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Session storage is used only when there is a request and its session is initialised, and
		/// per-thread storage is used otherwise.
		/// </summary>
		protected override bool ConditionForFirst()
		{
            return IocContainer.Get<IHttpContextAccessor>().HttpContext != null && IsWebSessionInitialized;
		}
	}
}
