using System.Web.Mvc;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Web.Modularity;

namespace BRADEREX.Reconciliation.Web.Modularity
{
	/// <summary>
	/// Represents the area configuration.
	/// </summary>
	public class ReconAreaRegistration : AreaRegistration
	{
		/// <summary>
		/// Derives area data from the concrete registration type, so a subclass gets its own area.
		/// </summary>
		private readonly AreaRegistrationHelper _helper;

		/// <summary>
		/// Initializes a new instance of <see cref="ReconAreaRegistration"/>
		/// </summary>
		public ReconAreaRegistration()
		{
			// Built in the constructor because AreaName is read before RegisterArea is called.
			_helper = new AreaRegistrationHelper(GetType());
		}

		/// <summary>
		/// Gets an area name within the web application.
		/// </summary>
		public override string AreaName => _helper.AreaName;

		/// <summary>
		/// Registers an area by its context.
		/// </summary>
		/// <param name="context">Area context.</param>
		public override void RegisterArea(AreaRegistrationContext context)
		{
			// The license is read at registration time, so turning the feature on or off takes
			// effect only on the next application start.
			_helper.RegisterArea(context, new SXALicense().IsFeatureEnabled("Reconciliation"));
		}
	}
}
