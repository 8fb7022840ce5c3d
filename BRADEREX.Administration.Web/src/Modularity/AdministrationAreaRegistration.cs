/*
 * Registers the Administration MVC area by handing both the area name and route registration to a
 * helper.
 */
using System.Web.Mvc;

using MiroLin.Web.Modularity;

namespace BRADEREX.Administration.Web.Modularity
{
    public class AdministrationAreaRegistration : AreaRegistration
    {
		private readonly AreaRegistrationHelper _helper;

		public AdministrationAreaRegistration()
		{
			// The helper is built from the runtime type.
			_helper = new AreaRegistrationHelper(GetType());
		}

		public override string AreaName => _helper.AreaName;

		public override void RegisterArea(AreaRegistrationContext context)
		{
			_helper.RegisterArea(context, true);
		}
	}
}
